using System;

namespace Telvatra.Utilities.Scripts.Attributes
{
    /// <summary>
    /// Shows a field in the inspector without letting it be edited there.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ReadOnlyAttribute : Attribute
    {
    }

    /// <summary>
    /// Puts a button in the inspector that calls the method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
    }
}
