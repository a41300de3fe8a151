/*
 * A single answer slot that shows a blank marker or a character and passes clicks back to
 * gameplay. hasWord is true only for a real letter, which gates both clicks and
 * AnswerPanel.SetRepresentingIndex. representingLetterIndex is set from outside and is the value
 * sent when the slot is clicked.
 */
using Telvatra.Engine.Core.GameElementRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using Telvatra.Utilities.Extensions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DraroVik._Scripts.ViewRelated
{
    public class AnswerSpace : GameElement, IPointerClickHandler
    {
        /// <summary>
        /// Slot identity used by AnswerPanel lookups and by layout lists.
        /// </summary>
        [SerializeField]
        private int index;
        [SerializeField]
        private Text blankText;
        [SerializeField]
        private Text wordText;
        [SerializeField]
        private string word;
        [SerializeField]
        private bool hasWord;
        /// <summary>
        /// Index of the grid tile this slot stands for, or -1 when AnswerPanel finds the slot
        /// empty.
        /// </summary>
        [SerializeField]
        private int representingLetterIndex;

        /// <summary>
        /// "_" makes the slot blank and empty. " " shows a gap and leaves the slot empty too.
        /// </summary>
        public void SetWord(string word)
        {
            if(word == "_")
            {
                blankText.gameObject.Show();
                wordText.gameObject.Hide();
                hasWord = false;
            }
            else
            {
                // Set to false first, so that a gap clears the flag left by an earlier letter.
                hasWord = false;
                if(word != " ")
                {
                    hasWord = true;
                }
                blankText.gameObject.Hide();
                this.word = word;
                wordText.text = word;
                wordText.gameObject.Show();
            }
        }

        public int GetIndex()
        {
            return index;
        }

        public void SetRepresentationalIndex(int index)
        {
            representingLetterIndex = index;
        }

        /// <summary>
        /// Clicks on empty or gap slots, and clicks while the game is paused, are ignored.
        /// Otherwise the linked tile index is sent with LetterTouchedOnPanel.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if(!hasWord)
            {
                return;
            }
            if (App.IsGamePaused())
            { return; }
            NotificationParam n = new NotificationParam(Mode.intData);
            n.intData.Add(representingLetterIndex);
            App.GetNotificationCenter().Notify(Notification.LetterTouchedOnPanel, n);
        }

        /// <summary>
        /// AnswerPanel reads this to decide which slots get tile indices.
        /// </summary>
        public bool DoesPlaceHaveWord()
        {
            return hasWord;
        }
    }
}
