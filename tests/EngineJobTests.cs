/*
 * Checks the jobs run from text commands and the engine rules they rest on. The constructor
 * launches the game for each fact, as xUnit builds a new instance per test. Run sends commands,
 * and the asserts read LastPrint, the whole Output, or the Debug.Log lines that Logged picks out
 * of it. The pause facts notify the notification center directly instead of going through the
 * commands.
 */
using System.Linq;
using System.Text.RegularExpressions;
using DraroVik._Scripts;
using Telvatra.Engine.Editable.NotificationRelated;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs outside the game scene (18 to 25 of JOBS.md), run from the player's commands,
    /// and the engine rules that the game rests on.
    /// </summary>
    public class EngineJobTests : GameTest
    {
        public EngineJobTests()
        {
            Launch();
        }

        private string[] Logged()
        {
            // Each output line that starts with the stub logger's log: prefix gives one entry; the
            // optional \r before the line end keeps Windows line endings out of the captured text.
            return Regex.Matches(Output.ToString(), "^log: (.*?)\r?$", RegexOptions.Multiline).Select(match => match.Groups[1].Value).ToArray();
        }

        [Fact]
        public void DecimalToBinary_LogsTheDigitsLowestBitFirstAndTheMaxBinaryGap()
        {
            // 20 is 10100 in binary, printed lowest bit first as 00101; the one zero between its
            // two ones gives a gap of 1.
            Run("script DecimalToBinary Decimal=20 Convert");

            Assert.Equal(new[] { "00101", "Max Binary Gap = 1" }, Logged().TakeLast(2));
            Assert.Contains("DecimalToBinary: Decimal=20 Binary=00101", LastPrint);
        }

        [Fact]
        public void ShuffleTest_LogsTheRangeThenAPermutationOfIt()
        {
            Run("script ShuffleTest N=6 StartFrom=10 TestShuffle");

            string[] lines = Logged().TakeLast(2).ToArray();
            Assert.Equal("10 , 11 , 12 , 13 , 14 , 15", lines[0]);
            // Sorting the shuffled numbers and comparing them with 10 to 15 proves the line is a
            // permutation, whatever the random order.
            Assert.Equal(Enumerable.Range(10, 6), lines[1].Split(" , ").Select(int.Parse).OrderBy(number => number));
        }

        [Fact]
        public void SortTest_Sort_SortsNegativesAndDuplicates()
        {
            Run("script SortTest IntegerArray=5,-3,9,0,5,-1000000 Sort");

            Assert.Contains("SortTest: IntegerArray=-1000000,-3,0,5,5,9", LastPrint);
        }

        [Fact]
        public void ReadonlyTest_StartPutsTheTextBack()
        {
            Run("script ReadonlyTest field=changed");

            Assert.Contains("ReadonlyTest: field=This should be readonly", LastPrint);
        }

        [Fact]
        public void Solution_GivesTheSmallestMissingPositiveInteger()
        {
            // 1, 2, 3, 4 and 6 are present, so 5 is the smallest missing positive integer; with no
            // numbers at all the answer is 1.
            Run("solution 1 3 6 4 1 2");
            Assert.Contains("solution: 5", LastPrint);

            Run("solution");
            Assert.Contains("solution: 1", LastPrint);
        }

        [Fact]
        public void MultiKeyDictionary_FillsAndReadsTheInnerDictionary()
        {
            Run("dict level coins 100");
            Assert.Contains("ContainsKey(level, coins): True; dict[level][coins] = 100", LastPrint);

            Run("dict level hints");
            Assert.Contains("ContainsKey(level, hints): False", LastPrint);
            Run("dict other coins");
            Assert.Contains("ContainsKey(other, coins): False", LastPrint);
        }

        [Fact]
        public void DOSpiral_OnTransformAndRigidbody_FollowsASpiralAroundTheAxis()
        {
            Run("spiral transform 1 Expand 2 6 1 false");
            Match end = Regex.Match(LastPrint, @"t=1 position \((\S+), (\S+), (\S+)\)");
            float x = float.Parse(end.Groups[1].Value), y = float.Parse(end.Groups[2].Value);
            // At t=1 the distance from the z axis must round to 2 at one decimal place; the
            // precision argument counts decimals here.
            Assert.Equal(2, System.MathF.Sqrt(x * x + y * y), 1);
            Assert.Equal("1", end.Groups[3].Value);

            Run("spiral rigidbody 1 ExpandThenContract 4 10 0 true");
            // Whole-number x and y at t=0.27 and the origin at t=1 are matched as text, which the
            // vector prints without trailing zeros.
            Assert.Matches(@"t=0.27 position \(-?\d+, -?\d+, 0\)", LastPrint);
            Assert.Contains("t=1 position (0, 0, 0)", LastPrint);
        }

        [Fact]
        public void ExperimentalStreamVideo_PlaysAClip_WaitsAfterItsEnd_ThenPlaysAnother()
        {
            Run("stream 2", "wait 1");
            Assert.Contains("stream: clip", LastPrint);
            // Removing every not playing first makes this pass only when the word playing stands
            // on its own.
            Assert.Contains("playing", LastPrint.Replace("not playing", string.Empty));

            Run("stream PauseVideo");
            Assert.Contains("not playing", LastPrint);
            Run("stream Play");
            Assert.DoesNotContain("not playing", LastPrint);

            string states = string.Concat(Enumerable.Range(0, 10).Select(_ =>
            {
                Run("wait 1");
                return LastPrint.Contains("stream: clip") && LastPrint.Contains("not playing") ? "-" : "+";
            }));
            // The pattern is unanchored: somewhere in the ten samples there must be two or more
            // stopped seconds, then playing again.
            Assert.Matches(@"\+*--+\+", states);
        }

        [Fact]
        public void Notify_ReachesAControllerOnAHiddenObject()
        {
            GameObject hidden = new GameObject("Hidden");
            // The object is inactive before the component is added, so the notification has to
            // reach controllers on inactive objects.
            hidden.SetActive(false);
            Recorder recorder = hidden.AddComponent<Recorder>();

            Run("press Settings");
            Assert.Contains(Notification.ShowSettings, recorder.Received);
        }

        [Fact]
        public void Input_IsRefusedFromPauseGameUntilResumeGame()
        {
            Run("press Play", "wait 2");
            int hand = HandLetter().GetIndex();
            Scene.App.GetNotificationCenter().Notify(Notification.PauseGame);
            Run("tap " + hand, "press Settings");
            Assert.False(IsPicked(hand));
            Assert.False(Scene.IsShown(ScreenType.Settings));

            Scene.App.GetNotificationCenter().Notify(Notification.ResumeGame);
            Run("tap " + hand);
            Assert.True(IsPicked(hand));
            Scene.App.GetNotificationCenter().Notify(Notification.PauseGame);
            // Recalling through the answer slot is refused too while paused, so the letter stays
            // picked.
            Run("slot 0");
            Assert.True(IsPicked(hand));

            Scene.App.GetNotificationCenter().Notify(Notification.ResumeGame);
            Run("slot 0", "press Settings");
            Assert.False(IsPicked(hand));
            Assert.True(Scene.IsShown(ScreenType.Settings));
        }
    }
}
