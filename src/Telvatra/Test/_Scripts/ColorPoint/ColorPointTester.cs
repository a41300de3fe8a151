/*
 * Serializable color-and-position pair, shown with Vector3 fields both singly and as arrays on a
 * component for Inspector display.
 */
using UnityEngine;

namespace Telvatra.Test._Scripts.ColorPoint
{
    [System.Serializable]
    public class ColorPoint
    {
        public Color color;
        public Vector3 position;
    }

    public class ColorPointTester : MonoBehaviour
    {
        public ColorPoint point;
        public ColorPoint[] points;

        public Vector3 vector;
        public Vector3[] vectors;
    } 
}
