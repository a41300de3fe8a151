/*
 * Data component whose zoom value the Inspector limits to between -10 and 10.
 */
using UnityEngine;
using Telvatra.Engine.Core.GameElementRelated;

namespace Telvatra.Engine.Editable.DataRelated
{
    public class CameraData : Data
    {
        [Range(-10f, 10f)]
        public float cameraZoomInMaxValue;
    }
}
