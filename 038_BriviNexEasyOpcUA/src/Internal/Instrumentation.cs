/*
 * Defines trace switches for the UA toolkit as static BooleanSwitch fields. Each switch reads its
 * value from application configuration under the given name and falls back to the default value
 * string when none is set.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;


namespace BriviNex.EasyOpc.UA.Internal
{
internal static class Instrumentation
{
	/// <summary>
	/// Only TraceSelectEndpointSwitch takes this default; TraceSdkSwitch passes its own literal.
	/// </summary>
	public const string DebugSwitchValue = "0";  // "0" -> off, "1" -> on

	[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
	[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
	[ComVisible(false)]
	public static class Toolkit
	{
		//
		// Code contracts
		//

		[ContractInvariantMethod]
		[UsedImplicitly]
		private static void ClassInvariant()
		{
			Contract.Invariant(TraceSelectEndpointSwitch != null, null, "TraceSelectEndpointSwitch != null");
			Contract.Invariant(TraceSdkSwitch != null, null, "TraceSdkSwitch != null");
		}

		//
		// Public statics
		//

		[NotNull]
		public static readonly BooleanSwitch TraceSelectEndpointSwitch = new BooleanSwitch(
			"BriviNex.UA.Toolkit.TraceSelectEndpoint", "Trace endpoint selection.", DebugSwitchValue);

		/// <summary>
		/// This switch defaults to on through its literal "1" rather than DebugSwitchValue, and its
		/// description text is the same as the other switch's.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
		public static readonly BooleanSwitch TraceSdkSwitch = new BooleanSwitch(
			"BriviNex.UA.Toolkit.TraceSdk", "Trace endpoint selection.", "1");
	}
}
}
