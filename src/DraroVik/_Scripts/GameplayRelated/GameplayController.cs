/*
 * Runs one round of a word-spelling puzzle. On StartGameplay it builds a grid from the level's
 * word plus random filler letters, shuffles their grid indices, and stashes the letters and answer
 * in LevelDataHandler. Touches arrive as notifications carrying grid indices. Selected indices are
 * kept in pick order, the shown answer string is rebuilt from them, and a full-length answer is
 * compared with the word. Hints, the bomb and tutorial mode all go through the same selection and
 * removal paths, and every lookup helper searches allLetters by grid index, so Initialize must run
 * before the other notifications are handled.
 */
using System.Collections.Generic;
using DraroVik._Scripts.ModelRelated;
using Sirenix.OdinInspector;
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.GameElementRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using Telvatra.Utilities.Scripts.Algorithms;
using Telvatra.Utilities.Scripts.Utilities;
using UnityEngine;
using UnityEngine.UI;
using MEC;
using Shuffle = Telvatra.Utilities.Scripts.Algorithms.Shuffle.FisherYatesShuffle;

namespace DraroVik._Scripts.GameplayRelated
{
	public class GameplayController : Controller
	{
		/// <summary>
		/// Every letter in the grid, answer letters first in word order and then the fillers; kept
		/// in that order after shuffling, since only each letter's index field changes.
		/// </summary>
		[SerializeField] private List<Letter> allLetters;
		/// <summary>
		/// Grid indices of picked letters in pick order, which is also their order in the answer;
		/// after a hint, the hinted letters form its front.
		/// </summary>
		[SerializeField] private List<int> selectedLetters;
		[SerializeField] private List<int> unSelectedLetters;
		/// <summary>
		/// Grid indices of filler letters; BurstBomb takes its targets from the front of this list
		/// and never shrinks it.
		/// </summary>
		[SerializeField] private List<int> nonAnswerLetters;
		/// <summary>
		/// Grid indices of letters placed by hints; RemoveAllLettersAfterThisLetter keeps these
		/// selected.
		/// </summary>
		[SerializeField] private List<int> hintLetters;
		/// <summary>
		/// Positions of spaces in levelAnswer, counted with spaces, e.g. [3] for "CAT DOG".
		/// </summary>
		[SerializeField] private List<int> spaceIndices;
		[SerializeField] private string levelAnswer;
		[SerializeField] private string answerSoFar;
		[SerializeField] private int currentAnswerLength;
		[SerializeField] private int numberOfLettersInLevelGrid;
		/// <summary>
		/// Grid index the player must touch next while the tutorial runs, or -1 when no unselected
		/// letter matches.
		/// </summary>
		[SerializeField] private int nextTutorialIndex;
		/// <summary>
		/// Answer index of the last non-space letter, counted without spaces, e.g. 5 for "CAT DOG".
		/// </summary>
		private int lastAnswerIndex;
		/// <summary>
		/// Answer position the next hint discloses; it stops at lastAnswerIndex.
		/// </summary>
		private int currentHintIndex;

		/// <summary>
		/// The order matters: Reset must clear answerSoFar before SetLevelAnswer appends to it, the
		/// grid needs levelAnswer, and the filler and unselected lists read grid indices, so they
		/// can only be filled after the shuffle.
		/// </summary>
		private void Initialize()
		{
			Reset();
			SetLevelAnswer();
			CreateLetterGrid();
			JumbleLetterGrid();
			IsolateNonAnswerLetters();
			DeselectAllLetters();
			StashData();
			StartGameplay();
		}

