/*
 * Asset that only stores an editable array of salute strings.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace DraroVik._Scripts.ModelRelated
{
    [CreateAssetMenu(fileName = "SaluteData.asset", menuName = "SaluteData", order = 1)]
    public class SaluteData : SerializedScriptableObject
    {
        public string[] salutes;
    }
}
