/*
 * Writes the level number into every level label when LevelChanged arrives.
 */
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using UnityEngine;
using UnityEngine.UI;

namespace DraroVik._Scripts.ViewRelated
{
    public class LevelTextView : Controller
    {
        [SerializeField]
        private Text[] levelTexts;

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.LevelChanged:                    
                    SetLevelTexts();
                    break;
            }
        }

        /// <summary>
        /// Shows currentLevelShow plus one, so a stored value of 0 appears as "1" in every label.
        /// </summary>
        private void SetLevelTexts()
        {
            int levelToShow = App.GetLevelData().currentLevelShow;
            levelToShow++;
            for (int i = 0; i < levelTexts.Length; i++)
            {
                levelTexts[i].text = levelToShow.ToString();
            }
        }
    }
}