		private void Reset()
		{
			allLetters = new List<Letter>();
			selectedLetters = new List<int>();
			unSelectedLetters = new List<int>();
			nonAnswerLetters = new List<int>();
			spaceIndices = new List<int>();
			hintLetters = new List<int>();
			currentHintIndex = 0;
			answerSoFar = string.Empty;
			currentAnswerLength = 0;
			nextTutorialIndex = 0;
			// Bomb state carries over from level data rather than being reset here; within this
			// class it is cleared only when a level is answered correctly.
			App.GetLevelData().currentTutorialPos = 0;
			
			App.GetLevelData().isLastLevelComplete = false;
			
			if (!App.GetLevelData().hasBombBeenUsed)
			{
				App.GetNotificationCenter().Notify(Notification.ResetBomb);
			}
			else
			{
				App.GetNotificationCenter().Notify(Notification.DisableBombButton);
			}
		}

		private void SetLevelAnswer()
		{
			int currentLevel = App.GetLevelData().currentLevel;
			Levels levels = App.GetData().GetComponent<LevelDataHandler>().levels;
			LevelData levelData = levels.levels[currentLevel];
			// The word is used as given, with case and spaces, and the final check compares
			// against it exactly.
			levelAnswer = levelData.word;

			// Builds the blank display, e.g. "CAT DOG" gives "___ ___".
			for (int i = 0; i < levelAnswer.Length; i++)
			{
				if (levelAnswer[i] == ' ')
				{
					answerSoFar += " ";
				}
				else
				{
					answerSoFar += "_";
				}
			}

			LevelAnswerChanged();
		}

		private void LevelAnswerChanged()
		{
			// The mode is stringData, but the total length also goes into intData.
			NotificationParam param = new NotificationParam(Mode.stringData);
			param.intData.Add(levelAnswer.Length);
			param.stringData.Add(answerSoFar);
			App.GetNotificationCenter().Notify(Notification.LevelAnswerChanged, param);

			NotificationParam param2 = new NotificationParam(Mode.intData);
			// The selectedLetters list object itself is handed over, not a copy.
			param2.intData = selectedLetters;
			App.GetNotificationCenter().Notify(Notification.SetPanelLettersIndex, param2);
		}

		private void CreateLetterGrid()
		{
			// The length passed on includes spaces, so "CAT DOG" counts as 7.
			App.GetLevelData().numberOfLettersForLevel = levelAnswer.Length;
			int numberOfLetters = GetLettersForLevel(levelAnswer.Length);
			numberOfLettersInLevelGrid = numberOfLetters;
			int index = 0;
			
			for (int i = 0; i < levelAnswer.Length; i++)
			{
				
				if (levelAnswer[i] == ' ')
				{
					spaceIndices.Add(i);
				}
				else
				{
					Letter letter = new Letter
					{
						letter = levelAnswer[i].ToString(),
						isSelected = false,
						isPartOfAnswer = true,
						indexAsPerAnswer = index,
						indexAsPerTutorial = -1
					};
					allLetters.Add(letter);
					index++;
				}
			}

			// For "CAT DOG", six answer letters get answer indices 0 to 5, so lastAnswerIndex is
			// 5. With a grid size of 12, six fillers are added. If the answer letters alone reach
			// the grid size, the count goes to zero or below and no fillers are added.
			lastAnswerIndex = index - 1;
			numberOfLetters -= index;

			for (int i = 0; i < numberOfLetters; i++)
			{
				string randomAlphabet = GetRandomAlphabets.GetRandomLetterAsString(LetterGetType.Capital);

				Letter letter = new Letter
				{
					letter = randomAlphabet,
					isSelected = false,
					isPartOfAnswer = false,
					indexAsPerAnswer = -1,
					indexAsPerTutorial = -1
				};
				allLetters.Add(letter);
			}
		}

