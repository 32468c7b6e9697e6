/*
 * Declares the COM-visible, IUnknown-based contract for a normalized exception. It holds the full
 * _Exception2 member list in the same order, followed by a normalized view of the exception. That
 * view has the data as a StringStringDictionary, a normalized inner exception, and the exception
 * type before normalization given both as a Type and as a name.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.BaseLib.ComTypes;

[CLSCompliant(false)]
[ComVisible(true)]
[Description("A normalized exception.")]
[Guid("55E17BB5-C01B-4B85-B9F7-EFE5DAF1B7FA")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Exception2))]
public interface _NormalizedException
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

    [Description("Sets the SerializationInfo with information about the exception.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    [VBScriptCompatible(false)]
    void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

    /// <summary>
    /// Data is the dictionary copied from the _Exception2 layout, and NormalizedData below is a
    /// separate collection next to it.
    /// </summary>
    [ElementsCanBeNull]
    [NotNull]
    Collections.ComTypes._Dictionary Data { [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")] get; }

    int HResult { [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")] get; }

    /// <summary>
    /// NormalizedData is declared non-null with possibly null elements, the same as Data, but it
    /// uses the StringStringDictionary class instead of a COM interface type.
    /// </summary>
    [ElementsCanBeNull]
    [NotNull]
    StringStringDictionary NormalizedData { [Description("Normalized data.")] get; }

    /// <summary>
    /// The normalized inner exception is returned as the NormalizedException class rather than
    /// through an interface, and it may be null.
    /// </summary>
    [CanBeNull]
    NormalizedException? NormalizedInnerException { [Description("Normalized inner exception.")] get; }

    /// <summary>
    /// OriginalType may be null, while OriginalTypeName below is declared never null, so the name
    /// is the member to rely on when the Type is unavailable.
    /// </summary>
    [CanBeNull]
    Type? OriginalType { [Description("Type of the exception before normalization.")] get; }

    /// <summary>
    /// OriginalTypeName records null as an invalid value paired with ArgumentNullException, the
    /// same way MemberName does on _MemberNotFoundException.
    /// </summary>
    [NotNull]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    string OriginalTypeName { [Description("Exception type name before normalization.")] get; }
}
