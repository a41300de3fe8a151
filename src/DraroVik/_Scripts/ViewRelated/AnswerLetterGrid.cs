/*
 * Draws the letter tiles of the puzzle grid and keeps their look in step with gameplay
 * notifications. On LevelDataReady it picks one of six inspector-filled tile presets by the
 * level's letter count, gathers that preset's tiles into the working list, and sets up each tile
 * from level data. The working list is what every later lookup searches, so selection,
 * unselection, bomb destruction and tutorial position requests reach only tiles of the preset
 * chosen last. Tiles are matched by their own index value, not by their position in an array.
 */
using DraroVik._Scripts.GameplayRelated;
using DraroVik._Scripts.ModelRelated;
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using Telvatra.Utilities.Extensions;
using System.Collections.Generic;
using UnityEngine;

namespace DraroVik._Scripts.ViewRelated
{
    /// <summary>
    /// Controller that reacts to notifications. Its only shared state is the list of tiles for the
    /// active preset, which InitView rebuilds.
    /// </summary>
    public class AnswerLetterGrid : Controller
    {
        /// <summary>
        /// Six preset tile sets for growing answer sizes. Exactly one of them is shown at a time,
        /// chosen by ShowLettersAsPerLevelAnswer.
        /// </summary>
        [SerializeField]
        private LetterView[] letters1;
        [SerializeField]
        private LetterView[] letters2;
        [SerializeField]
        private LetterView[] letters3;
        [SerializeField]
        private LetterView[] letters4;
        [SerializeField]
        private LetterView[] letters5;
        [SerializeField]
        private LetterView[] letters6;
        /// <summary>
        /// Tiles of the preset shown now. ShowGrid replaces this list, and the two index lookups
        /// search only this list.
        /// </summary>
        [SerializeField]
        private List<LetterView> letters;

