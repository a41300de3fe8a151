/*
 * One grid tile: it shows a character, tracks whether it is selected, sends its index when tapped,
 * and can be destroyed with an optional blast effect. AnswerLetterGrid drives it through
 * SetUpLetter, SelectLetter, UnSelectLetter and DestroyLetter. Selection reaches the screen
 * through the Status setter, which passes it on to the AnswerGridLetter child.
 */
using DraroVik._Scripts.GameplayRelated;
using DG.Tweening;
using Sirenix.OdinInspector;
using Telvatra.Engine.Core.GameElementRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using Telvatra.Utilities.Extensions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DraroVik._Scripts.ViewRelated
{
    public class LetterView : GameElement, IPointerClickHandler
    {
        [SerializeField]
        private int index;
        [SerializeField]
        private string letter;
        /// <summary>
        /// Not serialized; it is set by SetUpLetter through UnSelectLetter.
        /// </summary>
        private SelectionStatus status;
        [SerializeField]
        private Text unselectedText;
        [SerializeField]
        private Text selectedText;
        [SerializeField]
        private AnswerGridLetter answerGridLetter;
        [SerializeField]
        private GameObject blastParticles;
        /// <summary>
        /// Set by DestroyLetter and cleared by SetUpLetter. While set, taps are ignored.
        /// </summary>
        private bool isDestroyed;

        /// <summary>
        /// The setter always runs OnStatusChanged, even when the value is unchanged, so assigning
        /// again replays the select or deselect.
        /// </summary>
        public SelectionStatus Status
        {
            get
            {
                return status;
            }

            set
            {
                status = value;
                OnStatusChanged();
            }
        }

        /// <summary>
        /// Only Selected and Unselected change the visuals. Any other status leaves
        /// answerGridLetter as it is.
        /// </summary>
        private void OnStatusChanged()
        {
            switch (Status)
            {
                case SelectionStatus.Selected:
                    answerGridLetter.SelectLetter();
                    break;
                case SelectionStatus.Unselected:
                    answerGridLetter.DeselectLetter();
                    break;
            }

        }

        public int GetIndex()
        {
            return index;
        }

        /// <summary>
        /// Taps while paused or after destruction send nothing. Otherwise the tile's index goes out
        /// with LetterTouched.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (App.IsGamePaused())
            { return; }
			if (isDestroyed)
			{
				return;
			}
			NotificationParam n = new NotificationParam(Mode.intData);
            n.intData.Add(index);
            App.GetNotificationCenter().Notify(Notification.LetterTouched, n);
        }

        /// <summary>
        /// Prepares a tile for reuse. It clears the destroyed state, shows the letter again, forces
        /// it unselected, and rewinds the blast object's tweens through the "reset" tween before
        /// hiding it.
        /// </summary>
        public void SetUpLetter(string text)
        {
            letter = text;
            isDestroyed = false;
            unselectedText.text = text;
            selectedText.text = text;
            answerGridLetter.gameObject.Show();
            answerGridLetter.PrepareLetter(text);
            UnSelectLetter();
            if(blastParticles != null)
            {
                DOTween.Pause(blastParticles);
                DOTween.Restart(blastParticles, "reset");
                blastParticles.gameObject.Hide();
            }
        }

        public void SelectLetter()
        {
            Status = SelectionStatus.Selected;
        }

        public void UnSelectLetter()
        {
            Status = SelectionStatus.Unselected;
        }

		/// <summary>
		/// Hides the letter and blocks taps. AnswerLetterGrid passes false when restoring earlier
		/// blasts, so no effect plays. Tiles without blastParticles are removed silently either
		/// way.
		/// </summary>
		public void DestroyLetter(bool showImpact = true)
		{
            isDestroyed = true;
            answerGridLetter.gameObject.Hide();
            if (showImpact)
            {
                if (blastParticles != null)
                {
                    blastParticles.gameObject.Show();
                    DOTween.Restart(blastParticles, "fadeOut");
                }
            }
        }

        /// <summary>
        /// Odin inspector button that assigns the first direct child tagged "Blast" as
        /// blastParticles. Deeper descendants are not searched.
        /// </summary>
        [Button]
        void FindBlast()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).CompareTag("Blast"))
                {
                    blastParticles = transform.GetChild(i).gameObject;
                    break;
                }
            }
        }
	}
}
