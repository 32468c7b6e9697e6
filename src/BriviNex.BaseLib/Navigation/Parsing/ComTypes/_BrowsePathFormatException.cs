using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Navigation.Parsing.ComTypes;

#nullable disable

/// <summary>
/// BriviNex.BaseLib.Navigation.Parsing.BrowsePathFormatException -- COM Interface _BrowsePathFormatException
/// </summary>

#region COM GUIDs
[Guid("2695161C-8F68-4378-AD8A-E73D7828708C")]
#endregion
[ComVisible(true)]
[CLSCompliant(false)]
[Description("Indicates an error in the string form of the browse path.")]
[MembersFrom(typeof(BaseLib.ComTypes._FormatException2))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
public interface _BrowsePathFormatException
{
    #region Information About the Instance of the Object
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
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current Object.</returns>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();
    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    /// <returns>The exact runtime type of the current instance.</returns>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();
    /// <summary>
    /// Gets the display string for the current object.
    /// </summary>
    /// <remarks>The display string is useful for customer presentation as well as for debugging.</remarks>
    [CanBeNull]
    [DispId(0), ImplementedThrough(typeof(Object), nameof(Object.ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }
    #endregion
    #region Public properties - compound
    /// <summary>
    /// Gets a message that describes the current exception.
    /// </summary>
    [CanBeNull]
    string Message { [Description("Gets a message that describes the current exception.")] get; }
    /// <summary>
    /// Gets a string representation of the immediate frames on the call stack.
    /// </summary>
    /// <value>A string that describes the immediate frames of the call stack.</value>
    [CanBeNull]
    string StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }
    /// <summary>
    /// Gets or sets a link to the help file associated with this exception.
    /// </summary>
    /// <value>The Uniform Resource Name (URN) or Uniform Resource Locator (URL) to the help file associated with this exception.</value>
    [CanBeNull]
    string HelpLink { [Description("Gets or sets a link to the help file associated with this exception.")] get; set; }
    /// <summary>
    /// Gets or sets the name of the application or the object that causes the error.
    /// </summary>
    [CanBeNull]
    string Source { [Description("Gets or sets the name of the application or the object that causes the error.")] get; set; }
    /// <summary>
    /// Gets the Exception instance that caused the current exception.
    /// </summary>
    [CanBeNull]
    Exception InnerException { [Description("Gets the Exception instance that caused the current exception.")] get; }
    /// <summary>
    /// Gets the method that throws the current exception.
    /// </summary>
    /// <value>The method that throws the current exception, or a null reference (Nothing in Visual Basic) if there is no current method available; for example, when the current exception was constructed beyond the scope of a catch block.</value>
    [CanBeNull]
    MethodBase TargetSite { [Description("Gets the method that throws the current exception.")] get; }
    #endregion
    #region Public methods
    /// <summary>
    /// Returns the Exception that is the root cause of one or more subsequent exceptions.
    /// </summary>
    /// <returns>The first exception thrown in a chain of exceptions. If the InnerException property of the current exception is a null reference (Nothing in Visual Basic), this property returns the current exception.</returns>
    [CanBeNull]
    [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
    Exception GetBaseException();
    /// <summary>
    /// Sets the SerializationInfo with information about the exception.
    /// </summary>
    /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
    /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
    /// <filterpriority>1</filterpriority>
    /// <PermissionSet>
    /// <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="*AllFiles*" PathDiscovery="*AllFiles*"/>
    /// </PermissionSet>
    [Description("Sets the SerializationInfo with information about the exception.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    [VBScriptCompatible(false)]
    void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);
    #endregion
    #region Public properties - compound - multivariate
    /// <summary>
    /// Gets a collection of key/value pairs that provide additional user-defined information about the exception.
    /// </summary>
    [NotNull, ElementsCanBeNull]
    BaseLib.Collections.ComTypes._Dictionary Data { [Description("Gets a collection of key/value pairs that provide additional user-defined information about the exception.")] get; }
    /// <summary>
    /// Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.
    /// </summary>
    int HResult { [Description("Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.")] get; }
    #endregion
    #region Public properties
    /// <summary>
    /// The error cause.
    /// </summary>
    [NotNull]
    StringParsingError FormatError { [Description("The error cause.")] get; }
    #endregion
}
