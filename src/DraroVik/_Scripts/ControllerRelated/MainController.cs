/*
 * Drives the top-level game flow through the notification center. On Start it only requests
 * LoadGame, and start-up continues when GameLoaded comes back: it shows coins and the main menu,
 * and advances the level if the last one was completed or none has started. It also handles
 * next-level requests and rewarded-ad payouts. It grants purchases by reading the coinAdd index
 * that PurchaseController stores in the level data. When the app pauses and the level data is
 * flagged as changed, it saves.
 */
using DraroVik._Scripts.ModelRelated;
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using UnityEngine;

namespace DraroVik._Scripts.ControllerRelated
{
    public class MainController : Controller
    {
        private void Start()
        {
            // Loading runs through notifications, so the rest of start-up happens in GameLoaded
            // once that notification is received.
            LoadGame();
        }

        private void GameLoaded()
        {
            ShowCoins();
            // ShowMainMenu itself decides whether to advance from isLastLevelComplete and
            // currentLevel. For example, a currentLevel of -1 (nothing played yet) reaches
            // ShowMainMenu through the else branch and is moved to level 0 there.
            if (App.GetLevelData().currentLevel >= 0)
            {
                if (App.GetLevelData().isLastLevelComplete)
                {
                    ShowMainMenu();
                }
                else
                {
                    ShowMainMenu(true);
                }
            }
            else
            {
                ShowMainMenu();
            }

            // Sent after ShowMainMenu so listeners see the level index after any advance it made.
            App.GetNotificationCenter().Notify(Notification.LevelChanged);
        }

        private void OnApplicationPause(bool isPaused)
        {
            if (isPaused)
            {
                // Saves only on the pausing transition and only when something set isDataChanged.
                // The flag is cleared afterwards, so repeated pauses with no new changes do not
                // rewrite the file.
                if (App.GetLevelData().isDataChanged)
                {
                    SaveGame();
                    App.GetLevelData().isDataChanged = false;
                }
            }
        }

        private void LoadGame()
        {
            App.GetNotificationCenter().Notify(Notification.LoadGame);
        }

        private void SaveGame()
        {
            Debug.Log("Save game");
            App.GetNotificationCenter().Notify(Notification.SaveGame);
        }

        private void ShowCoins()
        {
            App.GetNotificationCenter().Notify(Notification.UpdateCoins);
        }

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.GameLoaded:
                    GameLoaded();
                    break;

                case Notification.GoToHome:
                    ShowMainMenu();
                    break;

                case Notification.PlayNextLevel:
                    // The index is advanced and LevelChanged sent before StartGameplay, so
                    // gameplay starts on the new level.
                    IncreaseAndPlayNextLevel();
                    GoToNextLevel();
                    break;

                case Notification.AdRewarded:
                    // Only records that the ad earned a reward; coins are paid when RewardAdClosed
                    // arrives.
                    App.GetLevelData().isRewarded = true;
                    break;

                case Notification.RewardAdClosed:
                    if (App.GetLevelData().isRewarded)
                    {
                        App.GetLevelData().coins += App.GetLevelData().adReward;
                        App.GetNotificationCenter().Notify(Notification.UpdateCoins);
                        // Clearing the flag means a later close with no new reward grants nothing.
                        App.GetLevelData().isRewarded = false;
                        NotificationParam notificationParam = new NotificationParam(Mode.stringData);
                        notificationParam.stringData.Add($"{App.GetLevelData().adReward} COINS HAS BEEN ADDED TO YOUR ACCOUNT");
                        App.GetNotificationCenter().Notify(Notification.ShowPopUp, notificationParam);
                    }
                    break;

                case Notification.PurchaseSuccessful:
                    EvaluatePurchased();
                    break;

                case Notification.RestorePurchaseSuccessful:
                    App.GetLevelData().AdsInactive = true;
                    NotificationParam notificationParam1 = new NotificationParam(Mode.stringData);
                    notificationParam1.stringData.Add($"ALL PURCHASES RESTORED!");
                    App.GetNotificationCenter().Notify(Notification.ShowPopUp, notificationParam1);
                    break;
            }
        }

        private void EvaluatePurchased()
        {
            // coinAdd is the index PurchaseController sets from the product name: 0 to 5 are
            // coin-only packs, 6 and 7 add coins and hints and turn ads off, and 8 only turns ads
            // off. For example, coinAdd 3 adds 1000 coins. A value that matches no case, such as
            // -1, changes nothing, but the success popup below is still shown.
            switch (App.GetLevelData().coinAdd)
            {
                case 0:
                    App.GetLevelData().coins += 100;
                    break;
                case 1:
                    App.GetLevelData().coins += 250;
                    break;
                case 2:
                    App.GetLevelData().coins += 400;
                    break;
                case 3:
                    App.GetLevelData().coins += 1000;
                    break;
                case 4:
                    App.GetLevelData().coins += 2500;
                    break;
                case 5:
                    App.GetLevelData().coins += 6000;
                    break;
                case 6:
                    App.GetLevelData().coins += 300;
                    App.GetLevelData().AdsInactive = true;
                    App.GetLevelData().hints += 5;
                    break;
                case 7:
                    App.GetLevelData().coins += 800;
                    App.GetLevelData().AdsInactive = true;
                    App.GetLevelData().hints += 10;
                    break;
                case 8:
                    App.GetLevelData().AdsInactive = true;
                    break;
            }

            NotificationParam notificationParam = new NotificationParam(Mode.stringData);
            notificationParam.stringData.Add($"PURCHASE SUCCESSFUL!");
            App.GetNotificationCenter().Notify(Notification.ShowPopUp, notificationParam);
            // Reset to -1 so that a later PurchaseSuccessful without a new index does not repeat
            // this grant.
            App.GetLevelData().coinAdd = -1;
            App.GetNotificationCenter().Notify(Notification.UpdateCoins);
        }

        private void IncreaseAndPlayNextLevel()
        {
            // Wraps to level 0 after the last level. For example, with 20 levels and currentLevel
            // 19, nextLevel becomes 20, which is not below 20, so it is set to 0. currentLevelShow
            // increments without wrapping, so the shown number keeps rising while currentLevel
            // cycles.
            int nextLevel = App.GetLevelData().currentLevel;
            nextLevel++;
            App.GetLevelData().currentLevelShow++;
            // The level count comes from the LevelDataHandler component on the App.GetData()
            // object.
            if (nextLevel >= App.GetData().GetComponent<LevelDataHandler>().levels.levels.Length)
            {
                nextLevel = 0;
            }

            App.GetLevelData().currentLevel = nextLevel;
            App.GetNotificationCenter().Notify(Notification.LevelChanged);
        }

        private void GoToNextLevel()
        {
            App.GetNotificationCenter().Notify(Notification.StartGameplay);
        }

        /// <summary>
        /// The menu is shown first, then the level may be advanced. If the last level was
        /// completed, its flag is cleared after advancing so the next menu visit does not advance
        /// again.
        /// </summary>
        private void ShowMainMenu(bool isStart = false)
        {
            App.GetNotificationCenter().Notify(Notification.ShowMainMenu);
            if (App.GetLevelData().isLastLevelComplete)
            {
                IncreaseAndPlayNextLevel();
                App.GetLevelData().isLastLevelComplete = false;
            }
            else if (App.GetLevelData().currentLevel < 0)
            {
                IncreaseAndPlayNextLevel();
            }
        }
    }
}
