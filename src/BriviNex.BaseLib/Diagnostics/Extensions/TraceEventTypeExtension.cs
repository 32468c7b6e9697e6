using System.Diagnostics;
using BriviNex.BaseLib.Data;


namespace BriviNex.BaseLib.Diagnostics.Extensions
{
/// <summary>
///    Extensions to the <see cref="TraceEventType"/> enumeration.
/// </summary>
internal static class TraceEventTypeExtension
{
	/// <summary>
	///    Gets the status information from a trace event type.
	/// </summary>
	/// <param name="traceEventType">
	///    A trace event type.
	/// </param>
	public static StatusInfo ToStatusInfo (this TraceEventType traceEventType)
	{
		// Maps each trace event type to one of four status levels; any value not listed, including
		// an undefined cast, maps to Unknown.
		switch (traceEventType)
		{
		case TraceEventType.Information:
		case TraceEventType.Verbose:
		case TraceEventType.Start:
		case TraceEventType.Stop:
		case TraceEventType.Suspend:
		case TraceEventType.Resume:
		case TraceEventType.Transfer:
			// Informational, verbose and activity events such as Start, Stop and Transfer all
			// count as Normal.
			return StatusInfo.Normal;

		case TraceEventType.Warning:
			return StatusInfo.Warning;

		case TraceEventType.Critical:
		case TraceEventType.Error:
			// Critical and Error share one status level.
			return StatusInfo.Error;

		default:
			return StatusInfo.Unknown;
		}
	}
}
}