		/// <summary>
		/// Picks the grid size from the first length band the answer fits. For example, with
		/// answerLength1 at 5 and answerLength2 at 8, a length of 6 returns
		/// totalLettersInLetterGrid2. Anything longer than answerLength5 gets
		/// totalLettersInLetterGrid6.
		/// </summary>
		private int GetLettersForLevel(int levelAnswerLength)
		{
			if (levelAnswerLength <= App.GetLevelData().answerLength1)
			{
				return App.GetLevelData().totalLettersInLetterGrid1;
			}

			if (levelAnswerLength > App.GetLevelData().answerLength1 &&
			    levelAnswerLength <= App.GetLevelData().answerLength2)
			{
				return App.GetLevelData().totalLettersInLetterGrid2;
			}

			if (levelAnswerLength > App.GetLevelData().answerLength2 &&
			    levelAnswerLength <= App.GetLevelData().answerLength3)
			{
				return App.GetLevelData().totalLettersInLetterGrid3;
			}

			if (levelAnswerLength > App.GetLevelData().answerLength3 &&
			    levelAnswerLength <= App.GetLevelData().answerLength4)
			{
				return App.GetLevelData().totalLettersInLetterGrid4;
			}

			if (levelAnswerLength > App.GetLevelData().answerLength4 &&
			    levelAnswerLength <= App.GetLevelData().answerLength5)
			{
				return App.GetLevelData().totalLettersInLetterGrid5;
			}

			return App.GetLevelData().totalLettersInLetterGrid6;
		}

		private void JumbleLetterGrid()
		{
			// Gives each letter the value at its own position in the shuffled list, which needs at
			// least allLetters.Count entries. From here on, the grid index is the only key used to
			// find a letter.
			Shuffle allLettersShuffle =
				new Shuffle(numberOfLettersInLevelGrid, 0);
			allLettersShuffle.ShuffleList();
			
			List<int> shuffledIndices = allLettersShuffle.ShuffledList;
			for (int i = 0; i < allLetters.Count; i++)
			{
				allLetters[i].index = shuffledIndices[i];
			}
		}

		private void IsolateNonAnswerLetters()
		{
			for (int i = 0; i < allLetters.Count; i++)
			{
				if (!allLetters[i].isPartOfAnswer)
				{
					nonAnswerLetters.Add(allLetters[i].index);
				}
			}
		}

		private void DeselectAllLetters()
		{
			for (int i = 0; i < allLetters.Count; i++)
			{
				unSelectedLetters.Add(allLetters[i].index);
			}
		}

		private void StashData()
		{
			App.GetData().GetComponent<LevelDataHandler>().letters = allLetters;
			App.GetData().GetComponent<LevelDataHandler>().answer = levelAnswer;
			App.GetNotificationCenter().Notify(Notification.AnswerStashedToData);
		}

		private void StartGameplay()
		{
			App.GetNotificationCenter().Notify(Notification.LevelDataReady);
		}

