/*
 * Asset for one level: the word to spell, which may contain spaces, and a video clip.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Video;

namespace DraroVik._Scripts.ModelRelated
{
    [CreateAssetMenu(fileName = "DraroVikLevel.asset", menuName = "DraroVikLevel", order = 1)]
    public class LevelData : SerializedScriptableObject
    {
        [Title("Data")] 
        public string word;
        public VideoClip clip;
    }
}
