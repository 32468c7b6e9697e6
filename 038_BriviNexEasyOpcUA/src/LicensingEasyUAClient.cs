using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;
#region Used Namespaces

using System.Diagnostics.Contracts;

#endregion

namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// A component that wraps another <see cref="IEasyUAClient"/>
	/// implementation with license checking facility.
	/// </summary>
	/// <seealso cref="EnqueuingEasyUAClient"/>
	/// <seealso cref="DelegatingEasyUAClient"/>
	/// <remarks noformat="true">
	/// <para>
	/// Normally, you will rarely have to use this component directly.
	/// </para>
	/// </remarks>
	[ComVisible(false)]
	[Designable(false)]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	public class LicensingEasyUAClient : DelegatingEasyUAClient, ILicensed
	{
		#region Private constants and static fields

		/// <summary>
		/// This error code is attached to every licence failure, both the thrown UAException and
		/// the per-element results, so callers can tell licence failures apart from server errors.
		/// </summary>
		private const int ErrorCode = -1;

		/// <summary>
		/// Name of the licensed option.
		/// </summary>
		private const string OptionName = "EasyUAClient";

		[NotNull]
		private static readonly CommonLicensing Licensing;

		#endregion

		#region Constructors and Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="baseClient">The client that is to perform the actual work.</param>
		/// <param name="instance">The component whose license is to be checked.</param>
		/// <param name="namedCaller">The caller that will be reported in the license check.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public LicensingEasyUAClient([NotNull] IEasyUAClient baseClient, [NotNull] IEasyUAClient instance,
			[NotNull] INamedCaller namedCaller)
			: base(baseClient)
		{
			// All three arguments are required; each operation dereferences Instance and
			// NamedCaller without further checks.
			ContractUtils.RequiresNotNull(baseClient, "baseClient");
			ContractUtils.RequiresNotNull(instance, "instance");
			ContractUtils.RequiresNotNull(namedCaller, "namedCaller");

			// Instance is the component whose licence is checked; it may differ from baseClient,
			// which performs the actual work. Both, along with NamedCaller, are set only here and
			// must stay non-null under the object invariant.
			Instance = instance;
			// CallerName from this object is reported with each licence check, so it is read on
			// every operation rather than cached.
			NamedCaller = namedCaller;
		}

		#endregion

		#region Class invariant

		/// <summary>Class invariant.</summary>
		[ContractInvariantMethod]
		[UsedImplicitly]
		private static void ClassInvariant()
		{
			// ReSharper disable InvocationIsSkipped
			Contract.Invariant(Licensing != null);
			// ReSharper restore InvocationIsSkipped
		}

		#endregion

		#region Private Methods

		[NotNull]
		private static EasyUADataChangeNotificationEventArgs InvalidateEventArgs(
			[NotNull] EasyUADataChangeNotificationEventArgs eventArgs, [NotNull] Exception exception)
		{
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
			ContractUtils.RequiresNotNull(exception, "exception");
			ContractUtils.EnsuresNotNullResult<EasyUADataChangeNotificationEventArgs>();
			// ReSharper disable once AssignNullToNotNullAttribute
			return null;
		}

		[NotNull]
		private static EasyUAEventNotificationEventArgs InvalidateEventArgs(
			[NotNull] EasyUAEventNotificationEventArgs eventArgs, [NotNull] Exception exception)
		{
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
			ContractUtils.RequiresNotNull(exception, "exception");
			ContractUtils.EnsuresNotNullResult<EasyUAEventNotificationEventArgs>();
			// ReSharper disable once AssignNullToNotNullAttribute
			return null;
		}

		[NotNull]
		private static EasyUAMonitoredItemChangedEventArgs InvalidateEventArgs(
			[NotNull] EasyUAMonitoredItemChangedEventArgs eventArgs, [NotNull] Exception exception)
		{
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
			ContractUtils.RequiresNotNull(exception, "exception");
			ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemChangedEventArgs>();
			// ReSharper disable once AssignNullToNotNullAttribute
			return null;
		}

		private static void LicensingOnValid([NotNull] object sender, [NotNull] EventArgs eventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters",
			MessageId =
			"BriviNex.EasyOpc.UA.Diagnostics.EasyUAClientEventSource.LicensingCheckInvalid(System.String)")]
		private static void LicensingOnInvalid([NotNull] object sender,
			[NotNull] FailureEventArgs failureEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(failureEventArgs, "failureEventArgs");
			// The failure arguments passed here must carry the exception that made the licence
			// invalid.
			Contract.Requires<ArgumentException>((failureEventArgs == null) || (failureEventArgs.Exception != null));
		}

		#endregion

		#region Overridden ILicensed Members

		/// <summary>Returns a set of license fields and their values.</summary>
		/// <remarks>
		/// <para>
		/// Overridden from the <see cref="ILicensed"/> interface.
		/// </para>
		/// </remarks>
		[Description("Provides dictionary of license data fields and their values.")]
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public StringObjectDictionary LicenseInfo
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<StringObjectDictionary>();
				return null;
			}
		}

		#endregion

		#region Overridden DelegatingEasyUAClient Members

		[NotNull]
		public IEasyUAClient Instance { get; private set; }

		[NotNull]
		public INamedCaller NamedCaller { get; private set; }

		/// <summary>
		/// Performs a user-oriented UA address space browse.
		/// </summary>
		/// <param name="endpointDescriptor">The descriptor of the server. This descriptor object specifies a concrete UA
		/// server to connect to; all ID fields must be specified.</param>
		/// <param name="nodeDescriptor">Descriptor of the UA node to browse; or null if browsing from UA Objects.</param>
		/// <param name="browseParameters">Parameters for browsing.</param>
		/// <returns>Returns the node elements that were browsed; one element
		/// representing the browsed node itself, and, if the node was organizational, successive levels
		/// of node elements representing the children of the node, recursively.</returns>
		public override UANodeElementCollection BrowseNodes(UAEndpointDescriptor endpointDescriptor,
			UANodeDescriptor nodeDescriptor, UABrowseParameters browseParameters)
		{
			Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
			if (exception != null)
			{
				// Browsing returns a single collection, so there is no per-element result that
				// could hold the failure. An invalid licence is therefore thrown as a UAException,
				// and the base browse is never reached.
				throw UAException.Create(ErrorCode, exception);
			}
			return base.BrowseNodes(endpointDescriptor, nodeDescriptor, browseParameters);
		}

		/// <summary>Calls multiple server methods.</summary>
		/// <param name="callArgumentsArray">Array of method call arguments.</param>
		/// <returns>Array of results of the individual method calls.</returns>
		public override ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
		{
			Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
			if (exception != null)
			{
				// Method calls do not throw on an invalid licence. Instead, each call gets one
				// result carrying the licence exception and ErrorCode, with the caller's State
				// copied through. The returned array therefore always has the same length and
				// order as the input; for example, three call arguments give three failed results.
				return callArgumentsArray.Select(
					arguments => new ValueArrayResult(arguments.State, exception, ErrorCode)).ToArray();
			}
			return base.CallMultipleMethods(callArgumentsArray);
		}

		/// <summary>
		/// Discovers the applications present at the given discovery host.
		/// </summary>
		/// <param name="discoveryHost">The host part of the discovery endpoint URI.</param>
		/// <param name="applicationTypes">Types of applications to return in the result.</param>
		/// <returns>Collection of discovered applications.</returns>
		public override UAApplicationElementCollection DiscoverApplications(string discoveryHost,
			UAApplicationTypes applicationTypes)
		{
			Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
			// Discovery has no per-element result either, so an invalid licence throws here and
			// the base discovery is not called.
			if (exception != null) throw UAException.Create(ErrorCode, exception);
			return base.DiscoverApplications(discoveryHost, applicationTypes);
		}

		/// <summary>
		/// Finds the applications registered at the given discovery URLs.
		/// </summary>
		/// <param name="discoveryUriStringArray">Discovery URLs.</param>
		/// <param name="applicationTypes">Types of applications to return in the result.</param>
		/// <returns>Collection of discovered applications.</returns>
		public override UAApplicationElementCollection FindApplications(string[] discoveryUriStringArray,
			UAApplicationTypes applicationTypes)
		{
			Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
			// FindApplications follows the same rule as DiscoverApplications: it throws before any
			// discovery URL is contacted.
			if (exception != null) throw UAException.Create(ErrorCode, exception);
			return base.FindApplications(discoveryUriStringArray, applicationTypes);
		}

		/// <summary>Reads multiple attributes, providing maximum flexibility.</summary>
		/// <param name="readArgumentsArray">Array of UA read arguments.</param>
		/// <returns>Array of attribute data read.</returns>
		/// <remarks>
		/// <para>
		/// The <see cref="UAReadArguments.State"/>
		/// fields of elements of <paramref name="readArgumentsArray"/> will be reflected in the respective
		/// members of the returned array.
		/// </para>
		/// </remarks>
		public override UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
		{
			Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
			if (exception != null)
			{
				// Reads fail per element, like CallMultipleMethods. Each result keeps the State of
				// its read argument, so callers can match results to requests by index or by
				// State. An empty input array gives an empty result.
				return
					readArgumentsArray.Select(
						arguments => new UAAttributeDataResult(arguments.State, exception, ErrorCode)).ToArray();
			}
			return base.ReadMultiple(readArgumentsArray);
		}

		/// <summary>Writes multiple attributes.</summary>
		/// <param name="writeArgumentsArray">Array of write arguments, each element specifying
		/// a write operation on a single attribute.</param>
		/// <returns>Array of write results.</returns>
		public override UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
		{
			Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
			if (exception != null)
			{
				// Writes fail per element as well. Each result carries the licence exception and
				// ErrorCode together with the State of its write argument, in input order.
				return
					writeArgumentsArray.Select(
						arguments => new UAWriteResult(arguments.State, exception, ErrorCode)).ToArray();
			}
			return base.WriteMultiple(writeArgumentsArray);
		}

		/// <summary>Returns an object that provides the specified service.</summary>
		/// <param name="serviceType">The object that specifies the type of service object to get.</param>
		/// <returns>A service object of type <paramref name="serviceType"/>. -or- A null reference
		/// if there is no service object of type <paramref name="serviceType"/>.</returns>
		/// <remarks>
		/// Overrides the <see cref="DelegatingEasyUAClient.GetService"/> method to incorporate the services provided
		/// directly by this component.
		/// </remarks>
		protected override object GetService(Type serviceType)
		{
			// ReSharper disable once InvertIf
			if (serviceType == typeof(ILicensed))
			{
				// Exposes the licence information through the service lookup, so callers can find
				// it even when this client is wrapped by other delegating clients. All other
				// service types fall through to the base client chain.
				return this;
			}
			// Services this component does not provide are resolved by the delegating base.
			return base.GetService(serviceType);
		}

		/// <summary>
		/// Un-delegate (or augment) the data change notification.
		/// </summary>
		/// <param name="eventArgs">The event arguments.</param>
		/// <returns>Undelegated event arguments.</returns>
		protected override EasyUADataChangeNotificationEventArgs Undelegate(
			EasyUADataChangeNotificationEventArgs eventArgs)
		{
			eventArgs = base.Undelegate(eventArgs);
			// The undelegation runs before the licence check so that the invalidation step always
			// receives the arguments in the form callers would see, not the wrapped form from the
			// base client.
			Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
			// The licence is checked for every notification, after the base class has undelegated
			// it, so a licence that becomes invalid while a subscription is running also affects
			// notifications that are already flowing.
			if (exception != null)
			{
				eventArgs = InvalidateEventArgs(eventArgs, exception);
			}
			return eventArgs;
		}

		/// <summary>
		/// Un-delegate (or augment) the event notification.
		/// </summary>
		/// <param name="eventArgs">The event arguments.</param>
		/// <returns>Undelegated event arguments.</returns>
		protected override EasyUAEventNotificationEventArgs Undelegate(EasyUAEventNotificationEventArgs eventArgs)
		{
			eventArgs = base.Undelegate(eventArgs);
			Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
			if (exception != null)
			{
				eventArgs = InvalidateEventArgs(eventArgs, exception);
			}
			return eventArgs;
		}

		/// <summary>
		/// Un-delegate (or augment) the monitored item changed event.
		/// </summary>
		/// <param name="eventArgs">The event arguments.</param>
		/// <returns>Undelegated event arguments.</returns>
		protected override EasyUAMonitoredItemChangedEventArgs Undelegate(
			EasyUAMonitoredItemChangedEventArgs eventArgs)
		{
			eventArgs = base.Undelegate(eventArgs);
			// Monitored item changes get the same per-notification licence check as data change
			// and event notifications, so they stay consistent with the other two Undelegate
			// overrides.
			Exception exception = Licensing.CheckLicenseValidity(Instance, NamedCaller.CallerName);
			if (exception != null)
			{
				eventArgs = InvalidateEventArgs(eventArgs, exception);
			}
			return eventArgs;
		}

		#endregion

		#region Object invariant

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// ReSharper disable InvocationIsSkipped
			Contract.Invariant(Instance != null);
			Contract.Invariant(NamedCaller != null);
			// ReSharper restore InvocationIsSkipped
		}

		#endregion
	}
}
