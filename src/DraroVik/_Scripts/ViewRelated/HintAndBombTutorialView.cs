/*
 * Shows a pointing hand on the hint or bomb button after the player has been idle for a while. A
 * once-per-second Timer counts down currentTimer in level data. Player actions and screen changes
 * call ResetTutorial, which restores the countdown and stops any pointer shown. When the count
 * reaches zero, ShowHintOrBombHand picks which button to point at and pulses it with the
 * "popButton" tween.
 */
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using UnityEngine;
using Telvatra.Utilities.Extensions;
using DG.Tweening;

namespace DraroVik._Scripts.ViewRelated
{
    public class HintAndBombTutorialView : Controller
    {
        [SerializeField]
        private GameObject hintHand;
        [SerializeField]
        private GameObject bombHand;
        [SerializeField]
        private GameObject hintButton;
        [SerializeField]
        private GameObject bombButton;
        /// <summary>
        /// Keeps InvokeRepeating from starting a second Timer loop on later reset notifications.
        /// </summary>
        private bool hasTimerBeenInvoked;
        /// <summary>
        /// While true, Timer stops counting, so the count stays at zero until a reset.
        /// </summary>
        private bool isHintShowing;

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.GameLoaded:
                    hasTimerBeenInvoked = false;
                    isHintShowing = false;
                    break;
                // Restores the countdown and, the first time only, starts Timer with no delay and
                // then every second.
                case Notification.ResetTimerForHBTutorial:
                    App.GetLevelData().currentTimer = App.GetLevelData().timerForHBTutorial;
                    ResetTutorial();
                    if (!hasTimerBeenInvoked)
                    {
                        InvokeRepeating("Timer", 0f, 1f);
                        hasTimerBeenInvoked = true;
                    }
                    break;
                case Notification.LetterTouchedOnPanel:
                    ResetTutorial();
                    break;
                case Notification.LetterTouched:
                    ResetTutorial();
                    break;
                // Marks a non-gameplay screen as open, which makes Timer skip its ticks.
                case Notification.ShowStore1:
                    App.GetLevelData().isNonGameplayScreenShown = true;
                    ResetTutorial();
                    break;
                case Notification.ShowSettings:
                    ResetTutorial();
                    break;
                case Notification.BombButtonPressed:
                    ResetTutorial();
                    break;
                case Notification.HintPressed:
                    ResetTutorial();
                    break;
            }
        }

        /// <summary>
        /// Pausing the "popButton" tweens can leave the buttons part-scaled, so both scales are set
        /// back to one afterwards.
        /// </summary>
        private void ResetTutorial()
        {
            App.GetLevelData().currentTimer = App.GetLevelData().timerForHBTutorial;
            isHintShowing = false;
            hintHand.Hide();
            bombHand.Hide();
            DOTween.Pause("popButton");
            hintButton.transform.localScale = Vector3.one;
            bombButton.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// A tick counts down only when no pointer is showing, the tutorial is over, the game is
        /// running and no other screen is open. With timerForHBTutorial = 5, the pointer appears on
        /// the fifth counted tick.
        /// </summary>
        private void Timer()
        {
            if(isHintShowing)
            { return; }
            if (!App.GetLevelData().isTutorialOver)
            {
                return;
            }
            if (!App.GetLevelData().isGameOngoing)
            {
                return;
            }
            if (App.GetLevelData().isNonGameplayScreenShown)
            { return; }
            App.GetLevelData().currentTimer--;
            // Exact equality, so the pointer is triggered once, on the tick that reaches zero.
            if (App.GetLevelData().currentTimer == 0)
            {
                ShowHintOrBombHand();
            }
        }

        /// <summary>
        /// After a bomb has been used, only the hint is shown. Otherwise Random.Range(0, 2) gives 0
        /// or 1 with equal chance: 0 points at the hint, 1 at the bomb.
        /// </summary>
        private void ShowHintOrBombHand()
        {
            isHintShowing = true;
            if (App.GetLevelData().hasBombBeenUsed)
            {
                hintHand.gameObject.Show();
                DOTween.Restart(hintButton, "popButton");
            }
            else
            {
                int rand = Random.Range(0, 2);
                if(rand % 2 == 0)
                {
                    hintHand.gameObject.Show();
                    DOTween.Restart(hintButton, "popButton");
                }
                else
                {
                    bombHand.gameObject.Show();
                    DOTween.Restart(bombButton, "popButton");
                }
            }
        }
    }
}
