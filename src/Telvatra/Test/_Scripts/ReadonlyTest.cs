/*
 * Component whose string field has the ReadOnly attribute, and Start sets the same text again at
 * runtime.
 */
using UnityEngine;
using Telvatra.Utilities.Scripts.Attributes;
namespace Telvatra.Test._Scripts
{
    public class ReadonlyTest : MonoBehaviour
    {
        [ReadOnly]
        public string field = "This should be readonly";
        private void Start()
        {
            field = "This should be readonly";
        }

        void Update() { }
    }
}
