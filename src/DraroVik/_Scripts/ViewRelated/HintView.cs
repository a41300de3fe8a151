/*
 * Shows the hint count and its badge, refreshed on GameLoaded and DataChanged.
 */
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using Telvatra.Utilities.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace DraroVik._Scripts.ViewRelated
{
    public class HintView : Controller
    {
        [SerializeField]
        private Text hintText;
        [SerializeField]
        private Image notificationImage;

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.GameLoaded:
                    UpdateHintText();
                    break;
                case Notification.DataChanged:
                    UpdateHintText();
                    break;
            }
        }

        /// <summary>
        /// The text is always updated, but at zero or below the count and its notification image
        /// are hidden.
        /// </summary>
        private void UpdateHintText()
        {
            int hints = App.GetLevelData().hints;
            hintText.text = hints.ToString();
            if (hints <= 0)
            {
                hintText.gameObject.Hide();
                notificationImage.gameObject.Hide();
            }
            else
            {
                hintText.gameObject.Show();
                notificationImage.gameObject.Show();
            }
        }
    }

}
