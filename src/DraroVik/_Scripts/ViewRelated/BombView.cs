/*
 * Shows the bomb count and controls whether the bomb button can be used. The count and its badge
 * are refreshed on GameLoaded and DataChanged. The button is disabled by BombSuccessfullyUsed or
 * DisableBombButton and enabled again only by ResetBomb, separately from the count.
 */
using DG.Tweening;
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using Telvatra.Utilities.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace DraroVik._Scripts.ViewRelated
{
    public class BombView : Controller
    {
        [SerializeField]
        private Text bombText;
        [SerializeField]
        private Button bombButton;
        [SerializeField]
        private Image notificationImage;

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.GameLoaded:
                    UpdateBombText();
                    break;
                case Notification.DataChanged:
                    UpdateBombText();
                    break;
                // Only interactable changes here. The count text waits for the next DataChanged.
                case Notification.BombSuccessfullyUsed:
                    bombButton.interactable = false;
                    break;
                case Notification.DisableBombButton:
                    bombButton.interactable = false;
                    break;
                case Notification.ResetBomb:
                    bombButton.interactable = true;
                    break;
            }
        }

        /// <summary>
        /// The text is always updated, but at zero or below both the count and its notification
        /// image are hidden.
        /// </summary>
        private void UpdateBombText()
        {
            int bombs = App.GetLevelData().bombs;
            bombText.text = bombs.ToString();
            if (bombs <= 0)
            {
                bombText.gameObject.Hide();
                notificationImage.gameObject.Hide();
            }
            else
            {
                bombText.gameObject.Show();
                notificationImage.gameObject.Show();
            }
        }
    }
}
