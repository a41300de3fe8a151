/*
 * Switches UI screens and overlays in response to notifications. Full-screen changes (main menu,
 * gameplay, level complete) go through ShowScreen, which shows the matching ViewScreen and hides
 * every other one. The store and settings panels are opened over the current screen after hiding
 * each other. It also toggles the loading overlay and the popup, plays the wrong-answer tween on
 * the answer holder, and exposes OnAnswerHolderAnimationFinish to report that animation's end.
 */
using DG.Tweening;
using DraroVik._Scripts.ViewRelated;
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using Telvatra.Utilities.Extensions;
using Telvatra.Utilities.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace DraroVik._Scripts.ControllerRelated
{
    public class UiController : Controller
    {
        /// <summary>
        /// Screens are matched by screenType. GetScreen returns the first match, while ShowScreen
        /// acts on every match.
        /// </summary>
        [SerializeField]
        private ViewScreen[] screens;

        [SerializeField]
        private GameObject loading;

        [SerializeField]
        private Text popUpText;

        [SerializeField]
        private GameObject popUp;

        [SerializeField]
        private GameObject answerHolder;

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.ShowMainMenu:
                    ShowScreen(ScreenType.MainMenu);
                    break;

                case Notification.LevelViewReady:
                    ShowScreen(ScreenType.Gameplay);
                    break;

                case Notification.LevelComplete:
                    ShowScreen(ScreenType.LevelComplete);
                    break;

                // Store1, Store2 and Settings exclude each other: each one hides the other two,
                // sends PauseGame, and opens with its elements hidden before activation and shown
                // after. That way ShowElements starts from a hidden state each time the panel
                // opens.
                case Notification.ShowStore1:
                    // GetScreen returns null when no screen has the type, so every ScreenType used
                    // here must appear in screens.
                    GetScreen(ScreenType.Settings).gameObject.Hide();
                    GetScreen(ScreenType.Store2).gameObject.Hide();
                    ViewScreen viewScreen = GetScreen(ScreenType.Store1);
                    App.GetNotificationCenter().Notify(Notification.PauseGame);
                    viewScreen.HideElements();
                    viewScreen.gameObject.Show();
                    viewScreen.ShowElements();
                    break;

                case Notification.ShowStore2:
                    GetScreen(ScreenType.Settings).gameObject.Hide();
                    GetScreen(ScreenType.Store1).gameObject.Hide();
                    ViewScreen viewScreen2 = GetScreen(ScreenType.Store2);
                    App.GetNotificationCenter().Notify(Notification.PauseGame);
                    viewScreen2.HideElements();
                    viewScreen2.gameObject.Show();
                    viewScreen2.ShowElements();
                    break;

                case Notification.BackFromStore:
                    // Closing a store hides only the store panels; the full screen underneath
                    // stays as it was.
                    GetScreen(ScreenType.Store1).gameObject.Hide();
                    GetScreen(ScreenType.Store2).gameObject.Hide();
                    break;

                case Notification.ShowSettings:
                    GetScreen(ScreenType.Store1).gameObject.Hide();
                    GetScreen(ScreenType.Store2).gameObject.Hide();
                    ViewScreen viewScreen3 = GetScreen(ScreenType.Settings);
                    App.GetNotificationCenter().Notify(Notification.PauseGame);
                    viewScreen3.HideElements();
                    viewScreen3.gameObject.Show();
                    viewScreen3.ShowElements();
                    break;

                case Notification.BackFromSettings:
                    // All three panels are hidden, so leaving settings also closes any store
                    // panel.
                    GetScreen(ScreenType.Settings).gameObject.Hide();
                    GetScreen(ScreenType.Store1).gameObject.Hide();
                    GetScreen(ScreenType.Store2).gameObject.Hide();
                    break;

                case Notification.ShowLoading:
                    loading.Show();
                    break;

                case Notification.HideLoading:
                    loading.Hide();
                    break;

                case Notification.ShowPopUp:
                    // Shows the first string in param, so the sender must supply at least one.
                    popUpText.text = param.stringData[0];
                    popUp.Show();
                    break;

                case Notification.ClosePopUp:
                    popUp.Hide();
                    break;

                case Notification.WrongAnswer:
                    // Restarts the tweens with id "wrongAnswer" on answerHolder, including their
                    // start delay.
                    DOTween.Restart(answerHolder, "wrongAnswer", true, -1f);
                    break;

            }
        }

        private void ShowScreen(ScreenType type)
        {
            for (int i = 0; i < screens.Length; i++)
            {
                if (screens[i].screenType == type)
                {
                    // PauseGame is sent for each matching screen as it opens, including the
                    // gameplay screen.
                    App.GetNotificationCenter().Notify(Notification.PauseGame);
                    screens[i].HideElements();
                    screens[i].gameObject.Show();
                    screens[i].ShowElements();
                }
                else
                {
                    screens[i].gameObject.Hide();
                }
            }
        }

        /// <summary>
        /// A linear search that stops at the first match and returns null when nothing matches.
        /// </summary>
        private ViewScreen GetScreen(ScreenType type)
        {
            ViewScreen viewScreen = null;
            for (int i = 0; i < screens.Length; i++)
            {
                if (screens[i].screenType == type)
                {
                    viewScreen = screens[i];
                    break;
                }
            }

            return viewScreen;
        }

        /// <summary>
        /// Public entry that broadcasts WrongAnswerAnimationFinished.
        /// </summary>
        public void OnAnswerHolderAnimationFinish()
        {
            App.GetNotificationCenter().Notify(Notification.WrongAnswerAnimationFinished);
        }
    }
}
