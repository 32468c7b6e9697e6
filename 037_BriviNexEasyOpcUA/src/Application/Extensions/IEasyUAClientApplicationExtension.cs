/*
 * Offers an internal extension method that turns an existing client application into a tracing one
 * by wrapping it in TracingEasyUAClientApplication, which callers can then use wherever an
 * IEasyUAClientApplication is expected.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AttributeServices;
using BriviNex.EasyOpc.UA.Application.Implementation;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.References;
using BriviNex.EasyOpc.UA.Subscriptions;

namespace BriviNex.EasyOpc.UA.Application.Extensions
{
	/// <summary>
	/// <see cref="IEasyUAClientApplication"/> extensions.
	/// </summary>
	/// <threadsafety static="true" instance="true"/>
	[ComVisible(false)]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification =
		"Many methods allowed.")]
	public static class IEasyUAClientApplicationExtension
	{
		#region Auxiliary methods & properties

		/// <summary>
		/// Returns a wrapper rather than altering the given instance, so only calls made through
		/// the returned object pass through the tracing layer.
		/// </summary>
		[NotNull]
		internal static IEasyUAClientApplication Trace([NotNull] this IEasyUAClientApplication clientApplication)
		{
			// Each call builds a new wrapper, so calling Trace on an already traced application
			// nests a second tracing layer instead of reusing the first.
			return new TracingEasyUAClientApplication(Check.PassThroughNonNull(clientApplication, "clientApplication"));
		}

		#endregion // Auxiliary methods & properties
	}
}
