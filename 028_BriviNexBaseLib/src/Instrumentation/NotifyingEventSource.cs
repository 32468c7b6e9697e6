using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Instrumentation
{
    /// <summary>
    /// Notifying event source.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public partial class NotifyingEventSource : ILogging
    {
        #region Construction and Destruction
        /// <summary>
        /// Initializes a new instance of the <see cref="NotifyingEventSource"/> class.
        /// </summary>
        /// <param name="sourceName">Name of event source.</param>
        public NotifyingEventSource([NotNull] string sourceName)
        {
            // A null or empty name fails with an ArgumentException rather than an
            // ArgumentNullException, and is rejected before the instance exists.
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(sourceName), "Source name must not be a null reference or an empty string.");
            _sourceName = sourceName;
        }
        #endregion

        #region Tests

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Returns the source name, which the invariant keeps non-empty, so the result is never
            // null or empty.
            return SourceName;
        }
        #endregion

        #region Events

        /// <summary>
        /// Occurs when a log entry is created.
        /// </summary>
        [field: NonSerialized]
        public event LogEntryEventHandler? LogEntry;

        /// <summary>
        /// Raises the <see cref="LogEntry"/> event.
        /// </summary>
        /// <param name="eventArgs">Event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected void RaiseLogEntry([NotNull] LogEntryEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            // The null test only keeps this clause from dereferencing; null is already rejected by
            // the line above with ArgumentNullException.
            Contract.Requires<ArgumentException>((eventArgs == null) || (eventArgs.Message != null));
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Log an entry with the specified message.
        /// </summary>
        /// <param name="message">The message string to log.</param>
        [Obsolete("It is recommended that you always specify the eventId argument.")]
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        protected void RaiseLogEntry([NotNull] string message)
        {
            // Only null is rejected; an empty message is accepted, matching the rule for
            // LogEntryEventArgs.Message.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Log an entry using the specified entry type.
        /// </summary>
        /// <param name="message">The message string to log.</param>
        /// <param name="entryType">The <see cref="LogEntryType"/>.</param>
        [Obsolete("It is recommended that you always specify the eventId argument.")]
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        protected void RaiseLogEntry([NotNull] string message, LogEntryType entryType)
        {
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Log an entry with the specified message, entry type, and event identifier.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="entryType">The entry type.</param>
        /// <param name="eventId">The event identifier.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        protected void RaiseLogEntry([NotNull] string message, LogEntryType entryType, int eventId)
        {
            // This overload takes an explicit event ID, the form the obsolete overloads recommend.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }
        #endregion

        #region ObjectInvariant
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // The source name must stay non-empty for the whole lifetime; the field is readonly,
            // so only construction can set it.
            Contract.Invariant(!string.IsNullOrEmpty(_sourceName));
        }
        #endregion

        #region Private Fields
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly string _sourceName;
        #endregion
    }
}
