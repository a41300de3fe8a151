/*
 * Inspector button that counting-sorts IntegerArray over -1000000 to 1000000 and replaces the
 * field with the sorter's NewArray.
 */
using Telvatra.Utilities.Scripts.Algorithms.Sorting;
using Telvatra.Utilities.Scripts.Attributes;
using UnityEngine;

namespace Telvatra.Test._Scripts
{
    public class SortTest : MonoBehaviour
    {
        public int[] IntegerArray;

        [Button]
        public void Sort()
        {
            CountingSort_Integer.Sort(IntegerArray, -1000000, 1000000);
            IntegerArray = CountingSort_Integer.NewArray;
        }
    }
}
