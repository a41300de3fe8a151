/*
 * On LevelComplete, shows one randomly chosen speech bubble and fills every level-complete label
 * with the end message followed by the answer.
 */
using DraroVik._Scripts.ModelRelated;
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using Telvatra.Utilities.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace DraroVik._Scripts.ViewRelated
{
    public class CorrectAnswerSpeechController : Controller
    {
        [SerializeField]
        private Text[] levelCompleteTexts;
        [SerializeField]
        private GameObject[] speechHandles;

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.LevelComplete:
                    ShowCorrectAnswer();
                    break;
            }
        }

        /// <summary>
        /// Each label gets levelEndMessage, a space, then the answer. For example, "Well done" and
        /// "CAT" give "Well done CAT".
        /// </summary>
        private void ShowCorrectAnswer()
        {
            ShowSpeechHandle();
            for (int i = 0; i < levelCompleteTexts.Length; i++)
            {
                levelCompleteTexts[i].text = App.GetLevelData().levelEndMessage + " " + App.GetData().GetComponent<LevelDataHandler>().answer;
            }
        }

        /// <summary>
        /// Hides every handle first, so exactly one stays visible. The integer Random.Range
        /// excludes its upper bound, so any handle from 0 to Length - 1 can be chosen.
        /// </summary>
        private void ShowSpeechHandle()
        {
            HideAllHandles();
            int rand = Random.Range(0, speechHandles.Length);
            speechHandles[rand].Show();
        }

        private void HideAllHandles()
        {
            for (int i = 0; i < speechHandles.Length; i++)
            {
                speechHandles[i].Hide();
            }
        }
    }
}
