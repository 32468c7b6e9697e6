using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Testing
{
/// <summary>
/// An attribute that describes a property's behavior, in the context of a test program.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
[ComVisible(false)]
public sealed class
    PropertyBehaviorAttribute : Attribute
{
    /// <summary>
    /// The meaning of true and false is left to the test program that reads it.
    /// </summary>
    public PropertyBehaviorAttribute(bool value)
    {
        Value = value;
    }

    /// <summary>
    /// Boolean value.
    /// </summary>
    public bool Value { get; }
}
}
