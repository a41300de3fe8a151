using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using UnityEngine;

namespace Telvatra.Engine.Core.NotificationRelated
{
    public class NotificationCenter
    {
        /// <summary>
        /// Delivers to every Controller of the scene, shown or hidden, in scene order. A handler
        /// may notify again from inside a delivery; that one is delivered in full first.
        /// </summary>
        public void Notify(Notification notification, NotificationParam param = null)
        {
            Controller[] controllers = Object.FindObjectsOfType<Controller>(true);
            for (int i = 0; i < controllers.Length; i++)
            {
                controllers[i].OnNotificationReceived(notification, param);
            }
        }
    }
}
