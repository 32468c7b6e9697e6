using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Instrumentation;

#pragma warning disable 618 // Marked as Obsolete

namespace BriviNex.BaseLib.Diagnostics
{
	/// <summary>
	/// EventSource that raises the <see cref="LogEntry"/> event.
	/// </summary>
	/// <remarks>
	/// <b>NotifyingEventSource</b> is a class that provides, when inherited from,
	/// a strongly typed implementation of the <see cref="LogEntry"/> event.
	/// <para></para>
	/// This class is normally meant to be used as a base class. However it is also possible
	/// to use the class directly.
	/// </remarks>
	[ComVisible(false)]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	public class NotifyingEventSource
	{
		/// <summary>
		/// Never null or empty while the invariant is checked, and ToString returns it unchanged,
		/// so it cannot be null.
		/// </summary>
		[NotNull]
		private string _sourceName;

		/// <summary>
		/// Written only through Interlocked.CompareExchange in add and remove; RaiseLogEntry reads
		/// it once into a local.
		/// </summary>
		[NonSerialized]
		private LogEntryEventHandler _logEntry;

		/// <summary>
		/// Initializes a new instance of the <see cref="NotifyingEventSource"/> class.
		/// </summary>
		/// <param name="sourceName">Name of the event source; must not be null or empty.</param>
		public NotifyingEventSource([NotNull] string sourceName)
		{
			Always.Requires<ArgumentException>(!String.IsNullOrEmpty(sourceName), nameof(sourceName));
			this.SourceName = sourceName;
		}

		/// <summary>
		/// Occurs when an event is logged by a source of such event.
		/// </summary>
		public event LogEntryEventHandler LogEntry
		{
			[SuppressMessage("Microsoft.Concurrency", "CA8001:AvoidCodeWithUnclearThreadSafety")]
			[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
			add
			{
				// The flag is raised so the invariant is not checked while the handler list is
				// half-updated, then the caller's value is put back.
				bool oldCodeStructurePartiallyVerified = this.CodeStructurePartiallyVerified;
				this.CodeStructurePartiallyVerified = true;
				LogEntryEventHandler initialValue = this._logEntry;
				LogEntryEventHandler currentValue;
				LogEntryEventHandler newValue;
				do
				{
					currentValue = initialValue;
					// Delegate.Combine copies, so the old list stays valid for a thread that is
					// still calling it.
					newValue = (LogEntryEventHandler)Delegate.Combine(currentValue, value);
					// If another thread swapped the list first, CompareExchange returns that list
					// and the loop combines again onto it.
					initialValue = Interlocked.CompareExchange(ref this._logEntry, newValue, currentValue);
				} while (!ReferenceEquals(initialValue, currentValue)); // This is what C# compiler does in non-CF versions.
				this.CodeStructurePartiallyVerified = oldCodeStructurePartiallyVerified;
				this.AssertCodeStructure();
			}
			[SuppressMessage("Microsoft.Concurrency", "CA8001:AvoidCodeWithUnclearThreadSafety")]
			[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
			remove
			{
				bool oldCodeStructurePartiallyVerified = this.CodeStructurePartiallyVerified;
				this.CodeStructurePartiallyVerified = true;
				LogEntryEventHandler initialValue = this._logEntry;
				LogEntryEventHandler currentValue;
				LogEntryEventHandler newValue;
				do
				{
					currentValue = initialValue;
					// Removing a handler that is not subscribed gives back the same list, and
					// removing the last one gives null.
					newValue = (LogEntryEventHandler)Delegate.Remove(currentValue, value);
					initialValue = Interlocked.CompareExchange(ref this._logEntry, newValue, currentValue);
				} while (!ReferenceEquals(initialValue, currentValue)); // This is what C# compiler does in non-CF versions.
				this.CodeStructurePartiallyVerified = oldCodeStructurePartiallyVerified;
				this.AssertCodeStructure();
			}
		}

		/// <summary>
		/// Gets the name of the source.
		/// </summary>
		/// <value>
		/// Name of the source.
		/// </value>
		[NotNull]
		public string SourceName
		{
			get
			{
				string _specialResult = this._sourceName;
				if (!this.CodeStructurePartiallyVerified)
				{
					// The postcondition is only declared when no structure check is running, so a
					// getter called during AssertCodeStructure does not check it again.
					Contract.Ensures(!String.IsNullOrEmpty(_specialResult));
				}
				return _specialResult;
			}
			private set
			{
				if (!this.CodeStructurePartiallyVerified)
				{
					Contract.Requires(!String.IsNullOrEmpty(value));
				}
				this._sourceName = value;
			}
		}

		/// <summary>
		/// Returns string representation of this instance.
		/// </summary>
		/// <returns>
		/// String representation of this instance.
		/// </returns>
		[NotNull]
		public override string ToString()
		{
			string specialResult = this.SourceName;
			Contract.Ensures(specialResult != null);
			return specialResult;
		}

		/// <summary>
		/// Raises the <see cref="LogEntry"/> event.
		/// </summary>
		/// <param name="eventArgs">Standard event argument.</param>
		/// <seealso cref="LogEntry"/>
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected void RaiseLogEntry([NotNull] LogEntryEventArgs eventArgs)
		{
			Contract.Requires<ArgumentNullException>(eventArgs != null, "eventArgs");
			// The eventArgs == null branch keeps this check from dereferencing null when the first
			// precondition has already failed.
			Contract.Requires<ArgumentException>((eventArgs == null) || (eventArgs.Message != null));

			// The trace is written before the timestamp is filled in and before subscribers run,
			// so it shows the entry as received.
			Trace.WriteLineIf(
				Switches.EventTracing.TraceLogEntriesSwitch.Enabled,
				String.Format(
					CultureInfo.InvariantCulture,
					"LogEntry(\"{0}\",{1},{2},{3}). {4}",
					eventArgs.Source,
					eventArgs.EntryType,
					eventArgs.Category,
					eventArgs.EventId,
					eventArgs.Message.MakeSingleLine()
					)
				);

			// Only the sentinel is replaced, so a time set by the caller is kept; the stamp is
			// UTC.
			if (eventArgs.Timestamp == LogEntryEventArgs.DefaultTimestamp)
			{
				eventArgs.Timestamp = DateTime.UtcNow;
			}

			// The local variable (instead of testing and calling using "this._logEntry") zeroes the chance
			// that the delegates value would change between the test and the call.
			var localEvent = this._logEntry;
			if (localEvent != null)
			{
				// Handlers run on the raising thread in subscription order; an exception in one
				// stops the rest and reaches the caller.
				localEvent(this, eventArgs);
			}
		}

		/// <summary>
		/// Raises the <see cref="LogEntry"/> event.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <seealso cref="LogEntry"/>
		[Obsolete(@"It is recommended that you always specify the eventId argument.")]
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		protected void RaiseLogEntry([NotNull] string message)
		{
			Contract.Requires<ArgumentNullException>(message != null, "message");

			this.RaiseLogEntry(new LogEntryEventArgs(this.SourceName, message));
		}

		/// <summary>
		/// Raises the <see cref="LogEntry"/> event.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="entryType">Entry type.</param>
		/// <seealso cref="LogEntry"/>
		[Obsolete(@"It is recommended that you always specify the eventId argument.")]
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		protected void RaiseLogEntry([NotNull] string message, LogEntryType entryType)
		{
			Contract.Requires<ArgumentNullException>(message != null, "message");

			this.RaiseLogEntry(new LogEntryEventArgs(this.SourceName, message, entryType));
		}

		/// <summary>
		/// Raises the <see cref="LogEntry"/> event.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="entryType">Entry type.</param>
		/// <param name="eventId">The event identifier.</param>
		/// <seealso cref="LogEntry"/>
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		protected void RaiseLogEntry([NotNull] string message, LogEntryType entryType, int eventId)
		{
			Contract.Requires<ArgumentNullException>(message != null, "message");

			this.RaiseLogEntry(new LogEntryEventArgs(this.SourceName, message, entryType, eventId));
		}

		//
		// Source code structure contracts
		//

		[ContractInvariantMethod]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		protected virtual void AssertCodeStructure()
		{
			// The flag guards against re-entry: the invariant reads members whose own contracts
			// call back into this check.
			if (!this.CodeStructurePartiallyVerified)
			{
				this.CodeStructurePartiallyVerified = true;
				try
				{
					// SourceName
					Contract.Invariant(!String.IsNullOrEmpty(this._sourceName));
				}
				finally
				{
					// Cleared in finally, so a failed invariant does not leave the checks turned
					// off.
					this.CodeStructurePartiallyVerified = false;
				}
			}
		}

		/// <summary>
		/// Shared by the event accessors, SourceName and AssertCodeStructure; while true, their
		/// contracts are skipped.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		protected bool CodeStructurePartiallyVerified;
	}
}
