/*
 * Holds the player's persistent progress and settings in a SaveData object, along with
 * Inspector-tuned defaults, level parameters and costs. Callers read and write progress only
 * through the wrapper properties. Each setter stores the value and then calls OnDataChanged, which
 * raises the isDataChanged flag and broadcasts DataChanged. GetDataInString and SetData convert
 * only the SaveData part to and from JSON, so the Inspector fields are never saved. ResetData
 * rebuilds SaveData from the default fields, and neither it nor SetData sends a change
 * notification.
 */
using DraroVik._Scripts.ModelRelated;
using Telvatra.Engine.Core.GameElementRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using UnityEngine;

namespace Telvatra.Engine.Editable.DataRelated
{
    public class LevelData : Data
    {
        #region Save Data
        [Space(20), Header("Save Data")]
        [SerializeField] private SaveData data;

        /// <summary>
        /// Set to true on every property write. Nothing in this class clears it again, so whoever
        /// consumes it must reset it.
        /// </summary>
        public bool isDataChanged = false;

        /// <summary>
        /// Every wrapper below notifies even when the new value equals the old one, and a compound
        /// assignment such as coins += 5 counts as a single write and sends one notification.
        /// </summary>
        public int currentLevelShow
        {
            get => data.currentLevelShow; 
            set
            {
                data.currentLevelShow = value;
                OnDataChanged();
            }
        }
        public int currentLevel
        {
            get => data.currentLevel; 
            set
            {
                data.currentLevel = value;
                OnDataChanged();
            }
        }
        public int coins
        {
            get => data.coins;
            set
            {
                data.coins = value;
                OnDataChanged();
            }
        }
        public int hints
        {
            get => data.hints;
            set
            {
                data.hints = value;
                OnDataChanged();
            }
        }
        public int bombs
        {
            get => data.bombs;
            set
            {
                data.bombs = value;
                OnDataChanged();
            }
        }
        public bool isTutorialTextOver
        {
            get => data.isTutorialTextOver; 
            set
            {
                data.isTutorialTextOver = value;
                OnDataChanged();
            }
        }
        public bool isTutorialOver
        {
            get => data.isTutorialOver;
            set
            {
                data.isTutorialOver = value;
                OnDataChanged();
            }
        }
        public bool isLastLevelComplete
        {
            get => data.isLastLevelComplete; 
            set
            {
                data.isLastLevelComplete = value;
                OnDataChanged();
            }
        }
        public bool AdsInactive
        {
            get => data.adsInactive;
            set
            {
                data.adsInactive = value;
                OnDataChanged();
            }
        }
        public bool IsMusicOn
        {
            get => data.isMusicOn; 
            set
            {
                data.isMusicOn = value;
                OnDataChanged();
            }
        }
        public bool IsSFXOn
        {
            get => data.isSFXOn;
            set
            {
                data.isSFXOn = value;
                OnDataChanged();
            }
        }
        public int nextInterstitialLevel
        {
            get => data.nextInterstitialLevel;
            set
            {
                data.nextInterstitialLevel = value;
                OnDataChanged();
            }
        }
        public int blastedLetters
        {
            get => data.blastedLetters;
            set
            {
                data.blastedLetters = value;
                OnDataChanged();
            }
        }
        public bool hasBombBeenUsed
        {
            get => data.hasBombBeenUsed;
            set
            {
                data.hasBombBeenUsed = value;
                OnDataChanged();
            }
        }
        public bool hasHintBeenUsed
        {
            get => data.hasHintBeenUsed;
            set
            {
                data.hasHintBeenUsed = value;
                OnDataChanged();
            }
        }
        public int currentHintIndex
        {
            get => data.currentHintIndex;
            set
            {
                data.currentHintIndex = value;
                OnDataChanged();
            }
        }
        #endregion Save Data

        #region Default Data
        /// <summary>
        /// Read only by ResetData as starting values. Changing them has no effect on existing save
        /// data until a reset.
        /// </summary>
        [Space(20)]
        [Header("Default Data")]
        [Space(20)]

        public int defaultCurrentLevelShow;
        public int defaultCurrentLevel;
        public int defaultCoins;
        public int defaultHints;
        public int defaultBombs;

        public bool defaultIsTutorialTextOver = false;
        public bool defaultIsTutorialOver = false;
        #endregion Default Data

        #region Game Data
        [Space(20)]
        [Header("Game data")]
        [Space(20)]
        public int addCoinsPerLevel;

