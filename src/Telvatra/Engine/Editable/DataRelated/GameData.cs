/*
 * Data component that holds a Transform reference for the player, assigned in the Inspector.
 */
using UnityEngine;
using Telvatra.Engine.Core.GameElementRelated;
using Telvatra.Engine.Core.NotificationRelated;

namespace Telvatra.Engine.Editable.DataRelated
{
    public class GameData: Data
    {
        #region Variables
        public Transform player;
        #endregion Variables
    }
}