		/// <summary>
		/// Touch notifications carry grid indices in intData[0]. LetterTouchedOnPanel converts that
		/// index to a position in the pick order before removing.
		/// </summary>
		public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
		{
			switch (notification)
			{
				case Notification.StartGameplay:
					Initialize();
					break;
				
				case Notification.LetterTouched:
					CheckAndValidateLetter(param.intData[0]);
					break;
				
				case Notification.ResetAllLetters:
					if (selectedLetters.Count > 0)
					{
						RemoveAllLettersAfterThisLetter(selectedLetters[0]);
					}
					break;
				
				case Notification.LetterTouchedOnPanel:
					int index = GetIndexOfRecallingLetter(param.intData[0]);
					RemoveAllLettersAfterThisLetter(selectedLetters[index]);
					break;
				
				// Maps the tutorial answer position to its grid letter and then to the first
				// unselected letter with the same character. A duplicate letter elsewhere in the
				// grid can therefore become the expected touch.
				case Notification.NextTutorialLetterIndexFetch:
					int answerIndex = GetLetterIndexOnAnswerIndex(param.intData[0]);
					string letter = GetLetterFromLettersGivenIndex(answerIndex);
					int unselectedIndex = GetLetterIndexFromUnselected(letter);
					NotificationParam param1 = new NotificationParam(Mode.intData);
					param1.intData.Add(unselectedIndex);
					nextTutorialIndex = unselectedIndex;
					App.GetNotificationCenter().Notify(Notification.NextTutorialLetterIndexReturn, param1);
					break;
				
				// Hints work only after the tutorial. Free hints are spent first, then coins, but
				// only when the balance is strictly above the cost. Non-hint selections are
				// cleared first without a LetterRecalled notification, so the selection is exactly
				// the hinted prefix when the next hint is added.
				case Notification.HintPressed:
					if (App.GetLevelData().isTutorialOver)
					{
						if (App.GetLevelData().hints > 0)
						{
							App.GetLevelData().hints--;
							
							if (selectedLetters.Count > 0)
							{
								RemoveAllLettersAfterThisLetter(selectedLetters[0], true);
							}
                            DiscloseNextHint();
						}
						else if(App.GetLevelData().coins>App.GetLevelData().hintCost)
						{
							App.GetLevelData().coins -= App.GetLevelData().hintCost;
							App.GetNotificationCenter().Notify(Notification.UpdateCoins);
							
							if (selectedLetters.Count > 0)
							{
								RemoveAllLettersAfterThisLetter(selectedLetters[0], true);
							}
                            DiscloseNextHint();
						}
                        else
                        {
	                        App.GetNotificationCenter().Notify(Notification.ShowStore1);
                        }
                    }
					break;
				
				// The bomb can be used only once until a correct answer clears hasBombBeenUsed. It
				// uses a bomb from stock first, then coins strictly above bombCost, and otherwise
				// opens the store.
				case Notification.BombButtonPressed:
					if (App.GetLevelData().isTutorialOver)
					{
						if (!App.GetLevelData().hasBombBeenUsed)
						{
							if (App.GetLevelData().bombs > 0)
							{
								App.GetLevelData().bombs--;
								BurstBomb();
							}
							else if (App.GetLevelData().coins > App.GetLevelData().bombCost)
							{
								App.GetLevelData().coins -= App.GetLevelData().bombCost;
								App.GetNotificationCenter().Notify(Notification.UpdateCoins);
								BurstBomb();
							}
							else
							{
								App.GetNotificationCenter().Notify(Notification.ShowStore1);
							}
						}
						else
						{
							Debug.Log("bombButtonPressed");
						}
					}
					else
					{
						Debug.Log("tutorial not over");
					}
					
					
					break;
				
				// After a wrong full answer, everything from the first selected letter is cleared,
				// apart from hinted letters, and the game resumes.
				case Notification.WrongAnswerAnimationFinished:
					RemoveAllLettersAfterThisLetter(selectedLetters[0]);
					App.GetNotificationCenter().Notify(Notification.ResumeGame);
					break;
			}
		}

