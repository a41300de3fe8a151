/*
 * Logs a list built by FisherYatesShuffle from N and StartFrom, once as created and once after
 * ShuffleList. The test runs on Start and again from the Inspector button.
 */
using System.Collections.Generic;
using UnityEngine;
using Telvatra.Utilities.Scripts.Algorithms.Shuffle;
using Telvatra.Utilities.Scripts.Attributes;
using System.Text;

namespace Telvatra.Test._Scripts
{
    public class ShuffleTest : MonoBehaviour
    {
        public int N;
        public int StartFrom;

        void Start()
        {
            TestShuffle();
        }

        [Button]
        public void TestShuffle()
        {
            // A new shuffler is built on each call, so every run starts from the list as first
            // created, not from the previous run's result.
            FisherYatesShuffle shuffler = new FisherYatesShuffle(N, StartFrom);

            PrintIntegerList(shuffler.ShuffledList);

            shuffler.ShuffleList();
            PrintIntegerList(shuffler.ShuffledList);
        }
            

        /// <summary>
        /// Joins the values with " , " and no separator after the last one. An empty list logs an
        /// empty line.
        /// </summary>
        void PrintIntegerList(List<int> list)
        {
            StringBuilder sb = new StringBuilder(string.Empty);
            for (int i = 0; i < list.Count; i++)
            {
                sb.Append(list[i]);
                if (i < list.Count - 1)
                {
                    sb.Append(" , ");
                }
            }

            Debug.Log(sb.ToString());
        }
    }
}
