using System.Collections.Generic;
using UnityEngine;

namespace Telvatra.Engine.Core.NotificationRelated
{
    public enum Mode
    {
        intData,
        stringData,
        vector3Data
    }

    /// <summary>
    /// All three lists are ready whatever the mode, so a sender may fill more than one.
    /// </summary>
    public class NotificationParam
    {
        public List<int> intData = new List<int>();
        public List<string> stringData = new List<string>();
        public List<Vector3> vector3Data = new List<Vector3>();

        public NotificationParam(Mode mode)
        {
        }
    }
}
