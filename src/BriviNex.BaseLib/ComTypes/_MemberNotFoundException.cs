/*
 * Declares the COM-visible, IUnknown-based contract for an exception raised when a named member is
 * not found. It repeats every _Exception2 member in the same order, so its leading slots match
 * that interface, and it adds MemberName as the final slot. New members must come after MemberName
 * to keep that shared prefix intact.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComTypes;

/// <summary>
/// CLSCompliant(false) is set here as it is on _Exception2, whose members this interface copies.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("An exception thrown when the member with the specified name has not been found.")]
[Guid("F373D74C-F9BD-4349-AEED-970EBFA23D5F")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Exception2))]
public interface _MemberNotFoundException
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

    [CanBeNull]
    string Message { [Description("Gets a message that describes the current exception.")] get; }

    [CanBeNull]
    string StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }

    [CanBeNull]
    string HelpLink { [Description("Gets or sets a link to the help file associated with this exception.")] get; set; }

    [CanBeNull]
    string Source { [Description("Gets or sets the name of the application or the object that causes the error.")] get; set; }

    [CanBeNull]
    Exception InnerException { [Description("Gets the Exception instance that caused the current exception.")] get; }

    [CanBeNull]
    MethodBase TargetSite { [Description("Gets the method that throws the current exception.")] get; }

    [CanBeNull]
    [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
    Exception GetBaseException();

    /// <summary>
    /// GetObjectData keeps the same parameters, declared exceptions and VBScript restriction as in
    /// _Exception2, so the copied slot has an identical signature.
    /// </summary>
    [Description("Sets the SerializationInfo with information about the exception.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    [VBScriptCompatible(false)]
    void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

    [ElementsCanBeNull]
    [NotNull]
    Collections.ComTypes._Dictionary Data { [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")] get; }

    /// <summary>
    /// Like the other copied members, HResult stays read-only and keeps its _Exception2 position
    /// just before the added MemberName.
    /// </summary>
    int HResult { [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")] get; }

    /// <summary>
    /// MemberName is declared never null, and the InvalidValue attribute records null as an invalid
    /// value paired with ArgumentNullException.
    /// </summary>
    [NotNull]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    string MemberName { [Description("The name of the member that has not been found.")] get; }
}
