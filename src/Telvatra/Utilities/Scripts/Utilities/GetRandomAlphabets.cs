using UnityEngine;

namespace Telvatra.Utilities.Scripts.Utilities
{
    public enum LetterGetType
    {
        Capital
    }

    public static class GetRandomAlphabets
    {
        /// <summary>
        /// One random letter, A to Z.
        /// </summary>
        public static string GetRandomLetterAsString(LetterGetType type)
        {
            return ((char)('A' + Random.Range(0, 26))).ToString();
        }
    }
}
