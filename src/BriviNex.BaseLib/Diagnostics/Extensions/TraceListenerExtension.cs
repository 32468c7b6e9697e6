using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;


namespace BriviNex.BaseLib.Diagnostics.Extensions
{
/// <summary>
///     Extensions to the <see cref="TraceListener"/> class.
/// </summary>
[ComVisible(false)]
public static class TraceListenerExtension
{
	/// <summary>
	///     Gets the user-defined attributes supported by this listener.
	/// </summary>
	[ItemNotNull]
	[CanBeNull]
	public static string[] GetSupportedAttributes([NotNull] this TraceListener traceListener)
	{
		// second assignment to stop a Resharper warning unnecessary cast
		var localTraceListener = Always.PassThroughNonNull(traceListener, nameof(traceListener));
		// GetSupportedAttributes is protected on TraceListener, so it is called through
		// reflection; the result is null when the listener does not override it.
		return (string[])GetSupportAttributesMethodInfo.Invoke(localTraceListener, null);
	}

	/// <summary>
	///     Replays a list of <see cref="TraceEntry"/> structures.
	/// </summary>
	/// <remarks>
	///     <para>
	///         This method clears timing information from the replayed records, thus preventing from creating
	///         new timing information related to the time of replaying.
	///     </para>
	/// </remarks>
	/// <param name="traceListener">
	///     A listener to send to
	/// </param>
	/// <param name="traceEntries">
	///     A list of trace entries to send.
	/// </param>
	public static void ReplayFrom ([NotNull] this TraceListener traceListener,
		[ItemNotNull] [NotNull] IEnumerable<TraceEntry> traceEntries)
	{
		Always.RequiresNotNull(traceListener, nameof(traceListener));
		Always.RequiresNotNull(traceEntries, nameof(traceEntries));

		// Entries are sent in enumeration order, so a lazy sequence is enumerated only once here.
		traceEntries.ForAll(entry => entry.OutputTo(traceListener));
	}

	/// <summary>
	///     Sets the user-defined attributes supported by this listener.
	/// </summary>
	/// <param name="traceListener">
	///     A trace listener.
	/// </param>
	/// <param name="attributeDictionary">
	///     A set of user-defined attributes.
	/// </param>
	[Throws(typeof(ConfigurationErrorsException))]
	public static void SetAttributes([NotNull] this TraceListener traceListener,
		[NotNull] [ElementsCanBeNull] Dictionary<string, string> attributeDictionary)
	{
		Always.RequiresNotNull(traceListener, nameof(traceListener));
		Always.RequiresNotNull(attributeDictionary, nameof(attributeDictionary));

		// This is what we want: clear the attributes, and then add the whole dictionary to them.
		//
		// However, because of a .NET bug:
		// (1) Attributes.Clear() has no effect (BUG #1)
		// (2) Attributes.AddRange() throws exception if the value is null, although it should not (BUG #2)
		// (3) Because of Attributes.Clear() having no effect, Attributes.Remove(), had we used it, has no effect either
		//
		// Hence the following code:

		traceListener.Attributes.Clear(); // has no effect (BUG #1)

		// Insert a.k.a. AddRange, but passing null does not throw exception (BUG #2)
		foreach (var keyValuePair in attributeDictionary)
		{
			// Each key is set through the indexer instead of AddRange, because AddRange throws on
			// null values; an existing key is overwritten and keys absent from the dictionary stay
			// in place.
			traceListener.Attributes[keyValuePair.Key] = keyValuePair.Value;
		}

		// DelimitedListTraceListener keeps its delimiter in its own property, so a "delimiter"
		// entry is also copied there to take effect.
		if (traceListener is DelimitedListTraceListener delimitedListTraceListener &&
			attributeDictionary.TryGetValue("delimiter", out var delimiter))
		{
			delimitedListTraceListener.Delimiter = delimiter;
		}
	}

	/// <summary>
	///     .NET Reflection information: The term "GetSupportedAttributes" as a <see cref="MethodInfo"/>.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly MethodInfo GetSupportAttributesMethodInfo =
		typeof(TraceListener).GetMethod("GetSupportedAttributes", BindingFlags.NonPublic | BindingFlags.Instance);
}
}
