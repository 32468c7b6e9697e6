using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Parsing.ComTypes
{
    /// <summary>
    /// The exception that is thrown when the string format of the OPC-UA index range list is incorrect.
    /// </summary>
    // Note: This interface should not be explicitly implemented or overridden, as it is only meant
    // for the framework's internal purposes. The framework may change the definition of this interface
    // in new versions - in such case, your implementation of this interface or your override of this
    // class may break at some point in future.
    [ComVisible(true)]
    [CLSCompliant(false)]
    [ContractClass(typeof(_UAIndexRangeListFormatExceptionContract))]
    [Description("The exception that is thrown when the string format of the OPC-UA index range list is incorrect.")]
    [Guid("D801DA24-F1EC-467C-A285-BB550B14595A")]
    [InterfaceKind(ComInterfaceKind.DualInterface)]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [MembersFrom(typeof(_Exception))]
    public interface _UAIndexRangeListFormatException
    {
        #region _Exception Members (emulated) (explicitly implemented .NET)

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
        [DispId(0)]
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
        [CanBeNull]
        [Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Exception GetBaseException();

        /// <summary>
        /// Sets the SerializationInfo with information about the exception.
        /// </summary>
        [SecurityCritical]
        [Description("Sets the SerializationInfo with information about the exception.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
        [VBScriptCompatible(false)]
        void GetObjectData([NotNull] SerializationInfo info, StreamingContext context);

        #endregion
    }
}