        public int currentTutorialPos = 0;
        public int totalLettersInLetterGrid1;
        public int totalLettersInLetterGrid2;
        public int totalLettersInLetterGrid3;
        public int totalLettersInLetterGrid4;
        public int totalLettersInLetterGrid5;
        public int totalLettersInLetterGrid6;
        public int answerLength1;
        public int answerLength2;
        public int answerLength3;
        public int answerLength4;
        public int answerLength5;
        public int answerLength6;
        public int numberOfLettersForLevel;
        public float waitAfterVideoToLoop;
        public string levelEndMessage;
        public float waitAfterLevelComplete;
        public bool turnOnMusic;
        public bool turnOnSFX;
        public Color gridLetterSelectColor;
        public Color gridLetterDeselectColor;
        public AlphabetData alphabets;

        public int firstInterstitialLevel;

        public int interstitialLevelInterval;

        public bool isRewarded;
        #endregion Game Data

        #region Costs
        [Space(20)]
        [Header("Costs")]
        [Space(20)]

        public int hintCost;
        public int bombCost;
        public int adReward;

        public bool isFromRestore = false;

        public int coinAdd;

        /// <summary>
        /// Runtime-only state hidden from the Inspector and kept out of SaveData, so it is lost
        /// when the data is saved and reloaded.
        /// </summary>
        [HideInInspector]
        public bool isGameOngoing = false;

        public int timerForHBTutorial;

        [HideInInspector]
        public int currentTimer = 0;

        [HideInInspector]
        public bool isNonGameplayScreenShown = false;
        #endregion Costs

        #region Public Methods

        /// <summary>
        /// Shared by all property setters: it marks the data as changed and broadcasts DataChanged
        /// through the app's notification center.
        /// </summary>
        private void OnDataChanged()
        {
            isDataChanged = true;
            App.GetNotificationCenter().Notify(Notification.DataChanged);
        }

        /// <summary>
        /// JsonUtility writes the public fields of SaveData, so this string holds exactly the
        /// SaveData fields and nothing else from this component.
        /// </summary>
        public string GetDataInString()
        {
            return JsonUtility.ToJson(data);
        }

        /// <summary>
        /// Replaces the whole SaveData object with the parsed one, and any field missing from the
        /// JSON keeps its SaveData default. No DataChanged is sent and isDataChanged is left as it
        /// is.
        /// </summary>
        public void SetData(string data)
        {
            this.data = JsonUtility.FromJson<SaveData>(data);
        }
        
        /// <summary>
        /// Replaces the save data with a new object filled from the Inspector defaults, so earlier
        /// progress is discarded, not merged.
        /// </summary>
        public void ResetData()
        {
            data = new SaveData();

            data.coins = defaultCoins;
            data.hints = defaultHints;
            data.bombs = defaultBombs;
            data.currentLevel = defaultCurrentLevel;
            data.currentLevelShow = defaultCurrentLevelShow;
            data.isTutorialOver = defaultIsTutorialOver;
            data.isTutorialTextOver = defaultIsTutorialTextOver;
            data.isLastLevelComplete = false;
            data.adsInactive = false;
            // Music and sound effects always start on after a reset, whatever turnOnMusic and
            // turnOnSFX say.
            data.isMusicOn = true;
            data.isSFXOn = true;
            // The interstitial schedule restarts from firstInterstitialLevel.
            data.nextInterstitialLevel = firstInterstitialLevel;
            // Reset to -1 rather than 0.
            data.blastedLetters = -1;
            data.hasBombBeenUsed = false;
            data.hasHintBeenUsed = false;
            data.currentHintIndex = 0;
        }
        #endregion
    }

    /// <summary>
    /// Plain serializable container. JsonUtility uses its field names as JSON keys, so renaming a
    /// field stops that value from loading out of strings saved before the rename.
    /// </summary>
    [System.Serializable]
    public class SaveData
    {
        public int currentLevelShow;
        public int currentLevel;
        public int coins;
        public int hints;
        public int bombs;
        public bool isTutorialTextOver;
        public bool isTutorialOver;
        public bool isLastLevelComplete;
        public bool adsInactive;
        public bool isMusicOn;
        public bool isSFXOn;
        public int nextInterstitialLevel;
        public int blastedLetters;
        public bool hasBombBeenUsed;
        public bool hasHintBeenUsed;
        public int currentHintIndex;
    }
}
