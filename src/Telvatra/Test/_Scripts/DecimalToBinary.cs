/*
 * Converts the Decimal field to a binary string from an Inspector button and logs the longest run
 * of zeros lying between two ones.
 */
using UnityEngine;
using Telvatra.Utilities.Scripts.Attributes;
using System;

namespace Telvatra.Test._Scripts
{
    public class DecimalToBinary : MonoBehaviour
    {
        public long Decimal;
        public string Binary;

        [Button]
        public void Convert()
        {
            // Digits are appended least significant first, so the string is the binary reversed.
            // For example, 20 gives "00101". A value of zero or less leaves the string empty.
            Binary = string.Empty;
            long binDecimal = this.Decimal;
            long remainder;
            while (binDecimal > 0)
            {
                remainder = binDecimal % 2;
                Binary += remainder;
                binDecimal = binDecimal / 2;
            }

            Debug.Log(Binary);
            BinaryGap(Binary);
        }

        /// <summary>
        /// Walks the string from its end, which is the most significant bit. A run of zeros counts
        /// only when a later '1' closes it, so low-order zeros are never counted. For "00101" the
        /// run between the ones gives 1, the last two zeros stay open, and 1 is logged.
        /// </summary>
        void BinaryGap(string s)
        {
            int maxLength = 0;
            int currentLength = 0;
            bool start = false;

            for (int i = s.Length - 1; i >= 0; i--)
            {
                if (s[i] == '1')
                {
                    start = true;
                }

                if (start)
                {
                    if (s[i] == '0')
                    {
                        currentLength++;
                    }
                    else
                    {
                        maxLength = maxLength >= currentLength ? maxLength: currentLength;
                        currentLength = 0;
                    }
                }
            }

            Debug.Log("Max Binary Gap = " + maxLength);
        }
    }
}
