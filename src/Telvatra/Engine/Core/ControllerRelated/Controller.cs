using Telvatra.Engine.Core.GameElementRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;

namespace Telvatra.Engine.Core.ControllerRelated
{
    /// <summary>
    /// An element that the NotificationCenter delivers every notification to.
    /// </summary>
    public abstract class Controller : GameElement
    {
        public abstract void OnNotificationReceived(Notification notification, NotificationParam param = null);
    }
}
