// Stand-in for Sirenix.OdinInspector: the serialized asset base and the inspector attributes,
// which only mark the scripts.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// Adds nothing here; Odin's own also serializes fields Unity cannot, such as dictionaries.
    /// </summary>
    public class SerializedScriptableObject : ScriptableObject
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ButtonAttribute : Attribute
    {
    }

    public sealed class TitleAttribute : Attribute
    {
        public TitleAttribute(string title)
        {
        }
    }

    public sealed class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute(string group)
        {
        }
    }

    public sealed class HorizontalGroupAttribute : Attribute
    {
        public HorizontalGroupAttribute(string group)
        {
        }
    }

    public sealed class VerticalGroupAttribute : Attribute
    {
        public VerticalGroupAttribute(string group)
        {
        }
    }
}
