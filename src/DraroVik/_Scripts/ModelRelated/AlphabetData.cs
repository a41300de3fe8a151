/*
 * Looks up a letter's sprite. GetAlphabet scans the holders for the first whose letter enum, as
 * text, equals the given string, then picks one of its variation sprites at random. A letter with
 * no holder gives null.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace DraroVik._Scripts.ModelRelated
{
    [CreateAssetMenu(fileName = "AlphabetVariations", menuName = "Assets/Create Alphabet Variations Data")]
    public class AlphabetData : ScriptableObject
    {
        public AlphabetVariationsHolder[] holders;

        public Sprite GetAlphabet(string letter)
        {
            Sprite alphabet = null;

            for (int i = 0; i < holders.Length; i++)
            {
                if (holders[i].letter.ToString() == letter)
                {
                    alphabet = GetRandomAlphabet(holders[i].variations);
                    break;
                }
            }

            return alphabet;
        }

        private Sprite GetRandomAlphabet(Sprite[] alphabets)
        {
            // The integer overload of Random.Range excludes the upper bound, so the index runs
            // from 0 to Length - 1.
            int index = Random.Range(0, alphabets.Length);
            return alphabets[index];
        }
    }
}
