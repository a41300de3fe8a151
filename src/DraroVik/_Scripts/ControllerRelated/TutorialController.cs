/*
 * Runs the first-level tutorial. While the level data says the tutorial is not over, it plays a
 * speech-bubble tween when the level view is ready and removes the bubble after a set delay. It
 * then guides a pointing hand through a notification round trip: it sends out the current tutorial
 * index, receives a letter index back, asks for that letter's position, and places and animates
 * the hand there. Completing a level ends the tutorial and resets its index to 0.
 */
using System.Collections.Generic;
using DG.Tweening;
using MEC;
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using Telvatra.Utilities.Extensions;
using Telvatra.Utilities.Scripts;
using UnityEngine;

namespace DraroVik._Scripts.ControllerRelated
{
    public class TutorialController : Controller
    {
        /// <summary>
        /// The number of seconds the speech text stays up before RemoveTutorialText hides it.
        /// </summary>
        [SerializeField]
        private float showTutorialTextTime;

        [SerializeField]
        private GameObject tutorialText;

        [SerializeField]
        private GameObject tutorialHand;

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.LevelViewReady:
                    if (!App.GetLevelData().isTutorialOver)
                    {
                        // Restarts the tweens on tutorialText whose id is "tutorialSpeechIn",
                        // including their start delay.
                        DOTween.Restart(tutorialText, "tutorialSpeechIn", true, -1f);
                        Timing.RunCoroutine(RemoveTutorialText());
                    }

                    // Hidden on every LevelViewReady, even after the tutorial is over. The hand
                    // reappears only when a letter position is returned.
                    tutorialHand.Hide();
                    break;

                case Notification.NextTutorialLetterIndexReturn:
                    NotificationParam notificationParam = new NotificationParam(Mode.intData);
                    // Passes the returned letter index on as the request for that letter's
                    // position, so param must carry at least one int.
                    notificationParam.intData.Add(param.intData[0]);
                    App.GetNotificationCenter().Notify(Notification.TutorialLetterPositionFetch, notificationParam);
                    break;

                case Notification.TutorialLetterPositionReturn:
                    PutTutorialHandToPosition(param.vector3Data[0]);
                    // PositionTutorialHand turns the animator off while parking the hand. It is
                    // switched back on only once the hand sits on the letter.
                    tutorialHand.GetComponent<Animator>().enabled = true;
                    break;

                case Notification.TutorialLetterChanged:
                    PositionTutorialHand();
                    break;

                case Notification.LevelComplete:
                    App.GetLevelData().isTutorialOver = true;
                    App.GetLevelData().currentTutorialPos = 0;
                    break;
            }
        }


        private void PutTutorialHandToPosition(Vector3 position)
        {
            tutorialHand.transform.position = position;
            tutorialHand.Show();
        }

        IEnumerator<float> RemoveTutorialText()
        {
            yield return Timing.WaitForSeconds(showTutorialTextTime);
            // Marks the text as finished before the exit tween starts and TutorialTextHidden is
            // broadcast.
            App.GetLevelData().isTutorialTextOver = true;
            DOTween.Restart(tutorialText, "tutorialSpeechOut", true, -1f);
            App.GetNotificationCenter().Notify(Notification.TutorialTextHidden);
            PositionTutorialHand();
        }

        private void PositionTutorialHand()
        {
            // Once the tutorial is over, no positioning request is sent, so the hand stays hidden.
            if (App.GetLevelData().isTutorialOver)
            {
                return;
            }
            // Parks the hand at local (0, -180, 0) with its animation stopped until the letter's
            // position comes back.
            tutorialHand.transform.localPosition = new Vector3(0, -180, 0);
            tutorialHand.GetComponent<Animator>().enabled = false;
            NotificationParam notificationParam = new NotificationParam(Mode.intData);
            notificationParam.intData.Add(App.GetLevelData().currentTutorialPos);
            App.GetNotificationCenter().Notify(Notification.NextTutorialLetterIndexFetch, notificationParam);
        }
    }
}
