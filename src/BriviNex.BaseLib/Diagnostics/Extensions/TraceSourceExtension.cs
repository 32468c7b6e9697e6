using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;


namespace BriviNex.BaseLib.Diagnostics.Extensions
{
/// <summary>
///     Extensions to the <see cref="TraceSource"/> class.
/// </summary>
[ComVisible(false)]
public static class TraceSourceExtension
{
	/// <summary>
	///     Gets the value of the <see cref="TraceSource.Switch"/> property (see <see cref="Switch.Value"/>).
	/// </summary>
	/// <param name="traceSource">
	///     A trace source.
	/// </param>
	[CanBeNull]
	public static string GetSwitchValue([NotNull] this TraceSource traceSource)
	{
		// second assignment to stop a Resharper warning unnecessary cast
		var localTraceSource = Always.PassThroughNonNull(traceSource, nameof(traceSource));
		// The raw switch value is returned, so configuration errors while reading it propagate to
		// the caller.
		return localTraceSource.Switch.GetValue();
	}

	/// <summary>
	///     Gets trace source information.
	/// </summary>
	/// <param name="traceSource">
	///     A trace source.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	[NotNull]
	public static TraceSourceInfo GetTraceSourceInfo([NotNull] this TraceSource traceSource)
	{
		Always.RequiresNotNull(traceSource, nameof(traceSource));

		// Listeners are copied into a new collection, so later changes to the source's listeners
		// do not alter the returned info.
		return new TraceSourceInfo
		{
			Description = traceSource.Switch.Description,
			Listeners = new Collection<TraceListener>(traceSource.Listeners.Cast<TraceListener>().ToList()),
			Name = traceSource.Name,
			SwitchValue = traceSource.SafeGetSwitchValue()
		};
	}

