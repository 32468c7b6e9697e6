/*
 * Declares the COM-visible, IUnknown-based counterpart of the System.Exception surface: message,
 * stack trace, help link, source, inner exception, target site, root-cause lookup, serialization
 * data and HResult, all following the redeclared Object members. _FormatException2,
 * _MemberNotFoundException and _NormalizedException repeat these members in the same order before
 * their own, so the slot layout here is shared by them.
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
/// COM clients bind by slot, so the order of the Object members first and the exception members
/// after them must stay as it is.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A portable replacement for System.Exception.")]
[Guid("45305271-B85F-42B7-8F35-F22EC9FEF8F2")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _Exception2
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
    /// GetObjectData takes .NET serialization types and is marked VBScriptCompatible(false). The
    /// exceptions it declares cover a null info argument and a failure during serialization.
    /// </summary>
    [Description("Sets the SerializationInfo with information about the exception.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    [VBScriptCompatible(false)]
    void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

    /// <summary>
    /// Data is exposed as the library's _Dictionary COM interface rather than IDictionary, and its
    /// elements may be null.
    /// </summary>
    [ElementsCanBeNull]
    [NotNull]
    Collections.ComTypes._Dictionary Data { [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")] get; }

    /// <summary>
    /// Only a getter is declared, so COM clients can read HResult but cannot set it through this
    /// interface.
    /// </summary>
    int HResult { [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")] get; }
}
