using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Console.Interaction.ComTypes
{

/// <summary>
/// Contains parameters for console interaction.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains parameters for console interaction.")]
[Guid("017F7C43-FE54-45E5-AAFF-FA92BA5BABEC")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(BaseLib.ComTypes._Parameters))]
public interface _ConsoleInteractionParameters
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull, Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    /// <language cref="Visual Basic 6.0">
    /// Visual Basic terminology:  The DISPID_VALUE property of the object.
    /// </language>
    [CanBeNull, DispId(0)]
    [ImplementedThrough(typeof(object), nameof(object.ToString))]
    string DisplayString
    {
        // Dispatch id 0 makes this the default property for COM late-bound clients, so reading the
        // object without a member name yields this string; it is implemented through ToString.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    [NotNull, Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
    /// </summary>
    /// <value>
    /// The symbolic name.
    /// </value>
    [NotNull]
    string StandardName
    {
        // Never null; empty means the current combination has no standard name.
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [ThrowsNothing]
        get;
        // Setting an unknown name throws ArgumentException; a null value is accepted.
        [Throws(typeof(ArgumentException))]
        [CanBeNull]
        set;
    }

    /// <summary>
    /// Determines whether the console output will be colorized.
    /// </summary>
    bool ColorizeOutput
    {
        // Reset returns this flag and StandardName to their defaults.
        [Description("Determines whether the console output will be colorized.")]
        get;
        set;
    }

    /// <summary>
    /// Sets the object properties back to their defaults.
    /// </summary>
    [Description("Sets the object properties back to their defaults.")]
    void Reset();
}

}
