/*
 * Test base that runs the game through text commands, each test with its own save folder and
 * captured output. The constructor points PERSISTENT_DATA_PATH at a fresh temp folder, resets the
 * shared IAP paid flag and sends Console output into Output. Launch then writes an optional save,
 * creates the Player on that writer and adds a Recorder. Dispose restores the console and deletes
 * the folder. Test parallelization is off because the environment variable, Console.Out and the
 * singleton are process-wide.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraroVik._Scripts;
using DraroVik._Scripts.ViewRelated;
using GamePlayer;
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.DataRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Records every notification of the scene it is added to.
    /// </summary>
    public class Recorder : Controller
    {
        /// <summary>
        /// Holds notifications in the order they arrive. It is never cleared, so it keeps
        /// everything since Launch.
        /// </summary>
        public readonly List<Notification> Received = new List<Notification>();

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            Received.Add(notification);
        }
    }

    /// <summary>
    /// Drives the player's scene as typed commands do, with a save folder of the test's own and
    /// the output (the player's print, the log and the stand-ins' lines) kept.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly StringWriter Output = new StringWriter();
        /// <summary>
        /// The Guid gives each test instance its own folder. Nothing here creates it until Launch
        /// writes a save.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "drarovik-test-" + Guid.NewGuid());
        /// <summary>
        /// Captured before SetOut so Dispose can put the original writer back.
        /// </summary>
        private readonly TextWriter console = Console.Out;
        protected Player Player;
        protected Recorder Recorder;

        protected GameTest()
        {
            // Set in the constructor, before Launch creates any Player.
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
            // The singleton outlives each test, so the paid flag is reset for every test.
            IAPManager.Instance.paid = false;
            Console.SetOut(Output);
        }

        protected GameScene Scene
        {
            get { return Player.Scene; }
        }

        protected LevelData Data
        {
            get { return Scene.LevelData; }
        }

        protected string SaveFile
        {
            get { return Path.Combine(Folder, "SaveData.json"); }
        }

        /// <summary>
        /// Launches the game, from a save that starts as a finished tutorial at that level when
        /// one is given.
        /// </summary>
        protected void Launch(int? level = null, Action<SaveData> change = null)
        {
            // With no level, no save is written. On a first launch the folder is empty; after
            // Relaunch the game sees whatever the previous run saved.
            if (level != null)
            {
                SaveData save = new SaveData
                {
                    currentLevel = level.Value, currentLevelShow = level.Value, coins = 100, hints = 2, bombs = 1,
                    isTutorialOver = true, isTutorialTextOver = true, isMusicOn = true, isSFXOn = true,
                    nextInterstitialLevel = 3, blastedLetters = -1
                };
                // Runs after the defaults and before serialization, so it can override any field,
                // for example coins.
                change?.Invoke(save);
                Directory.CreateDirectory(Folder);
                File.WriteAllText(SaveFile, JsonUtility.ToJson(save));
            }

            Player = new Player(Output);
            Recorder = new GameObject("Recorder").AddComponent<Recorder>();
        }

        protected void Run(params string[] commands)
        {
            foreach (string command in commands)
            {
                Player.Execute(command);
            }
        }

        protected int GridIndex(int answerPosition)
        {
            // Maps a position in the answer to that letter's grid index. First throws if no letter
            // has that position.
            return Scene.Handler.letters.First(letter => letter.indexAsPerAnswer == answerPosition).index;
        }

        protected void TapAnswerPositions(params int[] positions)
        {
            foreach (int position in positions)
            {
                Run("tap " + GridIndex(position));
            }
        }

        protected void Solve()
        {
            // Taps answer positions 0 to n-1 in order, where n counts the answer letters; a
            // four-letter answer taps 0, 1, 2 and 3.
            TapAnswerPositions(Enumerable.Range(0, Scene.Handler.letters.Count(letter => letter.isPartOfAnswer)).ToArray());
        }

        protected LetterView HandLetter()
        {
            // Matches on exact position equality. Returns null if the hand is hidden or rests on
            // no shown letter.
            return Scene.TutorialHand.activeSelf
                ? Scene.ShownLetters().FirstOrDefault(view => view.transform.position == Scene.TutorialHand.transform.position)
                : null;
        }

        protected LetterView Letter(int index)
        {
            return Scene.ShownLetters().First(view => view.GetIndex() == index);
        }

        protected bool IsPicked(int index)
        {
            return Letter(index).Status == SelectionStatus.Selected;
        }

        /// <summary>
        /// What the player printed for the last command.
        /// </summary>
        protected string LastPrint
        {
            get
            {
                string output = Output.ToString();
                // Starts at the last "> ", so the prompt is included. If none was printed,
                // LastIndexOf gives -1 and Substring throws.
                return output.Substring(output.LastIndexOf("> ", StringComparison.Ordinal));
            }
        }

        /// <summary>
        /// Plays the first level as the tutorial hand shows it, up to the level-complete screen.
        /// </summary>
        protected void FinishTutorial()
        {
            Run("press Play", "wait 2");
            // One tap per answer character, each on the letter the hand points to next. If the
            // hand points nowhere, HandLetter is null and this throws.
            for (int i = 0; i < Scene.Handler.answer.Length; i++)
            {
                Run("tap " + HandLetter().GetIndex());
            }

            Run("wait 1");
        }

        protected void Relaunch()
        {
            // Quits and launches with no level, so the game reloads from the save file in Folder.
            Run("quit");
            Launch();
        }

        public void Dispose()
        {
            Console.SetOut(console);
            // The folder may not exist when no save was ever written.
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
        }
    }
}
