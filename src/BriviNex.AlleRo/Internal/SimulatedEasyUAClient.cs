using System.Collections;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.Internal;

// ReSharper disable ExceptionNotThrown

/// <summary>
/// A simulated implementation of <see cref="IEasyUAClient"/>.
/// </summary>
[Designable]
[DisplayName("Simulated AlleRo Client")]
[InheritTesters(false)]
[Instances(typeof(SimulatedEasyUAClient))]
[ComVisible(false)]
[ToolboxItem(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public partial class SimulatedEasyUAClient
	: NotifyingWidget, IEasyUAClient
{
	#region Construction

	/// <summary>
	/// Creates an instance of the component.
	/// </summary>
	/// ------------------------------------------------------------------------------------------------
	/// <remarks>
	/// Usage of this constructor is not recommended in general - the component is not designed to be used
	/// outside of its interface implementation paths.
	/// This constructor is only intended for internal purposes, such as testing.
	/// </remarks>
	// ReSharper restore ExceptionNotDocumented

	public SimulatedEasyUAClient()
	{
	}

	/// <summary>
	/// Creates an instance of the component, given its container.
	/// </summary>
	/// <param name="container">Container in which to put the new instance.</param>
	/// <exception cref="ArgumentNullException">
	/// Argument <paramref name="container"/> has to be non-null.
	/// </exception>
	// ReSharper restore ExceptionNotDocumented
	public SimulatedEasyUAClient([NotNull] IContainer container)
	{
		// Validated before the container takes ownership, so a null container fails without side
		// effects.
		Always.RequiresNotNull(container, nameof(container));

		// The container takes this instance as a component and governs its lifetime from then on.
		container.Add(this);
	}

	/// <summary>
	/// Creates an instance of the widget, given an existing instance.
	/// </summary>
	/// <param name="client">The given instance to initialize from.</param>
	// ReSharper restore ExceptionNotDocumented
	public SimulatedEasyUAClient([NotNull] SimulatedEasyUAClient client)
		: base(Always.PassThroughNonNull(client, nameof(client)))
	{
	}

	/// <exclude/>
	protected static void CheckException(Exception? exception)
	{
		// A null exception passes silently; any other is wrapped so callers only see UAException
		// with the inner exception kept.
		if (exception != null)
			throw new UAException(Resource1.SimulatedEasyUAClient_CheckException_Message, exception).SetErrorId("BriviNex.{E4CB47F6}");
	}

	/// <exclude/>
	[NotNull]
	protected static Exception CreateException([LocalizationRequired] [NotNull] string message)
	{
		// The message is required because the returned exception carries it with a BadOrFailure
		// status code.
		Always.RequiresNotNull(message, nameof(message));

		return new UAStatusCodeException(message, UAStatusCode.FromUASeverity(UASeverity.BadOrFailure));
	}

	/// <summary>
	/// Creates a copy of this object.
	/// </summary>
	/// <returns>The cloned object.</returns>
	public override object Clone()
	{
		// Copying goes through the copy constructor, which passes the source to the base; the
		// private collection fields are not assigned there, so the copy starts with their initial
		// empty values.
		return DeepClone();
	}

	#endregion // Construction

	#region Public properties

	[Description("Capacity of the event pull queue for data change notifications.")]
	[DisplayName("Pull Data Change Notification Queue Capacity")]
	[DefaultValue(0)]
	[PropertyBehavior(isSerializable: true)]
	public int PullDataChangeNotificationQueueCapacity
	{
		get { return _pullDataChangeNotificationQueueCapacity; }
		set
		{
			// Zero is allowed and is the default; negative capacities are rejected before the
			// field changes.
			Always.Requires(value >= 0, nameof(value));
			_pullDataChangeNotificationQueueCapacity = value;
		}
	}

	[Description("Capacity of the event pull queue for event notifications.")]
	[DisplayName("Pull Event Notification Queue Capacity")]
	[DefaultValue(0)]
	[PropertyBehavior(isSerializable: true)]
	public int PullEventNotificationQueueCapacity
	{
		get { return _pullEventNotificationQueueCapacity; }
		set
		{
			// Zero is allowed and is the default; negative capacities are rejected before the
			// field changes.
			Always.Requires(value >= 0, nameof(value));
			_pullEventNotificationQueueCapacity = value;
		}
	}

	#endregion // Public properties

	#region IEasyUAClient implementation

	/// <inheritdoc/>
	public UANodeElementCollectionResult[] BrowseMultiple(UABrowseArguments[] browseArgumentsArray)
	{
		// Both the array and every element must be non-null, as each element is dereferenced
		// below.
		Always.RequiresAllNotNull(browseArgumentsArray, nameof(browseArgumentsArray));

		var count = browseArgumentsArray.Length;
		// Results stay index-aligned with the arguments; an empty array yields an empty result
		// array.
		var results = new UANodeElementCollectionResult[count];
		for (var i = 0; i < count; i++)
		{
			var browseArguments = browseArgumentsArray[i];
			UANodeElementCollection nodeElementCollection;
			// Nodes in the sample namespace are treated as leaves with no children; any other
			// node, such as a root, lists every sample variable.
			if (browseArguments.NodeDescriptor.NodeId.NamespaceUriString == _namespaceUriString)
			{
				nodeElementCollection = UANodeElementCollection.Empty;
			}
			else
			{
				// The shared collection is handed out as-is rather than copied, so every result
				// from this instance holds the same collection object.
				nodeElementCollection = _nodeElements;
			}
			// The caller's State is carried into the result so it can match results to requests.
			results[i] = new UANodeElementCollectionResult(browseArguments.State, nodeElementCollection);
		}
		return results;
	}

	/// <inheritdoc/>
	public ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
	{
		// Arguments are still validated, so a null argument gives an argument error rather than
		// NotImplementedException.
		Always.RequiresAllNotNull(callArgumentsArray, nameof(callArgumentsArray));

		var exception = new NotImplementedException();
		exception.SetErrorId("BriviNex.{2652E3AB}");
		throw exception;
	}

	/// <inheritdoc/>
	public void ChangeMultipleMonitoredItemSubscriptions(EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
	{
		Always.RequiresAllNotNull(subscriptionChangeArgumentsArray, nameof(subscriptionChangeArgumentsArray));

		var exception = new NotImplementedException();
		exception.SetErrorId("BriviNex.{525C0215}");
		throw exception;
	}

	// Discovery ---------------------------------------------------------------

	/// <inheritdoc/>
	public UADiscoveryElementCollection Discover(UADiscoveryQuery discoveryQuery)
	{
		Always.RequiresNotNull(discoveryQuery, nameof(discoveryQuery));

		// Type patterns are tested in order; a query of any other type falls to
		// NotSupportedException.
		switch (discoveryQuery)
		{
			case UALocalApplicationDiscoveryQuery localApplicationDiscoveryQuery:
				return DiscoverLocalApplications(localApplicationDiscoveryQuery);
			case UANetworkServerDiscoveryQuery networkServerDiscoveryQuery:
				return DiscoverNetworkServers(networkServerDiscoveryQuery);
			case UAGlobalApplicationDiscoveryQuery networkApplicationDiscoveryQuery:
				return DiscoverGlobalApplications(networkApplicationDiscoveryQuery);
			default:
				{
					var exception = new NotSupportedException();
					exception.SetErrorId("BriviNex.{2F86615F}");
					throw exception;
				}
		}
	}

	// Monitored item subscriptions support ------------------------------------

	/// <inheritdoc/>
	public EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
	{
		var exception = new NotImplementedException();
		exception.SetErrorId("BriviNex.{4D51F507}");
		throw exception;
	}

	/// <inheritdoc/>
	public EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
	{
		var exception = new NotImplementedException();
		exception.SetErrorId("BriviNex.{EB40B080}");
		throw exception;
	}

	/// <inheritdoc/>
	public bool IsKnownMonitoredItemSubscriptionHandle(int handle)
	{
		var exception = new NotImplementedException();
		exception.SetErrorId("BriviNex.{18FEA6D0}");
		throw exception;
	}

	// Pull methods

	/// <inheritdoc/>
	/// ------------------------------------------------------------------------------------------------
	/// <exception cref="ArgumentOutOfRangeException">
	/// Argument <paramref name="maximumCount"/> should not be less than 1.
	/// </exception>
	/// <exception cref="ArgumentOutOfRangeException">
	/// Argument <paramref name="millisecondsTimeout"/> should not be less than -1.
	/// </exception>
	[Throws(typeof(ArgumentOutOfRangeException))]
	public EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(
		[ValueLimits(1, int.MaxValue)] int maximumCount,
		[ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
	{
		// Arguments are checked first, so invalid values raise ArgumentOutOfRangeException before
		// the unsupported operation is reported.
		Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
		Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

		var exception = new NotSupportedException();
		exception.SetErrorId("BriviNex.{D7752732}");
		throw exception;
	}

	/// <inheritdoc/>
	/// ------------------------------------------------------------------------------------------------
	/// <exception cref="ArgumentOutOfRangeException">
	/// Argument <paramref name="maximumCount"/> should not be less than 1.
	/// </exception>
	/// <exception cref="ArgumentOutOfRangeException">
	/// Argument <paramref name="millisecondsTimeout"/> should not be less than -1.
	/// </exception>
	[Throws(typeof(ArgumentOutOfRangeException))]
	public EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(
		[ValueLimits(1, int.MaxValue)] int maximumCount,
		[ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
	{
		// Arguments are checked first, so invalid values raise ArgumentOutOfRangeException before
		// the unsupported operation is reported.
		Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
		Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

		var exception = new NotSupportedException();
		exception.SetErrorId("BriviNex.{42F7BEB4}");
		throw exception;
	}

	/// <inheritdoc/>
	public UAAttributeDataResult[] ReadMultiple(
		UAReadArguments[] readArgumentsArray)
	{
		Always.RequiresAllNotNull(readArgumentsArray, nameof(readArgumentsArray));

		var exception = new NotImplementedException();
		exception.SetErrorId("BriviNex.{0E5846DA}");
		throw exception;
	}

	/// <inheritdoc/>
	public int[] SubscribeMultipleMonitoredItems(EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
	{
		Always.RequiresAllNotNull(monitoredItemArgumentsArray, nameof(monitoredItemArgumentsArray));

		var exception = new NotImplementedException();
		exception.SetErrorId("BriviNex.{D7106938}");
		throw exception;
	}

	/// <inheritdoc/>
	public void UnsubscribeMultipleMonitoredItems(IEnumerable<int> handlesToUnsubscribe)
	{
		Always.RequiresNotNull(handlesToUnsubscribe, nameof(handlesToUnsubscribe));

		var exception = new NotImplementedException();
		exception.SetErrorId("BriviNex.{1A5D401A}");
		throw exception;
	}

	/// <inheritdoc/>
	public void UnsubscribeAllMonitoredItems()
	{
	}

	/// <inheritdoc/>
	public UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
	{
		Always.RequiresAllNotNull(writeArgumentsArray, nameof(writeArgumentsArray));

		var exception = new NotImplementedException();
		exception.SetErrorId("BriviNex.{D35EFC1F}");
		throw exception;
	}

	#endregion // IEasyUAClient implementation

	#region Public events

	/// <summary>
	/// Raised for every significant data change in a subscribed OPC monitored item.
	/// </summary>
	/// <seealso cref="EasyUADataChangeNotificationEventHandler"/>
	/// <seealso cref="EasyUADataChangeNotificationEventArgs"/>
	/// <remarks>
	/// The set of subscribed OPC monitored item can be controlled by calling
	/// either <see cref="SubscribeMonitoredItems"/> or <see cref="UnsubscribeMonitoredItems"/> methods.
	/// The argument that arrives with the event notification
	/// contains the values of the data change, along with its cause and the timestamp.
	/// </remarks>
	[Description("Raised for every significant data change in a subscribed OPC monitored item.")]
	[DisplayName("Data Change Notification")]
	[field: NonSerialized]
	public event EasyUADataChangeNotificationEventHandler? DataChangeNotification;

	/// <summary>
	/// Raised when a failure in the eventing infrastructure occurs.
	/// </summary>
	/// <seealso cref="BriviNex.BaseLib.FailureEventHandler"/>
	/// <seealso cref="BriviNex.BaseLib.FailureEventArgs"/>
	/// <remarks>
	/// Exceptions thrown from event handlers of this event will go unrecognized.
	/// </remarks>
	[Description("Raised when a failure in the eventing infrastructure occurs.")]
	[DisplayName("Eventing Failure")]
	[field: NonSerialized]
	public event FailureEventHandler? EventingFailure;

	/// <summary>
	/// Raised for every event generated by a subscribed OPC monitored item.
	/// </summary>
	/// <seealso cref="EasyUAEventNotificationEventHandler"/>
	/// <seealso cref="EasyUAEventNotificationEventArgs"/>
	/// <remarks>
	/// The set of subscribed OPC monitored items can be controlled by calling
	/// either <see cref="SubscribeMonitoredItems"/> or <see cref="UnsubscribeMonitoredItems"/> methods.
	/// The argument that arrives with the event notification
	/// contains data about the event, along with its timestamp.
	/// </remarks>
	[Description("Raised for every event generated by a subscribed OPC monitored item.")]
	[DisplayName("Event Notification")]
	[field: NonSerialized]
	public event EasyUAEventNotificationEventHandler? EventNotification;

	#endregion // Public events

	#region IServiceProvider implementation

	/// <exclude/>
	object? IServiceProvider.GetService([NotNull] Type serviceType)
	{
		Always.RequiresNotNull(serviceType, nameof(serviceType));

		#region Own service
		#region Early exit for the own interface

		// Only IEasyUAClient is served; every other service type returns null.
		if (serviceType == typeof(IEasyUAClient))
		{
			return this;
		}

		#endregion // Early exit for the own interface
		#endregion // (this) widget service
		#region Base service
		#endregion // Base service
		#region Null service

		return null;

		#endregion
	}

	#endregion // IServiceProvider implementation

	#region ValueEquals

	/// <exclude/>
	protected bool ValueEquals([NotNull] SimulatedEasyUAClient other)
	{
		Always.RequiresNotNull(other, nameof(other));

		// Identity short-circuits the element-by-element collection comparisons.
		if (ReferenceEquals(other, this))
			return true;

		// Elements are compared in order, so the same elements in a different order make the
		// instances unequal; the pull queue capacities are not compared.
		return base.ValueEquals(other) &&
			_discoveryElements.SequenceEqual(other._discoveryElements) &&
			_namespaceUriString == other._namespaceUriString &&
			_nodeElements.SequenceEqual(other._nodeElements);
	}

	#endregion // ValueEquals

	#region Backing members

	[ItemNotNull]
	[NotNull]
	// ReSharper disable once FieldCanBeMadeReadOnly.Local
	private UADiscoveryElementCollection _discoveryElements = [];

	private int _pullDataChangeNotificationQueueCapacity;

	private int _pullEventNotificationQueueCapacity;

	[NotNull]
	[ValueDomain(typeof(UANamespaceUriStringValueDomain))]
	// ReSharper disable once FieldCanBeMadeReadOnly.Local
	private string _namespaceUriString = "";

	[ItemNotNull]
	[NotNull]
	// ReSharper disable once FieldCanBeMadeReadOnly.Local
	private UANodeElementCollection _nodeElements = [];

	#endregion // Backing members

	#region Utilities

	/// <exclude/>
	[NotNull]
	private SimulatedEasyUAClient DeepClone()
	{
		return new SimulatedEasyUAClient(this);
	}

	// Discovery helpers -------------------------------------------------------

	/// <exclude/>
	[ItemNotNull]
	[NotNull]
	private UADiscoveryElementCollection DiscoverGlobalApplications(
		[NotNull] UAGlobalApplicationDiscoveryQuery globalApplicationDiscoveryQuery)
	{
		var exception = new NotImplementedException();
		exception.SetErrorId("BriviNex.{0A38B6D8}");
		throw exception;
	}

	/// <exclude/>
	[ItemNotNull]
	[NotNull]
	private UADiscoveryElementCollection DiscoverLocalApplications(
		[NotNull] UALocalApplicationDiscoveryQuery localApplicationDiscoveryQuery)
	{
		// Only a query naming a host is served; a null or empty host throws
		// NotImplementedException.
		if (!string.IsNullOrEmpty(localApplicationDiscoveryQuery.DiscoveryHost))
		{
			var results = new UADiscoveryElementCollection();
			foreach (var element in _discoveryElements)
			{
				// Each element is copied before its URI is rewritten, so the stored placeholder
				// URIs stay unchanged for later queries.
				var newElement = new UADiscoveryElement(element)
				{
					DiscoveryUriString = element.DiscoveryUriString.Replace("{discoveryHost}", localApplicationDiscoveryQuery.DiscoveryHost),
				};
				results.AddNew(newElement);
			}
			return results;
		}

		{
			var exception = new NotImplementedException();
			exception.SetErrorId("BriviNex.{DC34DA6D}");
			throw exception;
		}
	}

	/// <exclude/>
	[ItemNotNull]
	[NotNull]
	private UADiscoveryElementCollection DiscoverNetworkServers(
		[NotNull] UANetworkServerDiscoveryQuery networkServerDiscoveryQuery)
	{
		var exception = new NotImplementedException();
		exception.SetErrorId("BriviNex.{C4DEC638}");
		throw exception;
	}

	#endregion // Utilities

	#region Invariant

	/// <summary>
	/// Empty because this class keeps no cross-field rules of its own; value ranges are enforced in
	/// the property setters.
	/// </summary>
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	#endregion // Invariant
}

// ReSharper enable ExceptionNotThrown
