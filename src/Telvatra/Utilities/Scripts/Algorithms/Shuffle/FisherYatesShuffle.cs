/*
 * Builds a run of consecutive integers and shuffles it in place with Fisher-Yates, drawing indices
 * from Unity's Random.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Telvatra.Utilities.Scripts.Algorithms.Shuffle
{
    /// <summary>
    /// Holds startFrom ... startFrom + n - 1 in order until ShuffleList shuffles it in place.
    /// </summary>
    public class FisherYatesShuffle
    {
        public List<int> ShuffledList;

        public FisherYatesShuffle(int n, int startFrom)
        {
            ShuffledList = new List<int>();
            for (int i = 0; i < n; i++)
            {
                ShuffledList.Add(startFrom + i);
            }
        }

        public void ShuffleList()
        {
            for (int i = ShuffledList.Count - 1; i > 0; i--)
            {
                // Random.Range with ints excludes its max, so j runs over 0 to i and an item may
                // stay put; for example, i = 3 picks j from 0 to 3.
                int j = Random.Range(0, i + 1);
                int swap = ShuffledList[i];
                ShuffledList[i] = ShuffledList[j];
                ShuffledList[j] = swap;
            }
        }
    }
}