	/// <summary>
	///     Performs the same operation as <see cref="TraceSource.Close"/> but, unlike it,
	///     it does not throw any exception.
	/// </summary>
	/// <param name="traceSource">
	///     A trace source.
	/// </param>
	public static void SafeClose([NotNull] this TraceSource traceSource)
	{
		Always.RequiresNotNull(traceSource, nameof(traceSource));

		try
		{
#pragma warning disable CA1031 // Do not catch general exception types - intentional
			// Close and Flush reach every listener, and any of them may throw; both are swallowed
			// so cleanup never aborts the caller.
			traceSource.Close();
#pragma warning restore CA1031
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	///     Performs the same operation as <see cref="TraceSource.Flush"/> but, unlike it,
	///     it does not throw any exception.
	/// </summary>
	/// <param name="traceSource">
	///     A trace source.
	/// </param>
	public static void SafeFlush([NotNull] this TraceSource traceSource)
	{
		Always.RequiresNotNull(traceSource, nameof(traceSource));

		try
		{
#pragma warning disable CA1031 // Do not catch general exception types - intentional
			traceSource.Flush();
#pragma warning restore CA1031
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	///     Gets the value of the current switch setting as a string.
	/// </summary>
	/// <remarks>
	///     <para>
	///         This method is similar to <see cref="GetSwitchValue"/>, except that if the
	///         <see cref="TraceSource.Switch"/> property (see <see cref="Switch.Value"/>) throws exception,
	///         it returns <b>null</b>, instead of throwing the exception.
	///     </para>
	///     <para>
	///         This method is suitable for situations where the user has no influence at the time
	///         of calling it whether the specified trace source is configured properly.
	///         Thus it can happen that times of abnormal situations the trace source is not configured
	///         properly, having e.g. source name that is not defined in the &lt;system.diagnostics&gt;
	///         config section.
	///     </para>
	/// </remarks>
	/// <param name="traceSource">
	///     A trace source.
	/// </param>
	[CanBeNull]
	public static string SafeGetSwitchValue([NotNull] this TraceSource traceSource)
	{
		// second assignment to stop a Resharper warning unnecessary cast
		var localTraceSource = Always.PassThroughNonNull(traceSource, nameof(traceSource));
		// A badly configured source yields null instead of an exception.
		return localTraceSource.Switch.SafeGetValue();
	}

	/// <summary>
	///     Sends the specified debugging data object to listeners registered in the session.
	/// </summary>
	/// <param name="traceSource">
	///     The trace source.
	/// </param>
	/// <param name="eventType">
	///     One of the <see cref="TraceEventType"/> values specifying the event type that caused the trace.
	/// </param>
	/// <param name="id">
	///     A trace identifier number.
	/// </param>
	/// <param name="data">
	///     The debugging data.
	/// </param>
	[Conditional("TRACE")]
	public static void SafeTraceData([NotNull] this TraceSource traceSource, TraceEventType eventType, int id,
		[NotNull] object data)
	{
		Always.RequiresNotNull(traceSource, nameof(traceSource));
		Always.RequiresNotNull(data, nameof(data));

		try
		{
			// All exceptions from listeners are swallowed so tracing can never break the caller;
			// argument checks still throw because they run before the try block.
			traceSource.TraceData(eventType, id, data);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	///     Sends the specified array of debugging data objects to listeners registered in the session.
	/// </summary>
	/// <param name="traceSource">
	///     The trace source.
	/// </param>
	/// <param name="eventType">
	///     One of the <see cref="TraceEventType"/> values specifying the event type that caused the trace.
	/// </param>
	/// <param name="id">
	///     A trace identifier number.
	/// </param>
	/// <param name="data">
	///     <para>
	///         An array of debugging data objects to trace.
	///     </para>
	///     <para>
	///         If <b>null</b>, it is not considered to be an error and nothing is traced.
	///     </para>
	/// </param>
	[Conditional("TRACE")]
	public static void SafeTraceData([NotNull] this TraceSource traceSource, TraceEventType eventType, int id,
		[CanBeNull] [ItemCanBeNull] params object[] data)
	{
		Always.RequiresNotNull(traceSource, nameof(traceSource));

		try
		{
			// A null data array is passed on as is; the callee decides what is written.
			traceSource.TraceData(eventType, id, data);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	///     Writes a trace event to a listeners in the session, using the traceSource event type and ID that are
	///     specified.
	/// </summary>
	/// <param name="traceSource">
	///     The trace source.
	/// </param>
	/// <param name="eventType">
	///     One of the <see cref="TraceEventType"/> values specifying the event type that caused the trace.
	/// </param>
	/// <param name="id">
	///     A trace identification number.
	/// </param>
	[Conditional("TRACE")]
    public static void SafeTraceEvent([NotNull] this TraceSource traceSource, TraceEventType eventType, int id)
    {
        Always.RequiresNotNull(traceSource, nameof(traceSource));

        try
        {
            traceSource.TraceEvent(eventType, id);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    ///     Writes a trace message to listeners registered in the session.
    /// </summary>
    /// <param name="traceSource">
    ///     The trace source.
    /// </param>
    /// <param name="eventType">
    ///     One of the <see cref="TraceEventType"/> values specifying the event type that caused the trace.
    /// </param>
    /// <param name="id">
    ///     A trace identification number.
    /// </param>
    /// <param name="message">
    ///     The trace message.
    /// </param>
    [Conditional("TRACE")]
    public static void SafeTraceEvent([NotNull] this TraceSource traceSource, TraceEventType eventType, int id, [NotNull] string message)
    {
        Always.RequiresNotNull(traceSource, nameof(traceSource));
        Always.RequiresNotNull(message, nameof(message));

        try
        {
            // Argument validation stays outside the try, so a null message still throws while
            // listener failures do not.
            traceSource.TraceEvent(eventType, id, message);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    ///     Writes a trace event to listeners registered in the session, using the specified array of objects and formatting
    ///     information.
    /// </summary>
    /// <param name="traceSource">
    ///     The trace source.
    /// </param>
    /// <param name="eventType">
    ///     One of the <see cref="TraceEventType"/> values specifying the event type that caused the trace.
    /// </param>
    /// <param name="id">
    ///     A trace identification number.
    /// </param>
    /// <param name="format">
    ///     A format string that contains zero or more format items, which correspond to objects in the <i>args</i> parameter.
    /// </param>
    /// <param name="args">
    ///     An <see cref="T:System.Object"/> array containing zero or more objects to format.
    /// </param>
    [Conditional("TRACE")]
    public static void SafeTraceEvent([NotNull] this TraceSource traceSource, TraceEventType eventType, int id,
        [NotNull] string format, [NotNull] [ItemCanBeNull] params object[] args)
    {
        Always.RequiresNotNull(traceSource, nameof(traceSource));
        Always.RequiresNotNull(format, nameof(format));
        Always.RequiresNotNull(args, nameof(args));

        try
        {
            // A mismatch between format items and args may raise a FormatException during
            // formatting; it is swallowed here along with listener failures.
            traceSource.TraceEvent(eventType, id, format, args);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    ///     Writes informational message to the trace listeners in the <see cref="TraceSource.Listeners"/> collection using
    ///     the specified message.
    /// </summary>
    /// <param name="traceSource">
    ///     The trace source.
    /// </param>
    /// <param name="message">
    ///     Informative message to write.
    /// </param>
    [Conditional("TRACE")]
	public static void SafeTraceInformation([NotNull] this TraceSource traceSource, [NotNull] string message)
	{
		Always.RequiresNotNull(traceSource, nameof(traceSource));
		Always.RequiresNotNull(message, nameof(message));

		try
		{
			traceSource.TraceInformation(message);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	///     Writes informational messages to the trace listeners in the <see cref="TraceSource.Listeners"/> collection
	///     using the specified array of objects and formatting information.
	/// </summary>
	/// <param name="traceSource">
	///     The trace source.
	/// </param>
	/// <param name="format">
	///     A format string that contains zero or more format items, which correspond to objects in the <i>args</i> parameter.
	/// </param>
	/// <param name="args">
	///     An <see cref="T:System.Object"/> array containing zero or more objects to format.
	/// </param>
	[Conditional("TRACE")]
    public static void SafeTraceInformation([NotNull] this TraceSource traceSource, [NotNull] string format,
		[NotNull] [ItemCanBeNull] params object[] args)
	{
		Always.RequiresNotNull(traceSource, nameof(traceSource));
		Always.RequiresNotNull(format, nameof(format));
		Always.RequiresNotNull(args, nameof(args));

		try
		{
			traceSource.TraceInformation(format, args);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	///     Writes a trace transfer event to the trace listeners in the <see cref="TraceSource.Listeners"/> collection using the
	///     specified identifier and message.
	/// </summary>
	/// <param name="traceSource">
	///     The trace source.
	/// </param>
	/// <param name="id">
	///     <para>
	///         A numeric identifier for the event.
	///     </para>
	/// </param>
	/// <param name="message">
	///     The trace message to write.
	/// </param>
	/// <param name="relatedActivityId">
	///     <para>
	///         A GUID that represents a new related activity ID, to which control is transferred.
	///     </para>
	/// </param>
	[Conditional("TRACE")]
	public static void SafeTraceTransfer([NotNull] this TraceSource traceSource, int id, [CanBeNull] string message,
		Guid relatedActivityId)
	{
		Always.RequiresNotNull(traceSource, nameof(traceSource));

		try
		{
			// A null message is allowed here and passed through unchanged.
			traceSource.TraceTransfer(id, message, relatedActivityId);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	///     Sets the value of the current switch setting (see <see cref="Switch.Value"/>).
	/// </summary>
	/// <param name="traceSource">
	///     A trace source.
	/// </param>
	/// <param name="value">
	///     The new value of the <see cref="TraceSource.Switch"/> property.
	/// </param>
	public static void SetSwitchValue([NotNull] this TraceSource traceSource, [NotNull] string value)
	{
		// second assignment to stop a Resharper warning unnecessary cast
		var localTraceSource = Always.PassThroughNonNull(traceSource, nameof(traceSource));
		// Both null checks run before the switch is touched, so a null value never reaches the
		// reflective setter.
		localTraceSource.Switch.SetValue(Always.PassThroughNonNull(value, nameof(value)));
	}

	/// <summary>
	///     Replays the trace entries to a single listener.
	/// </summary>
	/// <remarks>
	///     <para>
	///         This method replays the entries to a specific trace listener of the specified name.
	///     </para>
	///     <para>
	///         This method does not cause any new information to be created by the trace source.
	///     </para>
	///     <para>
	///         In the process of replaying, the trace entries are cleared of the information known only
	///         at times of the original trace. This involves (a) the timing information,
	///         (b) the calling assembly. This prevents from creating
	///         new information related to the time of replaying.
	///     </para>
	///     <para>
	///         After replaying, the trace source listener is closed, thereby properly persisting all changes that
	///         the listener may be able to persist (e.g. <see cref="XmlWriterTraceListener"/>). This method is useful
	///         for a one-shot use.
	///     </para>
	/// </remarks>
	/// <param name="traceSource">
	///     A trace source with listeners to send trace entries to.
	/// </param>
	/// <param name="listenerName">
	///     A name of the trace listener to replay to.
	/// </param>
	/// <param name="traceEntries">
	///     A list of trace entries to send.
	/// </param>
	/// <returns>
	///     Exception encountered while replaying, or <b>null</b> if no exception occurred.
	/// </returns>
	[CanBeNull]
	public static Exception TryReplayToListenerFromAndClose([NotNull] this TraceSource traceSource,
		[NotNull] string listenerName, [NotNull] [ItemNotNull] IEnumerable<TraceEntry> traceEntries)
	{
		Always.RequiresNotNull(traceSource, nameof(traceSource));
		Always.RequiresNotNull(listenerName, nameof(listenerName));
		Always.RequiresNotNull(traceEntries, nameof(traceEntries));

		TraceListener traceListener;
		try
		{
			// Looking up listeners can trigger configuration loading, which may throw
			// ConfigurationErrorsException; this is returned instead of thrown.
			traceListener = traceSource.Listeners[listenerName];
		}
		catch (ConfigurationErrorsException ex)
		{
			return ex;
		}

		// The indexer returns null when no listener has that name; the lookup is case sensitive,
		// as the message says.
		if (traceListener == null)
		{
			// Failures are reported as a return value, so the caller decides whether to throw.
			return new CustomException(
				$"Trace listener '{listenerName}' not found in the '{traceSource.Name}' source. " +
				"Note: Listener names are case sensitive.").SetErrorId("BriviNex.{75193FAD}");
		}

		try
		{
			// Close runs only after a successful replay; if replay throws, the listener stays open
			// and the exception is returned.
			traceListener.ReplayFrom(traceEntries);
			traceListener.Close();
		}
		catch (Exception ex)
		{
			return ex;
		}

		return null;
	}

	/// <summary>
	///     Sets the <see cref="Switch"/> of the specifier trace source,
	///     and returns the value of the trace source that was passed in.
	/// </summary>
	/// <param name="traceSource">
	///     A trace source.
	/// </param>
	/// <param name="sourceSwitch">
	///     A source switch that is to used by the trace source.
	/// </param>
	[NotNull]
	public static TraceSource WithSwitch([NotNull] this TraceSource traceSource, [NotNull] SourceSwitch sourceSwitch)
	{
		Always.RequiresNotNull(traceSource, nameof(traceSource));
		Always.RequiresNotNull(sourceSwitch, nameof(sourceSwitch));

		// Replaces the source's switch and returns the same source, so the call can be chained.
		traceSource.Switch = sourceSwitch;
		return traceSource;
	}
}
}