		private void BurstBomb()
		{
			// The number of fillers removed grows with the filler count: up to 3 removes 1, 4
			// removes 2, 5 removes 3, 6 or 7 remove 4, and 8 to 10 remove 5. For example, 7
			// fillers lose the first 4 listed. Counts above 10 match no branch and remove nothing.
			List<int> toBeRemoved = new List<int>();
			
			if (nonAnswerLetters.Count <= 3)
			{
				toBeRemoved.Add(nonAnswerLetters[0]);
			}
			else if(nonAnswerLetters.Count == 4)
			{
				toBeRemoved.Add(nonAnswerLetters[0]);
				toBeRemoved.Add(nonAnswerLetters[1]);
			}
			else if(nonAnswerLetters.Count == 5)
			{
				toBeRemoved.Add(nonAnswerLetters[0]);
				toBeRemoved.Add(nonAnswerLetters[1]);
				toBeRemoved.Add(nonAnswerLetters[2]);
			}
			else if(nonAnswerLetters.Count == 6)
			{
				toBeRemoved.Add(nonAnswerLetters[0]);
				toBeRemoved.Add(nonAnswerLetters[1]);
				toBeRemoved.Add(nonAnswerLetters[2]);
				toBeRemoved.Add(nonAnswerLetters[3]);
			}
			else if(nonAnswerLetters.Count == 7)
			{
				toBeRemoved.Add(nonAnswerLetters[0]);
				toBeRemoved.Add(nonAnswerLetters[1]);
				toBeRemoved.Add(nonAnswerLetters[2]);
				toBeRemoved.Add(nonAnswerLetters[3]);
			}
			else if(nonAnswerLetters.Count == 8)
			{
				toBeRemoved.Add(nonAnswerLetters[0]);
				toBeRemoved.Add(nonAnswerLetters[1]);
				toBeRemoved.Add(nonAnswerLetters[2]);
				toBeRemoved.Add(nonAnswerLetters[3]);
				toBeRemoved.Add(nonAnswerLetters[4]);
			}
			else if(nonAnswerLetters.Count == 9)
			{
				toBeRemoved.Add(nonAnswerLetters[0]);
				toBeRemoved.Add(nonAnswerLetters[1]);
				toBeRemoved.Add(nonAnswerLetters[2]);
				toBeRemoved.Add(nonAnswerLetters[3]);
				toBeRemoved.Add(nonAnswerLetters[4]);
			}
			else if(nonAnswerLetters.Count == 10)
			{
				toBeRemoved.Add(nonAnswerLetters[0]);
				toBeRemoved.Add(nonAnswerLetters[1]);
				toBeRemoved.Add(nonAnswerLetters[2]);
				toBeRemoved.Add(nonAnswerLetters[3]);
				toBeRemoved.Add(nonAnswerLetters[4]);
			}

			// The removed count is recorded in level data; a correct answer later sets it to -1.
			App.GetLevelData().blastedLetters = toBeRemoved.Count;
			
			NotificationParam param = new NotificationParam(Mode.intData);
			param.intData = toBeRemoved;
			App.GetNotificationCenter().Notify(Notification.DestroyLettersByBomb, param);
			App.GetLevelData().hasBombBeenUsed = true;
			App.GetNotificationCenter().Notify(Notification.BombSuccessfullyUsed);
		}

		private void DiscloseNextHint()
		{
			if (!App.GetLevelData().hasHintBeenUsed)
			{
				App.GetLevelData().hasHintBeenUsed = true;
			}

			// Hints reveal answer positions in order 0, 1, 2. The grid index found is recorded as
			// a hint and then sent as a LetterTouched notification, the same message that drives
			// CheckAndValidateLetter.
			int letterIndex = GetLetterIndexAsPerGivenAnswerIndex(currentHintIndex);
			hintLetters.Add(letterIndex);
			NotificationParam param = new NotificationParam(Mode.intData);
			param.intData.Add(letterIndex);
			App.GetNotificationCenter().Notify(Notification.LetterTouched, param);
			
			// After the last position, further hints reuse lastAnswerIndex.
			if (currentHintIndex < lastAnswerIndex)
			{
				currentHintIndex++;
			}
		}
		

		private void CheckAndValidateLetter(int letterIndex)
		{
			//still not over
			if (!App.GetLevelData().isTutorialOver)
			{
				// During the tutorial, only the index chosen by NextTutorialLetterIndexFetch is
				// accepted; any other touch is rejected before it changes any state.
				if (letterIndex != nextTutorialIndex)
				{
					App.GetNotificationCenter().Notify(Notification.WrongLetterPressed);
					return;
				}
			}

			// Touching a letter that is already selected removes it and every letter picked after
			// it.
			if (selectedLetters.Contains(letterIndex))
			{
				RemoveAllLettersAfterThisLetter(letterIndex);
			}
			else
			{
				App.GetNotificationCenter().Notify(Notification.ButtonPressed);
				selectedLetters.Add(letterIndex);
				unSelectedLetters.Remove(letterIndex);
				
				if (!App.GetLevelData().isTutorialOver)
				{
					CheckForCorrectLetterOrNot(letterIndex);
				}
				
				NotificationParam param = new NotificationParam(Mode.intData);
				param.intData.Add(letterIndex);
				App.GetNotificationCenter().Notify(Notification.LetterTouchValidSelected, param);
				RefreshAnswer();
			}
		}

