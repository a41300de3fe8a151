/*
 * Asset holding the ordered level list; GameplayController indexes it directly with the zero-based
 * currentLevel.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace DraroVik._Scripts.ModelRelated
{
    [CreateAssetMenu(fileName = "DraroVikData.asset", menuName = "DraroVikData", order = 1)]
    public class Levels : SerializedScriptableObject
    {
        [BoxGroup("Settings")]
        [HorizontalGroup("Settings/H2")]
        [VerticalGroup("Settings/H2/V1")]
        public LevelData[] levels;

    }
}
