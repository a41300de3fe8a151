using System;
using UnityEngine.UI;

namespace DraroVik._Scripts.GameplayRelated
{
    [Serializable]
    public class Letter
    {
        /// <summary>
        /// Grid indices are unique within a level, from 0 to grid size minus 1.
        /// </summary>
        public int index;                   //index as per the current randomised grid completely
        public string letter;               //the letter itself
        public bool isSelected;             //has been selected/added?
        public bool isPartOfAnswer;         //is a part of answer or fake letter
        public int indexAsPerAnswer;        //index as per fixed answer string (-1 if not a part of the answer)
        /// <summary>
        /// Tutorial position recorded when picked in the tutorial, -1 otherwise.
        /// </summary>
        public int indexAsPerTutorial;
    }
}
