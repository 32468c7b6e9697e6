using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes;

/// <summary>
/// The exception that is thrown when the string format of the OPC-UA node ID is incorrect.
/// </summary>
#pragma warning disable CS3009 // Base type is not CLS-compliant
[MembersFrom(typeof(_FormatException2))]
[CLSCompliant(false)]
[ComVisible(true)]
[Description("The exception that is thrown when the string format of the OPC-UA node ID is incorrect.")]
#pragma warning restore CS3009 // Base type is not CLS-compliant
[Guid("44629368-6947-4DF4-A2AC-B6B4D1D69117")]
[InterfaceKind(ComInterfaceKind.DualInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _UANodeIdFormatException
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();


    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([JetBrains.Annotations.CanBeNull] object obj);


    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();


    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new Type GetType();


    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(object.ToString))]
    string? DisplayString { [Description("The display string for the current object.")] get; }


    /// <summary>
    /// Gets a message that describes the current exception.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    string? Message { [Description("Gets a message that describes the current exception.")] get; }


    /// <summary>
    /// Gets a string representation of the immediate frames on the call stack.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    string? StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }


    /// <summary>
    /// Gets or sets a link to the help file associated with this exception.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    string? HelpLink { [Description("Gets or sets a link to the help file associated with this exception.")] get; set; }


    /// <summary>
    /// Gets or sets the name of the application or the object that causes the error.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    string? Source { [Description("Gets or sets the name of the application or the object that causes the error.")] get; set; }


    /// <summary>
    /// Gets the Exception instance that caused the current exception.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    Exception? InnerException { [Description("Gets the Exception instance that caused the current exception.")] get; }


    /// <summary>
    /// Gets the method that throws the current exception.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    MethodBase? TargetSite { [Description("Gets the method that throws the current exception.")] get; }


    /// <summary>
    /// Returns the Exception that is the root cause of one or more subsequent exceptions.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
    Exception? GetBaseException();


    /// <summary>
    /// Sets the SerializationInfo with information about the exception.
    /// </summary>
    /// <param name="info">The object that holds the serialized object data.</param>
    /// <param name="context">The contextual information about the source or destination of the exception.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(System.Runtime.Serialization.SerializationException))]
    [VBScriptCompatible(false)]
    [Description("Sets the SerializationInfo with information about the exception.")]
    void GetObjectData([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context);


    /// <summary>
    /// Gets a collection of key/value pairs that provide additional user-defined information about the exception.
    /// </summary>
    [ElementsCanBeNull]
    [JetBrains.Annotations.NotNull]
    BriviNex.BaseLib.Collections.ComTypes._Dictionary Data { [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")] get; }


    /// <summary>
    /// Gets HRESULT, a coded numerical value that is assigned to a specific exception.
    /// </summary>
    int HResult { [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")] get; }
}