        /// <summary>
        /// Each handler reads its arguments from param, so notifications that need an index must
        /// carry intData.
        /// </summary>
        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                // Builds the whole grid from the letters held by LevelDataHandler on the data
                // object.
                case Notification.LevelDataReady:
                    Debug.Log("LevelDataReady from AnswerLetterGrid");
                    InitView(App.GetData().GetComponent<LevelDataHandler>().letters);
                    break;
                // Only the first int is used: the index of the one tile to highlight.
                case Notification.LetterTouchValidSelected:
                    LetterView targetValid = GetLetterViewAsPerIndex(param.intData[0]);
                    targetValid.SelectLetter();
                    break;
                // Every int in the list is unselected, so a whole chain of tiles can be cleared by
                // one notification.
                case Notification.LetterTouchValidUnselected:
                    for (int i = 0; i < param.intData.Count; i++)
                    {
                        LetterView targetToUnselect = GetLetterViewAsPerIndex(param.intData[i]);
                        targetToUnselect.UnSelectLetter();
                    }
                    break;
                // The answer is sent as a new notification rather than returned, with the tile's
                // world position as its only vector3Data entry.
                case Notification.TutorialLetterPositionFetch:
                    Vector3 pos = GetPositionOfIndexedLetter(param.intData[0]);
                    NotificationParam n = new NotificationParam(Mode.vector3Data);
                    n.vector3Data.Add(pos);
                    App.GetNotificationCenter().Notify(Notification.TutorialLetterPositionReturn, n);
                    break;
                // Each index listed by the bomb gets the full blast effect, since the default
                // showImpact is true.
                case Notification.DestroyLettersByBomb:
                    DestroyLetters(param.intData);
                    break;
            }
        }

        /// <summary>
        /// Looks up each index in the active preset and destroys that tile, in list order.
        /// </summary>
        private void DestroyLetters(List<int> lettersToDestroy)
        {
            for (int i = 0; i < lettersToDestroy.Count; i++)
            {
                GetLetterViewAsPerIndex(lettersToDestroy[i]).DestroyLetter();
            }
        }

        /// <summary>
        /// Picks the preset before any lookup, because GetLetterViewAsPerIndex searches the list
        /// that DetermineLetterGridPreset rebuilds.
        /// </summary>
        private void InitView(List<Letter> letters)
        {
            DetermineLetterGridPreset();
            // blastedLetters and currentHintIndex come from saved level state, so reopening a
            // level brings back earlier bomb and hint progress.
            int blastedLetters = App.GetLevelData().blastedLetters;
            int currentHintIndex = App.GetLevelData().currentHintIndex;
            int currentHintCount = 0;
            for (int i = 0; i < letters.Count; i++)
            {
                // Letters outside the answer (indexAsPerAnswer -1) are removed while the blast
                // count lasts. With blastedLetters = 2, the first two such letters in list order
                // are destroyed and later ones are shown.
                if (letters[i].indexAsPerAnswer == -1 && blastedLetters > 0)
                {
                    blastedLetters--;
                    // false skips the blast effect, so restored removals appear at once.
                    GetLetterViewAsPerIndex(letters[i].index).DestroyLetter(false);
                }
                else
                {
                    // The tile is set up again even when reused, which also clears earlier
                    // selection and destroyed state.
                    LetterView target = GetLetterViewAsPerIndex(letters[i].index);
                    target.SetUpLetter(letters[i].letter);
                    target.gameObject.Show();

                    // Answer letters come first, in answer order, so the letters at answer
                    // positions 0 to currentHintIndex - 1 are preselected.
                    if (currentHintIndex > 0)
                    {
                        // currentHintCount is the next answer position to select. With
                        // currentHintIndex = 2, the letters at positions 0 then 1 are selected and
                        // the count stops at 2. A position seen out of order is not selected.
                        if (currentHintCount < currentHintIndex)
                        {
                            if (letters[i].indexAsPerAnswer == currentHintCount)
                            {
                                target.SelectLetter();
                                currentHintCount++;
                            }
                        }
                    }
                }               
            }
        }

        /// <summary>
        /// Hiding comes first. Otherwise tiles left over from a larger earlier preset would stay
        /// visible beside the new one.
        /// </summary>
        private void DetermineLetterGridPreset()
        {
            HideAllLetterViews();
            ShowLettersAsPerLevelAnswer(App.GetLevelData().numberOfLettersForLevel);
        }

        /// <summary>
        /// Picks the first preset whose upper bound (answerLength1 to answerLength5) covers the
        /// count. With answerLength1 = 4 and answerLength2 = 6, a count of 5 selects preset 2.
        /// </summary>
        private void ShowLettersAsPerLevelAnswer(int numberOfLettersForLevel)
        {
            if(numberOfLettersForLevel <= App.GetLevelData().answerLength1)
            {
                ShowGrid(1);
            }
            else if(numberOfLettersForLevel > App.GetLevelData().answerLength1 && 
                numberOfLettersForLevel <= App.GetLevelData().answerLength2)
            {
                ShowGrid(2);
            }
            else if(numberOfLettersForLevel > App.GetLevelData().answerLength2 &&
                numberOfLettersForLevel <= App.GetLevelData().answerLength3)
            {
                ShowGrid(3);
            }
            else if(numberOfLettersForLevel > App.GetLevelData().answerLength3 &&
                numberOfLettersForLevel <= App.GetLevelData().answerLength4)
            {
                ShowGrid(4);
            }
            else if(numberOfLettersForLevel > App.GetLevelData().answerLength4 &&
                numberOfLettersForLevel <= App.GetLevelData().answerLength5)
            {
                ShowGrid(5);
            }
            else
            {
                // Any count above answerLength5 falls through to the largest preset.
                ShowGrid(6);
            }
        }

        /// <summary>
        /// Shows the chosen preset's tiles and makes them the new working list. Any number other
        /// than 1 to 5 selects preset 6.
        /// </summary>
        private void ShowGrid(int gridNumber)
        {
            // A new list, so lookups no longer find tiles of the preset used before.
            letters = new List<LetterView>();

            if(gridNumber == 1)
            {
                for (int i = 0; i < letters1.Length; i++)
                {
                    letters1[i].gameObject.Show();
                    letters.Add(letters1[i]);
                }
            }
            else if(gridNumber == 2)
            {
                for (int i = 0; i < letters2.Length; i++)
                {
                    letters2[i].gameObject.Show();
                    letters.Add(letters2[i]);
                }
            }
            else if (gridNumber == 3)
            {
                for (int i = 0; i < letters3.Length; i++)
                {
                    letters3[i].gameObject.Show();
                    letters.Add(letters3[i]);
                }
            }
            else if (gridNumber == 4)
            {
                for (int i = 0; i < letters4.Length; i++)
                {
                    letters4[i].gameObject.Show();
                    letters.Add(letters4[i]);
                }
            }
            else if (gridNumber == 5)
            {
                for (int i = 0; i < letters5.Length; i++)
                {
                    letters5[i].gameObject.Show();
                    letters.Add(letters5[i]);
                }
            }
            else
            {
                for (int i = 0; i < letters6.Length; i++)
                {
                    letters6[i].gameObject.Show();
                    letters.Add(letters6[i]);
                }
            }
        }

        /// <summary>
        /// Hides every tile in all six presets, whichever preset was active.
        /// </summary>
        private void HideAllLetterViews()
        {
            for (int i = 0; i < letters1.Length; i++)
            {
                letters1[i].gameObject.Hide();
            }
            for (int i = 0; i < letters2.Length; i++)
            {
                letters2[i].gameObject.Hide();
            }
            for (int i = 0; i < letters3.Length; i++)
            {
                letters3[i].gameObject.Hide();
            }
            for (int i = 0; i < letters4.Length; i++)
            {
                letters4[i].gameObject.Hide();
            }
            for (int i = 0; i < letters5.Length; i++)
            {
                letters5[i].gameObject.Hide();
            }
            for (int i = 0; i < letters6.Length; i++)
            {
                letters6[i].gameObject.Hide();
            }
        }

        /// <summary>
        /// Linear search of the active preset for the tile whose own index equals the requested
        /// one; the first match wins.
        /// </summary>
        private LetterView GetLetterViewAsPerIndex(int index)
        {
            LetterView letterView = null;

            for (int i = 0; i < letters.Count; i++)
            {
                if (letters[i].GetIndex() == index)
                {
                    letterView = letters[i];
                    break;
                }
            }
            // null when no tile in the active preset has that index.
            return letterView;
        }

        /// <summary>
        /// Same search as GetLetterViewAsPerIndex, but returns the tile's world-space transform
        /// position.
        /// </summary>
        private Vector3 GetPositionOfIndexedLetter(int index)
        {
            Vector3 position = Vector3.zero;
            for (int i = 0; i < letters.Count; i++)
            {
                if (letters[i].GetIndex() == index)
                {
                    position = letters[i].transform.position;
                    break;
                }
            }
            // Vector3.zero when the index is not found in the active preset.
            return position;
        }
    } 
}
