/*
 * Finds the smallest positive integer missing from an array by sorting it and then scanning for
 * consecutive values starting at 1.
 */
using Telvatra.Utilities.Scripts.Algorithms.Sorting;
using UnityEngine;

namespace Telvatra.Test._Scripts
{
    public class Optimised_ArraySearchFunction
    {
        /// <summary>
        /// Assumes the sorted array is ascending. Duplicates and non-positive values are skipped.
        /// For example, [1,3,6,4,1,2] returns 5, and an empty array returns 1.
        /// </summary>
        public static int solution(int[] A)
        {
            CountingSort_Integer.Sort(A, -1000000, 1000000);
            // This only rebinds the local parameter to the sorter's static result array, and later
            // reads see that array.
            A = CountingSort_Integer.NewArray;

            int expectedNum = 1;
            for (int i = 0; i < A.Length; i++)
            {
                if (A[i] == expectedNum)
                {
                    expectedNum++;
                }
            }

            return expectedNum;
        }
    }
}
