/*
 * Abstract base for data components, carrying a serialized DataType tag set in the Inspector.
 */
using UnityEngine;
using Telvatra.Engine.Core.GameElementRelated;

namespace Telvatra.Engine.Editable.DataRelated
{
    public abstract class Data : GameElement
    {
        [SerializeField] DataType type;

        #region Public Methods
        /// <summary>
        /// Returns the Inspector-assigned type tag, not any stored data.
        /// </summary>
        public DataType GetData()
        {
            return type;
        }
        #endregion Public Methods
    }
}
