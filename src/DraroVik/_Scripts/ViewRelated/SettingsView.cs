/*
 * Keeps the two sound buttons in step with the stored sound-effects flag, refreshing them after
 * the game loads and again whenever data changes, so that only one of the pair is visible.
 */
using DG.Tweening;
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using Telvatra.Utilities.Extensions;
using UnityEngine;

namespace DraroVik._Scripts.ViewRelated
{
    public class SettingsView : Controller
    {
        [SerializeField] private GameObject soundOnButton;
        [SerializeField] private GameObject soundOffButton;

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.GameLoaded:
                    UpdateSoundButton();
                    break;
                
                case Notification.DataChanged:
                    UpdateSoundButton();
                    break;
            }
        }

        private void UpdateSoundButton()
        {
            // Both buttons are hidden first so the branch below starts from a known state.
            soundOffButton.Hide();
            soundOnButton.Hide();

            // When effects are on, the off button is the one shown, and the reverse when they are
            // off; the "screenShow" tweens on the shown button restart so it animates in on every
            // refresh.
            if (App.GetLevelData().IsSFXOn)
            {
                soundOffButton.Show();
                soundOnButton.Hide();
                DOTween.Restart(soundOffButton, "screenShow");
            }
            else
            {
                soundOnButton.Show();
                soundOffButton.Hide();
                DOTween.Restart(soundOnButton, "screenShow");
            }
        }
    }
}
