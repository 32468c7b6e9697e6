namespace BriviNex.EasyOpc.UA.Parsing.ComTypes
{
#region Using directives

using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

#endregion

/// <summary>
/// The exception that is thrown when the string format of the OPC-UA index range list is incorrect.
/// </summary>
[Description("The exception that is thrown when the string format of the OPC-UA index range list is incorrect.")]
[Guid("D801DA24-F1EC-467C-A285-BB550B14595A")]
[ComVisible(true)]
[InterfaceKind(ComInterfaceKind.InterfaceIsIUnknown)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_FormatException2))]
[CLSCompliant(false)]
public interface _UAIndexRangeListFormatException
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object? obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [Description("Gets the Type of the current instance.")]
    [CanBeNull]
    [ThrowsNothing]
    Type? GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string? DisplayString
    {
        // DisplayString has DispId 0, so it is the default member seen by COM clients.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Gets a message that describes the current exception.
    /// </summary>
    [CanBeNull]
    string? Message
    {
        // Message can be null, so COM callers must check it before showing it.
        [Description("Gets a message that describes the current exception.")]
        get;
    }

    /// <summary>
    /// Gets a string representation of the immediate frames on the call stack.
    /// </summary>
    [CanBeNull]
    string? StackTrace
    {
        // StackTrace is null until the exception has been thrown.
        [Description("Gets a string representation of the immediate frames on the call stack.")]
        get;
    }

    /// <summary>
    /// Gets or sets a link to the help file associated with this exception.
    /// </summary>
    [CanBeNull]
    string? HelpLink
    {
        [Description("Gets or sets a link to the help file associated with this exception.")]
        get;
        // HelpLink has a setter even though most of this interface is read-only.
        set;
    }

    /// <summary>
    /// Gets or sets the name of the application or the object that causes the error.
    /// </summary>
    [CanBeNull]
    string? Source
    {
        [Description("Gets or sets the name of the application or the object that causes the error.")]
        get;
        // Source can also be written, so a caller may name the component that failed.
        set;
    }

    /// <summary>
    /// Gets the Exception instance that caused the current exception.
    /// </summary>
    [CanBeNull]
    Exception? InnerException
    {
        // InnerException is null when this exception has no underlying cause.
        [Description("Gets the Exception instance that caused the current exception.")]
        get;
    }

    /// <summary>
    /// Gets the method that throws the current exception.
    /// </summary>
    [CanBeNull]
    MethodBase? TargetSite
    {
        // TargetSite can be null, for example when the throwing method is not known.
        [Description("Gets the method that throws the current exception.")]
        get;
    }

    /// <summary>
    /// Returns the Exception that is the root cause of one or more subsequent exceptions.
    /// </summary>
    [CanBeNull]
    [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
    Exception? GetBaseException();

    /// <summary>
    /// Sets the SerializationInfo with information about the exception.
    /// </summary>
    /// <param name="info">The object that holds the serialized object data.</param>
    /// <param name="context">The contextual information about the source or destination.</param>
    [Description("Sets the SerializationInfo with information about the exception.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    [VBScriptCompatible(false)]
    void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

    /// <summary>
    /// Gets a collection of key/value pairs that provide additional user-defined information about the exception.
    /// </summary>
    [ElementsCanBeNull]
    [NotNull]
    _Dictionary Data
    {
        // Data is never null, but the values stored in it can be null.
        [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
        get;
    }

    /// <summary>
    /// Gets HRESULT, a coded numerical value that is assigned to a specific exception.
    /// </summary>
    int HResult
    {
        // HResult is read-only here, although its description mentions a setter.
        [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
        get;
    }
}
}
