/*
 * Writes the current coin total from level data into every coin label when UpdateCoins arrives.
 */
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using UnityEngine;
using UnityEngine.UI;

namespace DraroVik._Scripts.ViewRelated
{
    public class CoinTextHolder : Controller
    {
        [SerializeField]
        private Text[] coinTexts;

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.UpdateCoins:
                    UpdateCoinsTexts();
                    break;
            }
        }

        /// <summary>
        /// The same value goes into every label, so all coin displays match after each update.
        /// </summary>
        private void UpdateCoinsTexts()
        {
            int coins = App.GetLevelData().coins;
            for (int i = 0; i < coinTexts.Length; i++)
            {
                coinTexts[i].text = coins.ToString();
            }
        }
    } 
}
