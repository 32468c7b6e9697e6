using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Navigation.Parsing.ComTypes;

/// <summary>
/// Indicates an error in the string form of the browse path.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Indicates an error in the string form of the browse path.")]
[InterfaceKind(ComInterfaceKind.Object)]
[Guid("2695161C-8F68-4378-AD8A-E73D7828708C")]
[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
[MembersFrom(typeof(System.Runtime.InteropServices._Exception))]
[ContractClass(typeof(BrowsePathFormatExceptionContract))]
public interface _BrowsePathFormatException
{
    #region Type "BrowsePathFormatException" members

    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
    Type GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [DispId(StandardDispatchIds.DispIdValue)]
    [CanBeNull]
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Gets a message that describes the current exception.
    /// </summary>
    [CanBeNull]
    string Message { [Description("Gets a message that describes the current exception.")] get; }

    /// <summary>
    /// Gets a string representation of the immediate frames on the call stack.
    /// </summary>
    [CanBeNull]
    string StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }

    /// <summary>
    /// Gets or sets a link to the help file associated with this exception.
    /// </summary>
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
    [CanBeNull]
    MethodBase TargetSite { [Description("Gets the method that throws the current exception.")] get; }

    /// <summary>
    /// Returns the Exception that is the root cause of one or more subsequent exceptions.
    /// </summary>
    [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    Exception GetBaseException();

    /// <summary>
    /// Sets the SerializationInfo with information about the exception.
    /// </summary>
    [Description("Sets the SerializationInfo with information about the exception.")]
    [SecurityCritical]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
    [VBScriptCompatible(false)]
    void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);
    #endregion

    #region Type "BrowsePathFormatException" new members

    /// <summary>
    /// The error cause.
    /// </summary>
    [NotNull]
    StringParsingError FormatError { [Description("The error cause.")] get; }

    #endregion
}
