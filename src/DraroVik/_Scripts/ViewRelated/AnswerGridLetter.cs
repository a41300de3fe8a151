/*
 * Drives one letter image in the answer grid. PrepareLetter sets a sprite chosen at random from
 * that letter's variations, and SelectLetter and DeselectLetter swap its tint between two colours
 * from level data. Awake must cache the Image before any of these run.
 */
using Telvatra.Engine.Core.GameElementRelated;
using UnityEngine;
using UnityEngine.UI;

namespace DraroVik._Scripts.ViewRelated
{
	[RequireComponent(typeof(Image))]
    public class AnswerGridLetter : GameElement
    {
        private Image image;
        
        private void Awake()
        {
            image = GetComponent<Image>();
        }

        public void PrepareLetter(string letter)
        {
	        image.sprite = App.GetLevelData().alphabets.GetAlphabet(letter);
        }

        public void DeselectLetter()
        {
	        image.color = App.GetLevelData().gridLetterDeselectColor;
        }

        public void SelectLetter()
        {
	        image.color = App.GetLevelData().gridLetterSelectColor;
        }
    }
}
