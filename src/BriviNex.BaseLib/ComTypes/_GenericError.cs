/*
 * Declares the COM-visible, IUnknown-based contract for a generic error value. It holds an enum
 * error code together with that code's type, a required message and an optional inner exception,
 * after the redeclared Object members.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComTypes;

[ComVisible(true)]
[Description("Represents a generic error.")]
[Guid("20842DED-34A1-47E9-95AC-AF81445FD242")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _GenericError
{
    // _Object
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    new string ToString();
    [Description("Determines whether the specified object is equal to the current object.")]
    new bool Equals([CanBeNull] object obj);
    [Description("Returns a hash code for the current object.")]
    new int GetHashCode();
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new Type GetType();
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Code is typed as System.Enum, so a value of any enum type can serve as the error code.
    /// CodeType reports the type of that code.
    /// </summary>
    [NotNull]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    Enum Code { [Description("The code of the current error.")] get; }

    [NotNull]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    Type CodeType { [Description("The type of the error code.")] get; }

    [CanBeNull]
    Exception? InnerException { [Description("The exception instance that caused the current error.")] get; }

    /// <summary>
    /// Message is declared non-null and carries LocalizationRequired(true), the JetBrains
    /// annotation that marks a string as text to be localized.
    /// </summary>
    [NotNull]
    [LocalizationRequired(true)]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    string Message { [Description("A message that describes the current error.")] get; }
}
