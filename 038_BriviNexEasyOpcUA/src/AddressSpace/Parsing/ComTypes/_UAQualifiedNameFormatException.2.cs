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
using Ex = BriviNex.EasyOpc.UA.AddressSpace.Parsing.UAQualifiedNameFormatException;

namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.ComTypes
{
    #region COM-registered Interface(s)

    /// <summary>
    ///   _UAQualifiedNameFormatException interface is the COM-visible interface for the UAQualifiedNameFormatException class.
    /// </summary>
    [ComVisible(true)]
    [ContractClass(typeof(_UAQualifiedNameFormatExceptionContract))]
    [Description("The exception that is thrown when the string format of the OPC-UA qualified name is incorrect.")]
    [Guid("1A3F1A78-2F42-4BD7-924F-55771EFB5E57")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [InterfaceKind(ComInterfaceKind.Incoming)]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [MembersFrom(typeof(_Exception))]
    [CLSCompliant(false)]
    public interface _UAQualifiedNameFormatException
    {
        /// <summary>
        ///   Displays a human-readable string of the current object. The display string.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        // Gets the Type of the current instance.
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [CanBeNull]
        Type GetType();

        // Public properties

        // Gets a message that describes the current exception.
        [CanBeNull]
        string Message { [Description("Gets a message that describes the current exception.")] get; }

        // Gets a string representation of the immediate frames on the call stack.
        [CanBeNull]
        string StackTrace { [Description("Gets a string representation of the immediate frames on the call stack.")] get; }

        // Gets or sets a link to the help file associated with this exception.
        [CanBeNull]
        string HelpLink { [Description("Gets or sets a link to the help file associated with this exception.")] get; set; }

        // Gets or sets the name of the application or the object that causes the error.
        [CanBeNull]
        string Source { [Description("Gets or sets the name of the application or the object that causes the error.")] get; set; }

        // Gets the Exception instance that caused the current exception.
        [CanBeNull]
        Exception InnerException { [Description("Gets the Exception instance that caused the current exception.")] get; }

        // Gets the method that throws the current exception.
        [CanBeNull]
        MethodBase TargetSite { [Description("Gets the method that throws the current exception.")] get; }

        // Public methods

        // Returns the Exception that is the root cause of one or more subsequent exceptions.
        [Description(
             "Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull]
        Exception GetBaseException();

        // Sets the SerializationInfo with information about the exception.
        [Description("Sets the SerializationInfo with information about the exception.")]
        [VBScriptCompatible(false)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_SerializationInfo")]
        [SecurityCritical]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);
    }

    #endregion
}
