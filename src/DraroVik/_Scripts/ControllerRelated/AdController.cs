/*
 * Turns ad-request notifications into ad-service calls and, when a rewarded video closes, notifies
 * AdRewarded only if it was watched to the end, then RewardAdClosed either way.
 */
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;

namespace DraroVik._Scripts.ControllerRelated
{
    public class AdController : Controller
    {
        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.ShowRewardVideo:
                    AdService.ShowRewardedVideo(RewardVideoClosed);
                    break;

                case Notification.ShowInterstitial:
                    // Interstitials are skipped while the level data marks ads inactive; rewarded
                    // videos are not checked against it.
                    if (!App.GetLevelData().AdsInactive)
                    {
                        AdService.ShowInterstitial();
                    }
                    break;
            }
        }

        private void RewardVideoClosed(bool isWatchedToEnd)
        {
            if (isWatchedToEnd)
            {
                App.GetNotificationCenter().Notify(Notification.AdRewarded);
            }

            App.GetNotificationCenter().Notify(Notification.RewardAdClosed);
        }
    }
}
