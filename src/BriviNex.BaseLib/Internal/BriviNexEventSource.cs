/*
 * Provides one shared event source, created under a fixed name and reached through Log, that
 * re-raises log entries reported by outside sources. ExternalLogEntry reads an entry's type and
 * hands its source, message, event id and category to the matching External method. That method
 * formats them into a single message and calls RaiseLogEntry with the entry type and a fixed
 * number. Entries whose type is not one of the five handled types are dropped without logging.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Internal {

	/// <summary>
	/// Central logging for this product, based on <b>EventSource</b>.
	/// Other classes just need a reference to this event source to enable logging.
	/// Here, it is defined in the <see cref="BriviNex.BaseLib"/> assembly. <para/>
	/// For general information about this technology see
	/// <a href="https://docs.microsoft.com/en-us/dotnet/api/system.diagnostics.tracing.eventsource">.NET guidelines for EventSource</a>.
	/// </summary>
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public sealed class BriviNexEventSource : NotifyingEventSource {

		/// <summary>
		/// Fixed source name that the private constructor passes to the base class.
		/// </summary>
		public const string Name = "BriviNex";

		/// <summary>
		/// Created when the type is initialised. This is the only instance the shown code creates,
		/// and the one Log returns.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly BriviNexEventSource ALog = new BriviNexEventSource();

		/// <summary>
		/// Private, so code outside the class reaches the instance only through Log.
		/// </summary>
		private BriviNexEventSource() :
			base(Name)
		{
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static BriviNexEventSource Log => ALog;

		internal void ExternalError([NotNull] string source, [NotNull] string message, int eventId, short category)
		{
			// Example: source "Svc", category 3, event id 42 and message "disk full" give:
			// External error from "Svc" (3,42): disk full. The trailing number differs per method,
			// from 11 to 15, and is passed on unchanged.
			RaiseLogEntry($"External error from \"{source}\" ({category},{eventId}): {message}", LogEntryType.Error, 11);
		}

		internal void ExternalFailureAudit([NotNull] string source, [NotNull] string message, int eventId, short category)
		{
			RaiseLogEntry($"External failure audit from \"{source}\" ({category},{eventId}): {message}", LogEntryType.FailureAudit, 15);
		}

		internal void ExternalInformation([NotNull] string source, [NotNull] string message, int eventId, short category)
		{
			RaiseLogEntry($"External information from \"{source}\" ({category},{eventId}): {message}", LogEntryType.Information, 13);
		}

		internal void ExternalSuccessAudit([NotNull] string source, [NotNull] string message, int eventId, short category)
		{
			RaiseLogEntry($"External success audit from \"{source}\" ({category},{eventId}): {message}", LogEntryType.SuccessAudit, 14);
		}

		internal void ExternalWarning([NotNull] string source, [NotNull] string message, int eventId, short category)
		{
			RaiseLogEntry($"External warning from \"{source}\" ({category},{eventId}): {message}", LogEntryType.Warning, 12);
		}
	}

	[ComVisible(false)]
	public static class BriviNexEventSourceExtension {

		/// <summary>
		/// Takes a whole LogEntryEventArgs and picks the External method by its EntryType, so the
		/// caller need not choose one.
		/// </summary>
		public static void ExternalLogEntry(
			[NotNull] this BriviNexEventSource briviNexEventSource,
			[NotNull] LogEntryEventArgs logEntryEventArgs)
		{
			// Check parameters
			Diagnostics.Always.RequiresNotNull(briviNexEventSource, nameof(briviNexEventSource));
			Diagnostics.Always.RequiresNotNull(logEntryEventArgs, nameof(logEntryEventArgs));

			// Dispatch
			switch (logEntryEventArgs.EntryType)
			{
				// Only the five types below are handled. Any other EntryType value matches no
				// case, and nothing is logged.
				case LogEntryType.Error:
					briviNexEventSource.ExternalError(logEntryEventArgs.Source, logEntryEventArgs.Message, logEntryEventArgs.EventId, logEntryEventArgs.Category);
					break;
				case LogEntryType.FailureAudit:
					briviNexEventSource.ExternalFailureAudit(logEntryEventArgs.Source, logEntryEventArgs.Message, logEntryEventArgs.EventId, logEntryEventArgs.Category);
					break;
				case LogEntryType.Information:
					briviNexEventSource.ExternalInformation(logEntryEventArgs.Source, logEntryEventArgs.Message, logEntryEventArgs.EventId, logEntryEventArgs.Category);
					break;
				case LogEntryType.SuccessAudit:
					briviNexEventSource.ExternalSuccessAudit(logEntryEventArgs.Source, logEntryEventArgs.Message, logEntryEventArgs.EventId, logEntryEventArgs.Category);
					break;
				case LogEntryType.Warning:
					briviNexEventSource.ExternalWarning(logEntryEventArgs.Source, logEntryEventArgs.Message, logEntryEventArgs.EventId, logEntryEventArgs.Category);
					break;
			}
		}

	}
}
