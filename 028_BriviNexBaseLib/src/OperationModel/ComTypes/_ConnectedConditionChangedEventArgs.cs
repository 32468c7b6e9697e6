using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComFramework;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
    // ReSharper disable once InconsistentNaming
    [Guid("290C6ABC-988A-4399-94A3-CF2C33B79961")]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [MembersFrom(typeof(_OperationEventArgs))] // Relying on inheritance does not work for some generated bindings
    [InterfaceKind(ComInterfaceKind.Object)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [ContractClass(typeof(_ConnectedConditionChangedEventArgsContract))]
    [Description("Provides data for events that describe a change in a connected condition.")]
    public interface _ConnectedConditionChangedEventArgs
    {
        // _ConnectedConditionChangedEventArgs members

        /// <summary>
        /// Indicates whether the object is now connected.
        /// </summary>
        bool Connected { [Description("Indicates whether the object is now connected.")] get; }

        /// <summary>
        /// Indicates the state of the connection.
        /// </summary>
        [ValidValues(typeof(ConnectionState))]
        ConnectionState ConnectionState { [Description("Indicates the state of the connection.")] get; }

        /// <summary>
        /// When disconnected, time to next reconnection attempt. In milliseconds.
        /// </summary>
        int RetrialDelay { [Description("When disconnected, time to next reconnection attempt. In milliseconds.")] get; }

        /// <summary>
        /// Status information corresponding to the contents of the event arguments.
        /// </summary>
        StatusInfo StatusInfo { [Description("Status information corresponding to the contents of the event arguments.")] get; }

        // _OperationEventArgs members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A clone of the current object.</returns>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();
        /// <summary>
        /// Diagnostics information (such as warnings) assembled during the operation.
        /// </summary>
        [Testing.InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        ExceptionCollection Diagnostics { [Description("Diagnostics information (such as warnings) assembled during the operation.")] get; set; }

        /// <summary>
        /// Count of diagnostic information elements assembled during the operation.
        /// </summary>
        int DiagnosticsCount { [Description("Count of diagnostic information elements assembled during the operation.")] get; }

        /// <summary>
        /// Textual summary of diagnostics information, one message per line.
        /// </summary>
        [NotNull]
        string DiagnosticsSummary { [Description("Textual summary of diagnostics information, one message per line.")] get; }

        /// <summary>
        /// Gets the numerical error code of the error.
        /// </summary>
        int ErrorCode { [Description("Gets the numerical error code of the error.")] get; set; }

        /// <summary>
        /// Gets or sets a message that describes the current exception.
        /// </summary>
        /// <value>The error message.</value>
        [CanBeNull]
        string ErrorMessage { [Description("Gets or sets a message that describes the current exception.")] get; set; }

        /// <summary>
        /// The first line of the error message.
        /// </summary>
        [NotNull]
        string ErrorMessageBrief { [Description("The first line of the error message.")] get; }

        /// <summary>
        /// Gets the current exception.
        /// Contains <b>null</b> reference when no exception.
        /// </summary>
        /// <value>The exception.</value>
        [CanBeNull]
        Exception Exception { [Description("Gets the current exception. Contains null reference when no exception.")] get; set; }

        /// <summary>
        /// Gets indication whether the operation has succeeded.
        /// </summary>
        bool Succeeded { [Description("Gets indication whether the operation has succeeded.")] get; }

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { [Description("The display string for the current object.")] get; }
    }
}