		/// <summary>
		/// A letter advances the tutorial if it sits at the current answer position or has the same
		/// character as that position, so duplicate letters count. The position stops at
		/// lastAnswerIndex. The letter records the position it filled so a later removal can rewind
		/// to it.
		/// </summary>
		private void CheckForCorrectLetterOrNot(int letterIndex)
		{
			int currentTutorialPos = App.GetLevelData().currentTutorialPos;
			
			if (currentTutorialPos == GetAnswerIndexGivenLetterIndex(letterIndex) || 
			    (GetLetterFromLettersGivenIndex(letterIndex) == GetLetterGivenTutorialPosIndex(currentTutorialPos)))
			{
				if (App.GetLevelData().currentTutorialPos < lastAnswerIndex)
				{
					GetLetterAsPerIndex(letterIndex).indexAsPerTutorial = currentTutorialPos;
					currentTutorialPos++;
					App.GetLevelData().currentTutorialPos = currentTutorialPos;

					App.GetNotificationCenter().Notify(Notification.TutorialLetterChanged);
				}
			}
		}

		/// <summary>
		/// Rebuilds the display from the selection. Each letter adds 1 to answerLength, and a space
		/// is added right after when the new length is a space position. For example, with "CAT
		/// DOG" and C, A, T, D picked, the length is 3 after T, the space brings it to 4, D brings
		/// it to 5, and positions 5 and 6 are padded, giving "CAT D__". Removals pass false, so a
		/// shortened answer is never checked.
		/// </summary>
		private void RefreshAnswer(bool checkForCorrectAnswer=true)
		{
			Debug.Log("RefreshAnswer "+checkForCorrectAnswer);
			
			int answerLength = 0;

			answerSoFar = string.Empty;

			for (int i = 0; i < selectedLetters.Count; i++)
			{
				Letter letter = GetLetterAsPerIndex(selectedLetters[i]);
				answerSoFar += letter.letter;
				answerLength++;
				
				if (spaceIndices.Contains(answerLength))
				{
					answerSoFar += " ";
					answerLength++;
				}
			}

			for (int i = answerLength; i < levelAnswer.Length; i++)
			{
				if (spaceIndices.Contains(i))
				{
					answerSoFar += " ";
				}
				else
				{
					answerSoFar += "_";
				}
			}
			
			LevelAnswerChanged();

			if (checkForCorrectAnswer)
			{
				if (answerLength == levelAnswer.Length)
				{
					CheckIfAnswerValidOrCorrect();
				}
			}
		}

		private void CheckIfAnswerValidOrCorrect()
		{
			// The comparison is exact and case-sensitive, with spaces included.
			currentAnswerLength = answerSoFar.Length;

			if (currentAnswerLength == levelAnswer.Length)
			{
				Debug.Log("currentAnswerLength == levelAnswer.Length");
				
				if (answerSoFar != levelAnswer)
				{
					App.GetNotificationCenter().Notify(Notification.PauseGame);
					App.GetNotificationCenter().Notify(Notification.WrongAnswer);
				}
				else
				{
					App.GetNotificationCenter().Notify(Notification.PauseGame);
					App.GetNotificationCenter().Notify(Notification.LevelPlayed);
					App.GetLevelData().isLastLevelComplete = true;
					App.GetLevelData().blastedLetters = -1;
                    App.GetLevelData().hasBombBeenUsed = false;
                    App.GetLevelData().hasHintBeenUsed = false;
                    App.GetLevelData().isGameOngoing = false;
                    App.GetNotificationCenter().Notify(Notification.ResetTimerForHBTutorial);
					// Level flags are cleared right away. The coroutine waits before announcing
					// that the level is complete.
					Timing.RunCoroutine(WaitAfterLevelOver());
				}
			}
		}

