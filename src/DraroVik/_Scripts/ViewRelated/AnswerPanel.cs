/*
 * Shows the answer slots above the grid as blanks, gaps or filled letters. The answer's length
 * selects an AdjustLetterPanel layout, which lists in order which AnswerSpace slots hold each
 * character. Every redraw hides all slots and then walks the answer characters against that
 * layout; nextAnswerBox is the cursor set by GetNextAnswerButton. SetRepresentingIndex later links
 * each filled slot to a grid tile index, so that clicking the slot can send that index back.
 */
using DraroVik._Scripts.ModelRelated;
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using Telvatra.Utilities.Extensions;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DraroVik._Scripts.ViewRelated
{
    public class AnswerPanel : Controller
    {
        [SerializeField]
        private Text blankText;
        [SerializeField]
        private Text answerText;
        /// <summary>
        /// Every answer slot in the scene. Slots are found by their own GetIndex value, not by
        /// array position.
        /// </summary>
        [SerializeField]
        private AnswerSpace[] answerSpaces;
        [SerializeField]
        private string levelAnswer;
        /// <summary>
        /// Layouts that map an exact answer length to an ordered list of slot indices.
        /// </summary>
        [SerializeField]
        private List<AdjustLetterPanel> letterPanels;
        /// <summary>
        /// Slot indices of the current layout. Entry n shows answer character n.
        /// </summary>
        [SerializeField]
        private List<int> answerBlocks;
        /// <summary>
        /// Slot index chosen by the last GetNextAnswerButton call, read straight after by the
        /// drawing loops.
        /// </summary>
        [SerializeField]
        private int nextAnswerBox;

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                // The answer is read from LevelDataHandler here, so LevelAnswerChanged assumes
                // LevelViewReady has already arrived for the level.
                case Notification.LevelViewReady:
                    levelAnswer = App.GetData().GetComponent<LevelDataHandler>().answer;
                    ShowBlanksAsPerLevel();
                    break;
                // The first string is the answer as filled so far, with '_' for empty positions.
                case Notification.LevelAnswerChanged:
                    FillAnswerAsPerPanel(param.stringData[0], param.intData[0]);
                    break;
                // An empty answer hides all slots, and the drawing loop then runs zero times.
                case Notification.LevelComplete:
                    levelAnswer = string.Empty;
                    ShowBlanksAsPerLevel();
                    break;
                case Notification.SetPanelLettersIndex:
                    SetRepresentingIndex(param.intData);
                    break;
            }
        }

        /// <summary>
        /// Gives tile indices to the filled slots in layout order and -1 to empty ones. With slots
        /// [A, _, B] and data [7, 9], the slots get 7, -1 and 9. The loop stops once the data is
        /// used up.
        /// </summary>
        private void SetRepresentingIndex(List<int> paramIntData)
        {
            int count = 0;
            for (int i = 0; i < answerBlocks.Count; i++)
            {
                if (count >= paramIntData.Count)
                { break; }
                if (answerSpaces[answerBlocks[i]].DoesPlaceHaveWord())
                {
                    answerSpaces[answerBlocks[i]].SetRepresentationalIndex(paramIntData[count]);
                    count++;
                }
                else
                {
                    answerSpaces[answerBlocks[i]].SetRepresentationalIndex(-1);
                }
            }
        }

        /// <summary>
        /// i starts at -1 so that GetNextAnswerButton(i) lands on answerBlocks[i + 1], the slot for
        /// character i + 1. For a length of 3, the loop uses blocks 0, 1 and 2.
        /// </summary>
        private void ShowBlanksAsPerLevel()
        {
            HideAllAnswerPanels();

            SetupAnswerBlanksGroup(levelAnswer.Length);
            for (int i = -1; i < levelAnswer.Length - 1; i++)
            {
                GetNextAnswerButton(i);
                GetAnswerSpaceAsPerIndex(nextAnswerBox).gameObject.Show();
                if (levelAnswer[i +1] == ' ')
                {
                    GetAnswerSpaceAsPerIndex(nextAnswerBox).SetWord(" ");
                }
                else
                {
                    GetAnswerSpaceAsPerIndex(nextAnswerBox).SetWord("_");
                }
            }
        }

        private void HideAllAnswerPanels()
        {
            for (int i = 0; i < answerSpaces.Length; i++)
            {
                answerSpaces[i].gameObject.Hide();
            }
        }

        /// <summary>
        /// Needs an exact length match. With no match, answerBlocks stays empty.
        /// </summary>
        private void SetupAnswerBlanksGroup(int answerLength)
        {
            answerBlocks = new List<int>();
            for (int i = 0; i < letterPanels.Count; i++)
            {
                if(answerLength == letterPanels[i].answerLength)
                {
                    answerBlocks = letterPanels[i].answerButtonAvailable;
                    break;
                }
            }
        }

        /// <summary>
        /// A negative index gives the first slot. Otherwise the result is answerBlocks[currentIndex
        /// + 1], and nextAnswerBox is left unchanged when currentIndex is the last position or
        /// beyond it.
        /// </summary>
        private void GetNextAnswerButton(int currentIndex)
        {
            if(currentIndex < 0)
            {
                nextAnswerBox = answerBlocks[0];
                return;
            }
            for (int i = 0; i < answerBlocks.Count - 1; i++)
            {
                if (i == currentIndex && i < answerBlocks.Count - 1)
                {
                    nextAnswerBox = answerBlocks[i+1];
                    break;
                }
            }
        }

        /// <summary>
        /// Redraws the blanks first, then writes each character of answer into its slot. '_' stays
        /// a blank, and a space reaches SetWord as a gap. answer must be at least as long as
        /// levelAnswer.
        /// </summary>
        private void FillAnswerAsPerPanel(string answer, int answerLength)
        {
            ShowBlanksAsPerLevel();
            for (int i = -1; i < levelAnswer.Length - 1; i++)
            {
                GetNextAnswerButton(i);
                GetAnswerSpaceAsPerIndex(nextAnswerBox).gameObject.Show();
                if (answer[i + 1] != '_')
                {
                    GetAnswerSpaceAsPerIndex(nextAnswerBox).SetWord(answer[i + 1].ToString());
                }
                else
                {
                    GetAnswerSpaceAsPerIndex(nextAnswerBox).SetWord("_");
                }
            }
        }

        /// <summary>
        /// Linear search by slot index. Returns null when no slot matches.
        /// </summary>
        private AnswerSpace GetAnswerSpaceAsPerIndex(int index)
        {
            AnswerSpace answerSpace = null;

            for (int i = 0; i < answerSpaces.Length; i++)
            {
                if (answerSpaces[i].GetIndex() == index)
                {
                    answerSpace = answerSpaces[i];
                    break;
                }
            }

            return answerSpace;
        }
    }

    /// <summary>
    /// Inspector-editable layout: for one answer length, the slot indices in character order.
    /// </summary>
    [System.Serializable]
    public class AdjustLetterPanel
    {
        public int answerLength;
        public List<int> answerButtonAvailable;
    }
    
}
