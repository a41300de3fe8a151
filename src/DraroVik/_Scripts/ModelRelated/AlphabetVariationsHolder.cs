/*
 * Pairs one letter with the sprites that can be drawn for it.
 */
using System;
using UnityEngine;

namespace DraroVik._Scripts.ModelRelated
{
    [Serializable]
    public class AlphabetVariationsHolder
    {
        public Letters letter;
        public Sprite[] variations;
    }
}
