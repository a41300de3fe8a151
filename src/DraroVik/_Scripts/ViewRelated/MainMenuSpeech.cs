/*
 * Each time the main menu is shown, puts a random greeting from the level data's salute list into
 * the speech text and makes one randomly chosen speech handle visible while hiding the others.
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
    public class MainMenuSpeech : Controller
    {
        [SerializeField] private GameObject[] speechHandles;
        [SerializeField] private Text         speechText;

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            if (notification != Notification.ShowMainMenu)
                return;

            GetRandomSalute();
            ShowRandomHandle();
        }

        private void GetRandomSalute()
        {
            // Integer Random.Range leaves out its upper bound, so with three salutes randVal is 0,
            // 1 or 2, which is always a valid index.
            var randVal = Random.Range(0, App.GetData().GetComponent<LevelDataHandler>().saluteData.salutes.Length);
            var salute  = App.GetData().GetComponent<LevelDataHandler>().saluteData.salutes[randVal];
            speechText.text = salute;
        }
        private void ShowRandomHandle()
        {
            // Hiding every handle first means exactly one is visible after the Show below.
            HideAllHandles();
            var rand = Random.Range(0, speechHandles.Length);
            speechHandles[rand].Show();
        }

        private void HideAllHandles()
        {
            for (var i = 0; i < speechHandles.Length; i++)
            {
                speechHandles[i].Hide();
            }
        }
    }
}