		/// <summary>
		/// An MEC coroutine: it waits waitAfterLevelComplete seconds, then empties the letter list
		/// stashed in LevelDataHandler before resuming and announcing completion.
		/// </summary>
		private IEnumerator<float> WaitAfterLevelOver()
		{
			yield return Timing.WaitForSeconds(App.GetLevelData().waitAfterLevelComplete);
			App.GetData().GetComponent<LevelDataHandler>().letters.Clear();
			App.GetNotificationCenter().Notify(Notification.ResumeGame);
			App.GetNotificationCenter().Notify(Notification.LevelComplete);
			CheckAndRunInterstitial();
		}

		private void CheckAndRunInterstitial()
		{
			// currentLevel is the zero-based index into levels, so +1 is the level number. For
			// example, with currentLevel 4, nextInterstitialLevel 5 and an interval of 3, an
			// interstitial is shown and the next one is set to 8.
			if (App.GetLevelData().currentLevel + 1 == App.GetLevelData().nextInterstitialLevel)
			{
				App.GetLevelData().nextInterstitialLevel += App.GetLevelData().interstitialLevelInterval;
				App.GetNotificationCenter().Notify(Notification.ShowInterstitial);
			}
		}

		/// <summary>
		/// Cuts the selection at letterIndex, keeping everything before it and returning it and
		/// everything after it to the unselected list. For example, selected [4, 9, 2, 7] cut at 2
		/// leaves [4, 9] and removes [2, 7]. An empty selection only logs and returns.
		/// </summary>
		private void RemoveAllLettersAfterThisLetter(int letterIndex, bool isFromHint = false)
		{
			if (selectedLetters.Count <= 0)
			{
				Debug.Log("SelectedLetters count is "+selectedLetters.Count);
				return;
			}
			
			// Once a hint has been used and there are non-hint selections, the cut point is forced
			// to the first non-hint letter, whatever was touched. This relies on hinted letters
			// being the front of the selection.
			if (App.GetLevelData().hasHintBeenUsed)
			{
				if (selectedLetters.Count > hintLetters.Count)
				{
					letterIndex = selectedLetters[hintLetters.Count];
				}
			}
			
			Debug.Log("LetterIndex = " + letterIndex);
			bool found = false;
			List<int> notRemoved = new List<int>();
			List<int> removed = new List<int>();
			
			for (int i = 0; i < selectedLetters.Count; i++)
			{
				if (selectedLetters[i] == letterIndex)
				{
					Debug.Log("Letter index has been found at "+selectedLetters[i]);
					found = true;
				}

				// If the cut point is itself a hinted letter, nothing is removed.
				if (hintLetters.Contains(letterIndex))
				{
					notRemoved.Add(selectedLetters[i]);
				}
				else
				{
					if (!found)
					{
						notRemoved.Add(selectedLetters[i]);
					}
					else
					{
						removed.Add(selectedLetters[i]);
						unSelectedLetters.Add(selectedLetters[i]);
					}
				}
			}

			

			selectedLetters.Clear();

			// The list is replaced by a new one, so any list object passed out earlier no longer
			// changes with the selection.
			selectedLetters = notRemoved;

			NotificationParam param = new NotificationParam(Mode.intData);
			for (int i = 0; i < removed.Count; i++)
			{
				param.intData.Add(removed[i]);
			}
			App.GetNotificationCenter().Notify(Notification.LetterTouchValidUnselected, param);
			RefreshAnswer(false);
			
			if (!App.GetLevelData().isTutorialOver)
			{
				// Rewinds the tutorial to the position this letter filled. Letters that never
				// advanced it hold -1 and leave the position unchanged.
				int index = GetTutorialIndexAsPerGivenIndex(letterIndex);
				
				if (index >= 0)
				{
					App.GetLevelData().currentTutorialPos = index;
					App.GetNotificationCenter().Notify(Notification.TutorialLetterChanged);
				}
			}

			if (!isFromHint)
			{
				App.GetNotificationCenter().Notify(Notification.LetterRecalled);
			}
		}
		
