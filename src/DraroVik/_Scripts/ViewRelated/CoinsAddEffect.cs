/*
 * Plays the coin-gain feedback: CoinsAdded restarts the tween with id "coinHighlight" on coinText.
 * When OnCoinHighlightComplete is called, it replays the particle burst and sends CoinAddedEffect.
 */
using UnityEngine;
using Telvatra.Utilities.Extensions;
using DG.Tweening;
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;

namespace DraroVik._Scripts.ViewRelated
{
    public class CoinsAddEffect : Controller
    {
        [SerializeField]
        private GameObject coinText;
        [SerializeField]
        private ParticleSystem coinEffect;

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.CoinsAdded:
                    // Restart plays the tween from its beginning, even if it was already running.
                    DOTween.Restart(coinText, "coinHighlight");
                    break;
            }
        }

        /// <summary>
        /// Public so that it can be called from outside this class. Stop followed by Play starts
        /// the particles again even if an earlier burst is still running.
        /// </summary>
        public void OnCoinHighlightComplete()
        {
            coinEffect.Stop();
            coinEffect.Play();
            App.GetNotificationCenter().Notify(Notification.CoinAddedEffect, null);
        }
    }
}
