using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Instrumentation.ComTypes
{
    /// <summary>
    /// Provides data for the log entry event handlers.
    /// </summary>
    /// <seealso cref="LogEntryEventArgs"/>
    [ComVisible(true)]
    [System.Diagnostics.Contracts.ContractClass(typeof(_LogEntryEventArgsContract))]
    [BriviNex.BaseLib.Annotations.InterfaceKind(ComInterfaceKind.Object)]
    [Description("Provides data for the log entry event handlers.")]
    [Guid("41B99F03-76BE-4F86-98C1-3C9CD5350E78")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _LogEntryEventArgs
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        // IMPLEMENTATION NOTE: Ordering discipline:
        // .NET Framework object properties, in their original order

        /// <summary>
        /// Gets the application-specific subcategory associated with the message.
        /// </summary>
        short Category { [Description("The application-specific subcategory associated with the message.")] get; }

        /// <summary>
        /// Gets the event type of an event log entry.
        /// </summary>
        int EntryType { [Description("Specifies the event type of an event log entry.")] get; }

        /// <summary>
        /// Gets the application-specific identifier for the event.
        /// </summary>
        int EventId { [Description("The application-specific identifier for the event.")] get; }

        /// <summary>
        /// Gets the message text.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        string Message { [Description("The message text.")] get; }

        /// <summary>
        /// Gets an array of bytes that holds the binary data associated with the entry.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        object[] RawData { [Description("An array of bytes that holds the binary data associated with the entry.")] get; }

        /// <summary>
        /// Gets the name of the event source.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        string Source { [Description("The name of the event source.")] get; }

        /// <summary>
        /// Gets the date and time of the log entry message.
        /// </summary>
        DateTime Timestamp { [Description("Date and time of the log entry message. In UTC.")] get; }

        /// <summary>
        /// Gets the date and time of the log entry message in the local time
        /// </summary>
        DateTime TimestampLocal { [Description("Date and time of the log entry message. In local time.")] get; }
    }
}
