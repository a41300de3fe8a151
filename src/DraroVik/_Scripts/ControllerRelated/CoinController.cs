/*
 * Rewards finishing a level with coins. On LevelComplete it adds the level data's addCoinsPerLevel
 * to the coin total in the shared level data, then broadcasts UpdateCoins and CoinsAdded so other
 * listeners can react to the new total.
 */
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using UnityEngine;

namespace DraroVik._Scripts.ControllerRelated
{
    public class CoinController : Controller
    {
        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.LevelComplete:
                    App.GetLevelData().coins += App.GetLevelData().addCoinsPerLevel;
                    App.GetNotificationCenter().Notify(Notification.UpdateCoins);
                    App.GetNotificationCenter().Notify(Notification.CoinsAdded);
                    break;
            }
        }
    }
}