		/// <summary>
		/// Returns the first letter with this grid index, or null when none matches.
		/// </summary>
		Letter GetLetterAsPerIndex(int index)
		{
			Letter letter = null;
			
			for (int i = 0; i < allLetters.Count; i++)
			{
				if (allLetters[i].index == index)
				{
					letter = allLetters[i];
					break;
				}
			}

			return letter;
		}

		/// <summary>
		/// Grid index of the letter at an answer position, or -1.
		/// </summary>
		private int GetLetterIndexOnAnswerIndex(int i)
		{
			int index = -1;
			
			for (int j = 0; j < allLetters.Count; j++)
			{
				if (allLetters[j].indexAsPerAnswer == i)
				{
					index = allLetters[j].index;
					break;
				}
			}

			return index;
		}

		/// <summary>
		/// Character at a grid index, or an empty string when nothing matches.
		/// </summary>
		private string GetLetterFromLettersGivenIndex(int index)
		{
			string letter = string.Empty;
			
			for (int i = 0; i < allLetters.Count; i++)
			{
				if (allLetters[i].index == index)
				{
					letter = allLetters[i].letter;
				}
			}

			return letter;
		}

		/// <summary>
		/// Position of a grid index within the pick order, or -1.
		/// </summary>
		private int GetIndexOfRecallingLetter(int i)
		{
			int index = -1;
			
			for (int j = 0; j < selectedLetters.Count; j++)
			{
				if (i == selectedLetters[j])
				{
					index = j;
				}
			}

			return index;
		}

		/// <summary>
		/// Answer position of a grid letter; fillers give -1.
		/// </summary>
		private int GetAnswerIndexGivenLetterIndex(int index)
		{
			int answerIndex = -1;
			
			for (int i = 0; i < allLetters.Count; i++)
			{
				if (allLetters[i].index == index)
				{
					answerIndex = allLetters[i].indexAsPerAnswer;
				}
			}

			return answerIndex;
		}

		/// <summary>
		/// Answer positions are unique among answer letters, so scanning without a break gives the
		/// same result as GetLetterIndexOnAnswerIndex for any position 0 or above.
		/// </summary>
		private int GetLetterIndexAsPerGivenAnswerIndex(int answerIndex)
		{
			int index = -1;
			for (int i = 0; i < allLetters.Count; i++)
			{
				if (allLetters[i].indexAsPerAnswer == answerIndex)
				{
					index = allLetters[i].index;
				}
			}

			return index;
		}

		private int GetTutorialIndexAsPerGivenIndex(int index)
		{
			int tutorialIndex = -1;
			
			for (int i = 0; i < allLetters.Count; i++)
			{
				if (allLetters[i].index == index)
				{
					tutorialIndex = allLetters[i].indexAsPerTutorial;
				}
			}

			return tutorialIndex;
		}

		/// <summary>
		/// Looks up by answer position, not by recorded tutorial index.
		/// </summary>
		private string GetLetterGivenTutorialPosIndex(int index)
		{
			string letter = string.Empty;
			
			for (int i = 0; i < allLetters.Count; i++)
			{
				if (allLetters[i].indexAsPerAnswer == index)
				{
					letter = allLetters[i].letter;
				}
			}

			return letter;
		}

		/// <summary>
		/// Searches in unSelectedLetters order, where returned letters sit at the end, and returns
		/// the first one with a matching character, or -1.
		/// </summary>
		private int GetLetterIndexFromUnselected(string letter)
		{
			int index = -1;
			
			for (int i = 0; i < unSelectedLetters.Count; i++)
			{
				Letter letter1 = GetLetterAsPerIndex(unSelectedLetters[i]);

				if (letter1.letter == letter)
				{
					index = letter1.index;
					break;
				}
			}

			return index;
		}
	}
}
