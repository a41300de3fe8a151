/*
 * Plays the word game through text commands. Each fact launches the game itself, often with a
 * level and a change to the save data, then presses buttons, taps grid letters by index or answer
 * slots, and waits in game seconds. GridIndex turns answer positions into grid indexes, so
 * expected strings such as TI___ follow from the preset words. The asserts read the scene's views,
 * the handler's letters and answer, the save data, the save file and the printed lines.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DraroVik._Scripts;
using DraroVik._Scripts.ViewRelated;
using Telvatra.Engine.Editable.ButtonRelated;
using Telvatra.Engine.Editable.DataRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The game's jobs, 1 to 17 of JOBS.md, through the player's scene and commands.
    /// </summary>
    public class GameJobTests : GameTest
    {
        private Button Button(ButtonType type)
        {
            // First throws when the scene has no button of that type, so a missing button fails
            // the test instead of giving null.
            return Scene.Buttons.First(button => button.type == type).button;
        }

        [Fact]
        public void Launch_NewGame_ResetsToDefaultsSavesAndShowsTheMainMenu()
        {
            Launch();

            Assert.True(File.Exists(SaveFile));
            Assert.True(Scene.IsShown(ScreenType.MainMenu));
            // A new game starts from level 1, 100 coins, 2 hints and 1 bomb; several facts below
            // count coins from this 100.
            Assert.Contains("screen: MainMenu | level 1 | coins 100 | hints 2 | bombs 1", Output.ToString());
            // The greeting is one of three, so the pattern accepts any of them.
            Assert.Matches("speech: (HELLO, WORD HUNTER!|WELCOME BACK!|READY FOR A NEW CLIP\\?)", Output.ToString());
        }

        [Fact]
        public void Play_BuildsTheGridOfThePresetThatFits_WithDecoysBlanksAndTheClip()
        {
            Launch(4);
            Run("press Play");

            Assert.True(Scene.IsShown(ScreenType.Gameplay));
            Assert.Equal("___ ____", Scene.Answer());
            Assert.Equal(Enumerable.Range(0, 12), Scene.ShownLetters().Select(view => view.GetIndex()).OrderBy(index => index));
            // Reading the grid letter at each of the seven answer positions spells the answer with
            // its space left out.
            string answerLetters = string.Concat(Enumerable.Range(0, 7).Select(position => Scene.LetterOf(Letter(GridIndex(position)))));
            Assert.Equal("SEALION", answerLetters);
            // Twelve grid letters less the seven of SEA LION leave five decoys.
            Assert.Equal(5, Scene.Handler.letters.Count(letter => !letter.isPartOfAnswer));
            Assert.Equal("sea lion", Scene.Video.clip.name);
            Assert.True(Scene.Video.isPlaying);
        }

        [Fact]
        public void Tutorial_ShowsTheTextThenAHandOverTheNextLetter_AndRefusesOtherLetters()
        {
            Launch();
            Run("press Play");
            Assert.Contains("tutorial: WATCH THE CLIP", LastPrint);
            Assert.Null(HandLetter());

            Run("wait 2", "press Hint");
            LetterView hand = HandLetter();
            Assert.Equal("C", Scene.LetterOf(hand));
            // Hints stay at 2, so the hint pressed during the tutorial spends nothing.
            Assert.Equal(2, Data.hints);
            int other = Scene.ShownLetters().First(view => view != hand).GetIndex();
            Run("tap " + other);
            Assert.Contains(Notification.WrongLetterPressed, Recorder.Received);
            // A letter other than the hand's is refused with WrongLetterPressed and stays
            // unpicked.
            Assert.False(IsPicked(other));

            Run("tap " + hand.GetIndex());
            Assert.True(IsPicked(hand.GetIndex()));
            // After C is picked, the hand moves on to A, the next answer letter.
            Assert.Equal("A", Scene.LetterOf(HandLetter()));
            Assert.Equal("C__", Scene.Answer());
        }

        [Fact]
        public void PickLetters_FillTheAnswerInPickOrder_KeepingTheSpace()
        {
            Launch(4);
            Run("press Play");
            TapAnswerPositions(0, 1, 2, 3);

            // Four picks fill S, E and A, then skip the space to L.
            Assert.Equal("SEA L___", Scene.Answer());
            Assert.True(IsPicked(GridIndex(3)));
        }

        [Fact]
        public void Recall_TappingAPickedLetterOrItsSlot_RemovesItAndEveryLaterPick()
        {
            Launch(2);
            Run("press Play");
            TapAnswerPositions(0, 1, 2, 3);

            Run("tap " + GridIndex(2));
            // The picks were T, I, G, E; tapping G's grid letter removes G and the E picked after
            // it, leaving TI.
            Assert.Equal("TI___", Scene.Answer());
            Assert.False(IsPicked(GridIndex(3)));

            Run("slot 1");
            // Slot 1 holds I, so it and every later pick go, leaving T.
            Assert.Equal("T____", Scene.Answer());
            Assert.False(IsPicked(GridIndex(1)));
        }

        [Fact]
        public void Recall_TheSlotAfterASpace_WhereTheLevelBeforeHadALetter_RemovesThatLetter()
        {
            Launch(3);
            Run("press Play");
            Solve();
            Run("wait 1", "press NextLevel");
            TapAnswerPositions(0, 1, 2, 3);

            Run("slot 3");
            // Slot 3 is the space of SEA LION and removes nothing, while slot 4 holds L; the level
            // before had a letter at slot 3, and neither tap may raise an exception.
            Assert.Equal("SEA L___", Scene.Answer());
            Run("slot 4");
            Assert.Equal("SEA ____", Scene.Answer());
            Assert.DoesNotContain("exception:", Output.ToString());
        }

        [Fact]
        public void ResetAllLetters_RemovesEveryPickButTheHintLetters()
        {
            Launch(2);
            // Reset with nothing picked must not throw.
            Run("press Play", "press ResetAllLetters");
            Assert.DoesNotContain("exception:", Output.ToString());

            Run("press Hint");
            TapAnswerPositions(1, 2);
            Assert.Equal("TIG__", Scene.Answer());

            Run("press ResetAllLetters");
            Assert.Equal("T____", Scene.Answer());
            Assert.True(IsPicked(GridIndex(0)));
        }

        [Fact]
        public void WrongAnswer_PausesAndShakes_ThenClearsThePicksAndResumes()
        {
            Launch(2);
            Run("press Play");
            TapAnswerPositions(4, 3, 2, 1, 0);

            Assert.True(Scene.App.IsGamePaused());
            // Tapping positions 4 to 0 fills TIGER reversed, REGIT, which is wrong, so the game
            // pauses and the answer holder shakes.
            Assert.Contains("answer: [R][E][G][I][T] (shaking)", LastPrint);

            Run("wait 1");
            Assert.False(Scene.App.IsGamePaused());
            Assert.Equal("_____", Scene.Answer());
            // After a second the holder is back where it began; the stub's == compares exactly.
            Assert.Equal(Vector3.zero, Scene.AnswerHolder.transform.localPosition);
        }

        [Fact]
        public void RightAnswer_ShowsTheCorrectEffect_ThenLevelCompleteWithTheAnswerAndCoins()
        {
            Launch(2);
            Run("press Play");
            Solve();
            Assert.Contains("CORRECT!", LastPrint);
            Assert.False(Scene.IsShown(ScreenType.LevelComplete));

            Run("wait 1");
            Assert.True(Scene.IsShown(ScreenType.LevelComplete));
            Assert.Contains("speech: WELL DONE! IT WAS TIGER", LastPrint);
            // Solving the level pays 10 coins on top of the starting 100.
            Assert.Equal(110, Data.coins);
        }

        [Fact]
        public void NextLevel_ShowsTheNextNumberAndPlaysItsWord()
        {
            Launch(2);
            Run("press Play");
            Solve();
            Run("wait 1", "press NextLevel");

            Assert.Contains("| level 4 |", LastPrint);
            Assert.Equal("PARROT", Scene.Handler.answer);
            // The event's backing delegate is read by reflection; a single entry shows that
            // starting the next level did not add a second handler beside the first.
            Delegate loopPointReached = (Delegate)typeof(VideoPlayer).GetField("loopPointReached", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Scene.Video);
            Assert.Single(loopPointReached.GetInvocationList());
        }

        [Fact]
        public void AfterTheLastLevel_HomeStartsTheLevelsAgain_WhileTheNumberKeepsCounting()
        {
            Launch(4);
            Run("press Play");
            Solve();
            Run("wait 1", "press Home");
            Assert.True(Scene.IsShown(ScreenType.MainMenu));
            // The level number keeps counting to 6 while the words start over from CAT.
            Assert.Contains("| level 6 |", LastPrint);

            Run("press Play");
            Assert.Equal("CAT", Scene.Handler.answer);
        }

        [Fact]
        public void Hint_SpendsAHintThenCoins_RevealingTheAnswerLettersInOrder()
        {
            Launch(2, save => save.hints = 1);
            Run("press Play");
            TapAnswerPositions(3);

            Run("press Hint");
            Assert.Equal(0, Data.hints);
            // The hint spends the last hint, and the answer shows only T: the E picked at position
            // 3 is gone.
            Assert.Equal("T____", Scene.Answer());

            Run("press Hint");
            // With no hints left, a hint costs 20 coins, taking 100 to 80.
            Assert.Equal(80, Data.coins);
            Assert.Equal("TI___", Scene.Answer());
        }

        [Fact]
        public void Play_WithASavedHintIndex_PreselectsEveryHintedLetter()
        {
            Launch(2, save => save.currentHintIndex = 2);
            Run("press Play");

            // A saved hint index of 2 preselects the first two answer letters and not the third.
            Assert.True(IsPicked(GridIndex(0)));
            Assert.True(IsPicked(GridIndex(1)));
            Assert.False(IsPicked(GridIndex(2)));
        }

        [Fact]
        public void HintAndBomb_WithNoneLeftAndTooFewCoins_OpenStore1()
        {
            Launch(2, save =>
            {
                save.hints = 0;
                save.bombs = 0;
                save.coins = 20;
            });
            Run("press Play", "press Hint");
            Assert.True(Scene.IsShown(ScreenType.Store1));

            Run("press BackFromStore", "press Bomb");
            Assert.True(Scene.IsShown(ScreenType.Store1));
            // Neither press spends coins.
            Assert.Equal(20, Data.coins);
        }

        [Fact]
        public void Bomb_RemovesDecoysOncePerLevel_ThenCostsCoins()
        {
            Launch(2);
            Run("press Play", "press Bomb");

            Assert.Equal(0, Data.bombs);
            // After the bomb three decoys are gone, and no answer letter is.
            Assert.Equal(3, Scene.Handler.letters.Count(letter => !letter.isPartOfAnswer && Scene.IsGone(Letter(letter.index))));
            Assert.DoesNotContain(Scene.Handler.letters, letter => letter.isPartOfAnswer && Scene.IsGone(Letter(letter.index)));
            Assert.False(Button(ButtonType.Bomb).interactable);

            Run("press CoinStore", "press RewardAd", "press PopUpClose", "press BackFromStore", "press Bomb");
            Assert.False(Button(ButtonType.Bomb).interactable);
            // The reward ad adds 25 coins; with the bomb already used this level, the button stays
            // disabled and the coins stay at 125.
            Assert.Equal(125, Data.coins);

            Solve();
            Run("wait 1", "press NextLevel");
            // The next level enables the bomb again; with no bombs left, pressing it takes coins.
            Assert.True(Button(ButtonType.Bomb).interactable);
            Run("press Bomb");
            Assert.Equal(105, Data.coins);
        }

        [Fact]
        public void Idle_AfterTimerForHBTutorialSeconds_AHandPointsAtHintOrBomb_UntilTheNextInput()
        {
            Launch(2);
            Run("press Play", "wait 5");
            Assert.False(Scene.HintHand.activeSelf || Scene.BombHand.activeSelf);

            Run("wait 3");
            // The hand shows after more than 5 and at most 8 idle seconds.
            Assert.True(Scene.HintHand.activeSelf || Scene.BombHand.activeSelf);

            TapAnswerPositions(0);
            // Any next input, here a letter tap, hides it again.
            Assert.False(Scene.HintHand.activeSelf || Scene.BombHand.activeSelf);
        }

        [Fact]
        public void Settings_ShowsAndHides_AndSoundToggleSwitchesTheButtonAndTheFlag()
        {
            Launch();
            Run("press Settings");
            Assert.True(Scene.IsShown(ScreenType.Settings));
            Assert.Contains("sound: on (the Sound Off button is shown)", LastPrint);

            Run("press SoundToggle");
            Assert.False(Data.IsSFXOn);
            // The shown button is the opposite of the state: with sound off, the Sound On button
            // is shown.
            Assert.Contains("sound: off (the Sound On button is shown)", LastPrint);

            Run("press BackFromSettings");
            Assert.False(Scene.IsShown(ScreenType.Settings));
        }

        [Fact]
        public void Stores_ShopAndCoinStoreOpenStore1_PackStoreOpensStore2_BackClosesThem()
        {
            Launch();
            Run("press Shop");
            Assert.True(Scene.IsShown(ScreenType.Store1));

            Run("press PackStore");
            Assert.True(Scene.IsShown(ScreenType.Store2));
            // Only one store screen is shown at a time.
            Assert.False(Scene.IsShown(ScreenType.Store1));

            Run("press CoinStore");
            Assert.True(Scene.IsShown(ScreenType.Store1));
            Assert.False(Scene.IsShown(ScreenType.Store2));

            Run("press BackFromStore");
            Assert.False(Scene.IsShown(ScreenType.Store1));
        }

        [Fact]
        public void Buy_Unpaid_ShowsAndHidesLoading_AndAddsNothing()
        {
            Launch();
            Run("press Shop", "press Coins1");
            Assert.True(Scene.Loading.activeSelf);

            Run("wait 1");
            Assert.False(Scene.Loading.activeSelf);
            // An unpaid purchase hides the loading view after a second, with no popup and no
            // coins.
            Assert.False(Scene.PopUp.activeSelf);
            Assert.Equal(100, Data.coins);
        }

        [Fact]
        public void Buy_Paid_AddsThePacksCoinsHintsAndAdRemoval_WithAPopup()
        {
            Launch();
            // Setting the IAP manager's paid flag makes the next purchase or restore succeed.
            IAPManager.Instance.paid = true;
            Run("press Shop", "press PackStore", "press Pack1", "wait 1");

            // Pack1 adds 300 coins and 5 hints to the 100 and 2 of a new game, and removes ads.
            Assert.Equal(400, Data.coins);
            Assert.Equal(7, Data.hints);
            Assert.True(Data.AdsInactive);
            Assert.Contains("popup: PURCHASE SUCCESSFUL!", LastPrint);
            Assert.False(Scene.Loading.activeSelf);
        }

        [Fact]
        public void Restore_UnpaidGivesNothing_PaidRemovesAdsWithAPopup_PopUpCloseClosesIt()
        {
            Launch();
            Run("press Shop", "press RestorePurchase");
            Assert.True(Scene.Loading.activeSelf);
            Run("wait 1");
            Assert.False(Scene.Loading.activeSelf);
            Assert.False(Data.AdsInactive);

            IAPManager.Instance.paid = true;
            // A paid restore removes ads and shows its popup after a second.
            Run("press RestorePurchase", "wait 1");
            Assert.True(Data.AdsInactive);
            Assert.Contains("popup: ALL PURCHASES RESTORED!", LastPrint);

            Run("press PopUpClose");
            Assert.False(Scene.PopUp.activeSelf);
        }

        [Fact]
        public void RewardAd_AtTheVideosEnd_AddsAdRewardCoinsWithAPopup()
        {
            Launch();
            Run("press RewardAd");

            Assert.Contains("ads: rewarded video played to the end", Output.ToString());
            // The rewarded video played to its end adds 25 coins to the 100.
            Assert.Equal(125, Data.coins);
            Assert.Contains("popup: 25 COINS HAS BEEN ADDED TO YOUR ACCOUNT", LastPrint);
        }

        [Fact]
        public void Interstitial_ShowsWhenALevelReachesNextInterstitialLevel_UnlessAdsAreRemoved()
        {
            Launch(2);
            Run("press Play");
            Solve();
            Run("wait 1");
            Assert.Contains("ads: interstitial shown", Output.ToString());
            // Showing the interstitial moves nextInterstitialLevel on to 6.
            Assert.Equal(6, Data.nextInterstitialLevel);

            Run("quit");
            // Clearing the output drops the first run's ad line, so the second run is checked only
            // on its own lines.
            Output.GetStringBuilder().Clear();
            Launch(2, save => save.adsInactive = true);
            Run("press Play");
            Solve();
            Run("wait 1");
            Assert.True(Scene.IsShown(ScreenType.LevelComplete));
            Assert.DoesNotContain("ads: interstitial shown", Output.ToString());
        }

        [Fact]
        public void SaveAndLoad_LeavingSavesChangedData_AndTheNextLaunchContinuesFromIt()
        {
            Launch();
            FinishTutorial();
            // The pause command writes what changed to the save file: coins at 110, the bomb and
            // one hint spent from stock, and sound off.
            Run("press NextLevel", "press Bomb", "press Hint", "press Settings", "press SoundToggle", "pause");
            SaveData saved = JsonUtility.FromJson<SaveData>(File.ReadAllText(SaveFile));
            Assert.Equal(110, saved.coins);
            Assert.False(saved.isSFXOn);

            Relaunch();
            // The relaunch shows level 2 with 110 coins, 1 hint and no bombs, and the second
            // level's word is DUCK.
            Assert.Contains("screen: MainMenu | level 2 | coins 110 | hints 1 | bombs 0", LastPrint);
            Assert.False(Data.IsSFXOn);
            Assert.True(Data.isTutorialOver);
            Run("press Play");
            Assert.Equal("DUCK", Scene.Handler.answer);
        }
    }
}
