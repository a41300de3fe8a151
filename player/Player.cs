using System;
using System.Globalization;
using System.IO;
using System.Linq;
using DraroVik._Scripts;
using Telvatra.Engine.Editable.ButtonRelated;
using UnityEngine;
using UnityEngine.UI;

namespace GamePlayer
{
    /// <summary>
    /// Does the engine's part: builds the scene, runs it on game time and takes typed commands.
    /// </summary>
    public partial class Player
    {
        public const string Help = "commands: press NAME | tap N | slot N | wait S | pause | resume | quit"
                                   + " | script NAME [FIELD=VALUE ...] [METHOD] | solution N ... | dict KEY1 KEY2 [VALUE]"
                                   + " | spiral transform|rigidbody DURATION [MODE SPEED FREQUENCY DEPTH SNAPPING] | stream [SECONDS|METHOD]";

        public readonly GameScene Scene;
        private readonly TextWriter output;

        /// <summary>
        /// Builds a new scene and runs its first second: the game loads and shows its menu.
        /// </summary>
        public Player(TextWriter output)
        {
            this.output = output;
            SceneRuntime.Reset();
            Scene = new GameScene();
            RunAndDescribe(1);
        }

        /// <summary>
        /// Runs one command; false once the game is left.
        /// </summary>
        public bool Execute(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }

            output.WriteLine("> " + line.Trim());
            string argument = words.Length > 1 ? words[1] : string.Empty;
            switch (words[0])
            {
                case "press":
                    Press(argument);
                    break;
                case "tap":
                    ClickIndexed("letter", argument);
                    break;
                case "slot":
                    ClickIndexed("answer slot", argument);
                    break;
                case "wait":
                    RunAndDescribe(ParseFloat(argument));
                    return true;
                case "pause":
                case "resume":
                    SceneRuntime.SendApplicationPause(words[0] == "pause");
                    break;
                case "quit":
                    SceneRuntime.SendApplicationPause(true);
                    return false;
                default:
                    if (!ExecuteLibraryCommand(words))
                    {
                        output.WriteLine(Help);
                    }

                    return true;
            }

            RunAndDescribe(1);
            return true;
        }

        private void RunAndDescribe(float seconds)
        {
            SceneRuntime.RunSeconds(seconds);
            Scene.Describe(output);
            DescribeStream();
        }

        private void Press(string name)
        {
            if (!Enum.TryParse(name, true, out ButtonType type))
            {
                output.WriteLine("buttons: " + string.Join(" ", Enum.GetNames<ButtonType>()));
                return;
            }

            Button shown = Scene.Buttons.Where(b => b.type == type && Scene.IsShown(type, b.button)).Select(b => b.button).FirstOrDefault();
            if (shown == null)
            {
                output.WriteLine($"no {type} button is shown");
                return;
            }

            SceneRuntime.Click(shown.gameObject);
        }

        /// <summary>
        /// tap N and slot N: the grid letter or answer slot with that index, while the game shows.
        /// </summary>
        private void ClickIndexed(string what, string index)
        {
            Component target = !Scene.IsShown(ScreenType.Gameplay)
                ? null
                : what == "letter"
                    ? Scene.ShownLetters().FirstOrDefault(letter => letter.GetIndex().ToString() == index)
                    : Scene.Slots.FirstOrDefault(slot => slot.gameObject.activeSelf && slot.GetIndex().ToString() == index);
            if (target == null)
            {
                output.WriteLine($"no {what} {index} is shown");
                return;
            }

            SceneRuntime.Click(target.gameObject);
        }

        private static float ParseFloat(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
