/*
 * Declares the COM-visible, IUnknown-based interface that exposes a status-code exception to COM,
 * under a fixed GUID. Besides the object members, it repeats the System.Exception surface brought
 * in through MembersFrom of _Exception2: message, stack trace, help link, source, inner exception,
 * target site, base exception, serialization data, the data dictionary and HResult. It also adds
 * an ErrorId string and the UAStatusCode that the exception carries. Only HelpLink and Source have
 * setters, so every other property is read-only through this interface.
 */
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.ComTypes;

/// <summary>
/// An exception generated when the OPC-UA status code is not as expected.
/// </summary>
[System.Runtime.InteropServices.GuidAttribute("3F285DEA-2A11-408B-9C9B-8304F9A675F5")]
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Source)]
[System.ComponentModel.Description(@"An exception generated when the OPC-UA status code is not as expected.")]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Exception2))]
public interface _UAStatusCodeException
{
    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description(@"Returns a string that represents the current object.")]
    string ToString();

    [System.ComponentModel.Description(@"Determines whether the specified object is equal to the current object.")]
    bool Equals([JetBrains.Annotations.CanBeNull] object obj);

    [System.ComponentModel.Description(@"Returns a hash code for the current object.")]
    int GetHashCode();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description(@"Gets the Type of the current instance.")]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    System.Type GetType();

    /// <summary>
    /// DispId 0 makes this the default member for late-bound callers. It may be null even though
    /// ToString() is annotated NotNull.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [System.Runtime.InteropServices.DispId(0)]
    [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [System.ComponentModel.Description(@"The display string for the current object.")]
        get;
    }

    /// <summary>
    /// May be null, so script callers should guard before using string functions on it.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    string Message
    {
        [System.ComponentModel.Description(@"Gets a message that describes the current exception.")]
        get;
    }

    [JetBrains.Annotations.CanBeNull]
    string StackTrace
    {
        [System.ComponentModel.Description(@"Gets a string representation of the immediate frames on the call stack.")]
        get;
    }

    /// <summary>
    /// HelpLink and Source are the only writable properties here, and they accept null.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    string HelpLink
    {
        [System.ComponentModel.Description(@"Gets or sets a link to the help file associated with this exception.")]
        get;
        set;
    }

    [JetBrains.Annotations.CanBeNull]
    string Source
    {
        [System.ComponentModel.Description(@"Gets or sets the name of the application or the object that causes the error.")]
        get;
        set;
    }

    [JetBrains.Annotations.CanBeNull]
    System.Exception InnerException
    {
        [System.ComponentModel.Description(@"Gets the Exception instance that caused the current exception.")]
        get;
    }

    [JetBrains.Annotations.CanBeNull]
    System.Reflection.MethodBase TargetSite
    {
        [System.ComponentModel.Description(@"Gets the method that throws the current exception.")]
        get;
    }

    /// <summary>
    /// May return null according to its annotation.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description(@"Returns the Exception that is the root cause of one or more subsequent exceptions.")]
    System.Exception GetBaseException();

    /// <summary>
    /// Marked not VBScript-compatible. A null info is declared to throw ArgumentNullException, and
    /// a failure while filling it throws SerializationException.
    /// </summary>
    [System.ComponentModel.Description(@"Sets the SerializationInfo with information about the exception.")]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
    [BriviNex.BaseLib.Annotations.Throws(typeof(System.Runtime.Serialization.SerializationException))]
    [BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
    void GetObjectData([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context);

    /// <summary>
    /// The dictionary itself is never null, but its elements may be. Readers should expect null
    /// values for keys that exist.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ElementsCanBeNull]
    [JetBrains.Annotations.NotNull]
    BriviNex.BaseLib.Collections.ComTypes._Dictionary Data
    {
        [System.ComponentModel.Description(@"Gets a collection of key/value pairs that provide additional user-defined information about the exception.")]
        get;
    }

    /// <summary>
    /// Only a getter is declared, so COM callers can read HResult but cannot change it through this
    /// interface.
    /// </summary>
    int HResult
    {
        [System.ComponentModel.Description(@"Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")]
        get;
    }

    /// <summary>
    /// Never null. An empty string, not null, marks the absence of an error.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string ErrorId
    {
        [System.ComponentModel.Description(@"The error Id. Empty string when no error.")]
        get;
    }

    /// <summary>
    /// Never null, so callers can query the carried status code without a null check.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    UAStatusCode StatusCode
    {
        [System.ComponentModel.Description(@"A status code that describes the result of a service or operation.")]
        get;
    }
}
