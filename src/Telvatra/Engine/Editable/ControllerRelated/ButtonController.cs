/*
 * Turns UI button presses into notification-center broadcasts, so screens and systems react to
 * presses without holding references to the buttons. OnButtonPressed does all the work. While the
 * game is paused it only logs. Otherwise it first posts the generic ButtonPressed notification and
 * then one notification chosen by the button type. For buttons that open or leave settings and
 * store screens, it also updates the shared LevelData flag isNonGameplayScreenShown before
 * posting, so listeners read the new value. Sound toggling writes straight to LevelData, and that
 * write raises its own DataChanged notification.
 */
using UnityEngine;
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.GameElementRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Core.Utilities;
using Telvatra.Engine.Editable.ButtonRelated;
using Telvatra.Engine.Editable.NotificationRelated;

namespace Telvatra.Engine.Editable.ControllerRelated
{
    public class ButtonController : Controller
    {
        #region Overrided Methods

        /// <summary>
        /// Left empty, so this controller ignores every notification it receives; it only sends
        /// them.
        /// </summary>
        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
        }

        #endregion Overrided Methods

        #region Public Methods
        /// <summary>
        /// Called with the type of the pressed button. Each case posts at most one specific
        /// notification after ButtonPressed, and a type with no case posts only ButtonPressed.
        /// </summary>
        public void OnButtonPressed(ButtonType button)
        {
            Debug.Log(string.Format("button Pressed = {0}", button.ToString()));
            
            // The pause check runs before any notification is posted, so a press during pause
            // changes no data and reaches no listener.
            if (App.IsGamePaused())
            {
                Debug.Log("Game paused");
                return;
            }

            // Posted before the switch, so anything listening for presses in general, such as
            // click feedback, fires ahead of the specific action.
            App.GetNotificationCenter().Notify(Notification.ButtonPressed);
            switch (button)
            {
                case ButtonType.ResetAllLetters:
                    App.GetNotificationCenter().Notify(Notification.ResetAllLetters);
                    break;
                case ButtonType.Play:
                    App.GetNotificationCenter().Notify(Notification.StartGameplay);
                    break;
                case ButtonType.Settings:
                    // The flag is set before Notify so that handlers of ShowSettings already see a
                    // non-gameplay screen as open.
                    App.GetLevelData().isNonGameplayScreenShown = true;
                    App.GetNotificationCenter().Notify(Notification.ShowSettings);
                    break;
                case ButtonType.NextLevel:
                    App.GetNotificationCenter().Notify(Notification.PlayNextLevel);
                    break;
                case ButtonType.Home:
                    App.GetNotificationCenter().Notify(Notification.GoToHome);
                    break;
                case ButtonType.Hint:
                    App.GetNotificationCenter().Notify(Notification.HintPressed);
                    break;
                // Shop and CoinStore do the same thing: both set the flag and post ShowStore1.
                case ButtonType.Shop:
                    App.GetLevelData().isNonGameplayScreenShown = true;
                    App.GetNotificationCenter().Notify(Notification.ShowStore1);
                    break;
                case ButtonType.CoinStore:
                    App.GetLevelData().isNonGameplayScreenShown = true;
                    App.GetNotificationCenter().Notify(Notification.ShowStore1);
                    break;
                case ButtonType.PackStore:
                    App.GetLevelData().isNonGameplayScreenShown = true;
                    App.GetNotificationCenter().Notify(Notification.ShowStore2);
                    break;
                case ButtonType.BackFromStore:
                    // The back buttons clear the flag before posting, the reverse of the open
                    // cases above.
                    App.GetLevelData().isNonGameplayScreenShown = false;
                    App.GetNotificationCenter().Notify(Notification.BackFromStore);
                    break;
                case ButtonType.BackFromSettings:
                    App.GetLevelData().isNonGameplayScreenShown = false;
                    App.GetNotificationCenter().Notify(Notification.BackFromSettings);
                    break;
                case ButtonType.SoundToggle:
                    // Flips the stored setting through the LevelData property, whose setter marks
                    // the data as changed and posts DataChanged; no separate notification is sent
                    // here.
                    App.GetLevelData().IsSFXOn = !App.GetLevelData().IsSFXOn;
                    break;
                case ButtonType.Bomb:
                    App.GetNotificationCenter().Notify(Notification.BombButtonPressed);
                    break;
                case ButtonType.Coins1:
                    App.GetNotificationCenter().Notify(Notification.Coins1);
                    break;
                case ButtonType.Coins2:
                    App.GetNotificationCenter().Notify(Notification.Coins2);
                    break;
                case ButtonType.Coins3:
                    App.GetNotificationCenter().Notify(Notification.Coins3);
                    break;
                case ButtonType.Coins4:
                    App.GetNotificationCenter().Notify(Notification.Coins4);
                    break;
                case ButtonType.Coins5:
                    App.GetNotificationCenter().Notify(Notification.Coins5);
                    break;
                case ButtonType.Coins6:
                    App.GetNotificationCenter().Notify(Notification.Coins6);
                    break;
                case ButtonType.Pack1:
                    App.GetNotificationCenter().Notify(Notification.Pack1);
                    break;
                case ButtonType.Pack2:
                    App.GetNotificationCenter().Notify(Notification.Pack2);
                    break;
                case ButtonType.RestorePurchase:
                    App.GetNotificationCenter().Notify(Notification.RestorePurchase);
                    break;
                case ButtonType.RemoveAd:
                    App.GetNotificationCenter().Notify(Notification.RemoveAd);
                    break;
                case ButtonType.RewardAd:
                    App.GetNotificationCenter().Notify(Notification.ShowRewardVideo);
                    break;
                case ButtonType.PopUpClose:
                    App.GetNotificationCenter().Notify(Notification.ClosePopUp);
                    break;
            }
        }
        #endregion Public Methods
    }
}
