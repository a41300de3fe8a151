/*
 * Show and Hide as extension calls on a GameObject, each only setting its active flag.
 */
using UnityEngine;

namespace Telvatra.Utilities.Extensions
{
    public static class GameObjectExtensions
    {
        public static void Show(this GameObject gameObject)
        {
            gameObject.SetActive(true);
        }

        public static void Hide(this GameObject gameObject)
        {
            gameObject.SetActive(false);
        }
    }
}
