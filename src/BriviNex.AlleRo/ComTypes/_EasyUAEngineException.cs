using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Annotations;


namespace BriviNex.EasyOpc.UA.ComTypes
{
/// <summary>
/// An exception specific to the EasyUAClient component.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("An exception specific to the EasyUAClient component.")]
[Guid("23309CA8-0649-414E-B116-C57CD515584D")]
[InterfaceKind(ComInterfaceKind.DualInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(BaseLib.ComTypes._Exception2))]
public interface _EasyUAEngineException // interface is generated for COM exposure
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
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
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        // DispId 0 makes this the default member for COM callers. It returns the same text as
        // ToString.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Gets a message that describes the current exception.
    /// </summary>
    [CanBeNull]
    string Message
    {
        // Annotated as possibly null, so callers should check before displaying it.
        [Description("Gets a message that describes the current exception.")]
        get;
    }

    /// <summary>
    /// Gets a string representation of the immediate frames on the call stack.
    /// </summary>
    [CanBeNull]
    string StackTrace
    {
        // May be null, for example when the exception was never thrown.
        [Description("Gets a string representation of the immediate frames on the call stack.")]
        get;
    }

    /// <summary>
    /// Gets or sets a link to the help file associated with this exception.
    /// </summary>
    [CanBeNull]
    string HelpLink
    {
        [Description("Gets or sets a link to the help file associated with this exception.")]
        get;
        // Unlike most members of this interface, this can be written by COM clients.
        set;
    }

    /// <summary>
    /// Gets or sets the name of the application or the object that causes the error.
    /// </summary>
    [CanBeNull]
    string Source
    {
        [Description("Gets or sets the name of the application or the object that causes the error.")]
        get;
        set;
    }

    /// <summary>
    /// Gets the Exception instance that caused the current exception.
    /// </summary>
    [CanBeNull]
    Exception InnerException
    {
        // Null when this exception is not wrapping another one.
        [Description("Gets the Exception instance that caused the current exception.")]
        get;
    }

    /// <summary>
    /// Gets the method that throws the current exception.
    /// </summary>
    [CanBeNull]
    MethodBase TargetSite
    {
        // May be null, for example when no method information is available.
        [Description("Gets the method that throws the current exception.")]
        get;
    }

    /// <summary>
    /// Returns the Exception that is the root cause of one or more subsequent exceptions.
    /// </summary>
    /// <returns>The first exception thrown in a chain of exceptions.</returns>
    /// <seealso cref="Exception.GetBaseException">Exception.GetBaseException Method</seealso>
    [CanBeNull]
    [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
    Exception GetBaseException();

    /// <summary>
    /// Sets the SerializationInfo with information about the exception.
    /// </summary>
    /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
    /// <remarks>
    /// <para> Implements the ISerializable interface and returns the data needed to serialize the exception. </para>
    /// </remarks>
    /// <seealso cref="Exception.GetObjectData">Exception.GetObjectData Method</seealso>
    [Description("Sets the SerializationInfo with information about the exception.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    [VBScriptCompatible(false)]
    void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

    /// <summary>
    /// Gets a collection of key/value pairs that provide additional user-defined information about the exception.
    /// </summary>
    [NotNull]
    [ElementsCanBeNull]
    _Dictionary Data
    {
        // Never null, but the values it holds may be null.
        [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
        get;
    }

    /// <summary>
    /// Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.
    /// </summary>
    int HResult
    {
        // The description says "gets or sets", but only a getter is exposed, so COM clients cannot
        // change it.
        [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
        get;
    }

}


} // namespace BriviNex.EasyOpc.UA.ComTypes
