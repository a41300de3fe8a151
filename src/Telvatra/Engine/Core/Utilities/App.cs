using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.DataRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using UnityEngine;

namespace Telvatra.Engine.Core.Utilities
{
    /// <summary>
    /// The scene's entry point for its elements: the data object, its LevelData, the
    /// notification center, and whether input is paused.
    /// </summary>
    public class App : Controller
    {
        [SerializeField]
        private GameObject data;

        private readonly NotificationCenter notificationCenter = new NotificationCenter();

        private bool isGamePaused;

        #region Public Methods
        public LevelData GetLevelData()
        {
            return data.GetComponent<LevelData>();
        }

        public GameObject GetData()
        {
            return data;
        }

        public NotificationCenter GetNotificationCenter()
        {
            return notificationCenter;
        }

        /// <summary>
        /// True from a PauseGame notification until the next ResumeGame.
        /// </summary>
        public bool IsGamePaused()
        {
            return isGamePaused;
        }
        #endregion Public Methods

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.PauseGame:
                    isGamePaused = true;
                    break;

                case Notification.ResumeGame:
                    isGamePaused = false;
                    break;
            }
        }
    }
}
