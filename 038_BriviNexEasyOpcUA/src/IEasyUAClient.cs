using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;
using Composition = BriviNex.BaseLib.Composition;
using Testing = BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.UA
{
#region Delegates

/// <summary>
/// Represents methods that are called when OPC monitored item change callbacks are called.
/// OBSOLETE: Will be eventually removed. Use EasyUADataChangeNotificationEventHandler instead.
/// </summary>
[Obsolete("OBSOLETE: Will be eventually removed. Use EasyUADataChangeNotificationEventHandler instead.")]
[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
[ComVisible(false)]
public delegate void EasyUAMonitoredItemChangedEventHandler(
	[NotNull] object sender, [NotNull] EasyUAMonitoredItemChangedEventArgs e);


/// <summary>
/// Represents methods that are called when OPC data change notification callbacks are called.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
[ComVisible(false)]
public delegate void EasyUADataChangeNotificationEventHandler(
	[NotNull] object sender, [NotNull] EasyUADataChangeNotificationEventArgs e);

/// <summary>
/// Represents methods that are called when OPC event notification callbacks are called.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
[ComVisible(false)]
public delegate void EasyUAEventNotificationEventHandler(
	[NotNull] object sender, [NotNull] EasyUAEventNotificationEventArgs e);

/// <summary>
/// Represents methods that are called when OPC server condition changed callbacks are called.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances")]
[ComVisible(false)]
public delegate void EasyUAServerConditionChangedEventHandler(
	[NotNull] object sender, [NotNull] EasyUAServerConditionChangedEventArgs e);

#endregion Delegates

#region Contracts

#region IEasyUAClient ContractClass

/// <summary>
/// Provides access to the OPC-UA client operations.
/// </summary>
[ServiceContract(Namespace = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA",
	SessionMode = SessionMode.Required)]
[DeliveryRequirements(RequireOrderedDelivery = true)]
[ComVisible(false)]
[ContractClass(typeof(IEasyUAClientContract))]
public interface IEasyUAClient : System.IServiceProvider
{
	//
	// Methods
	//

	/// <summary>
	/// Browses an OPC-UA node.
	/// </summary>
	[OperationContract]
	[NotNull]
	UANodeElementCollection BrowseNodes([NotNull] UAEndpointDescriptor endpointDescriptor,
		[NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UABrowseParameters browseParameters);

	/// <summary>
	/// Calls multiple OPC-UA methods on potentially different servers in one operation.
	/// </summary>
	[OperationContract]
	[NotNull]
	ValueArrayResult[] CallMultipleMethods([NotNull] UACallArguments[] callArgumentsArray);

	/// <summary>
	/// Changes multiple OPC-UA monitored item subscriptions on potentially different servers in one operation.
	/// </summary>
	[OperationContract]
	void ChangeMultipleMonitoredItemSubscriptions(
		[NotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray);

	/// <summary>
	/// Discovers OPC-UA applications on a Discovery server endpoint.
	/// </summary>
	[OperationContract]
	[NotNull]
	UAApplicationElementCollection DiscoverApplications([NotNull] UADiscoveryQuery discoveryQuery);

	/// <summary>
	/// Gets OPC monitored item arguments that the monitored item was subscribed with,
	/// for a given OPC monitored item handle.
	/// </summary>
	[OperationContract]
	[NotNull]
	EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle);

	/// <summary>
	/// Gets a dictionary of OPC monitored item arguments that currently subscribed OPC monitored items
	/// were subscribed with, indexed by OPC monitored item handles.
	/// </summary>
	[OperationContract]
	[NotNull]
	[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
	EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary();

	/// <summary>
	/// Attempts to pull an OPC data change notification subscribed to by the SubscribeMultipleMonitoredItems
	/// or SubscribeDataChange method.
	/// </summary>
	[Description(
		"Attempts to pull an OPC data change notification subscribed to by the " +
			"SubscribeMultipleMonitoredItems or SubscribeDataChange method.")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeMultipleMonitoredItems")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeDataChange")]
	[OperationContract]
	[CanBeNull]
	EasyUADataChangeNotificationEventArgs PullDataChangeNotification(int millisecondsTimeout);

	/// <summary>
	/// Attempts to pull an OPC event notification subscribed to by the SubscribeMultipleMonitoredItems
	/// or SubscribeEvent method.
	/// </summary>
	[Description(
		"Attempts to pull an OPC event notification subscribed to by the " +
			"SubscribeMultipleMonitoredItems or SubscribeEvent method.")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeMultipleMonitoredItems")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeEvent")]
	[OperationContract]
	[CanBeNull]
	EasyUAEventNotificationEventArgs PullEventNotification(int millisecondsTimeout);

	/// <summary>
	/// Attempts to pull multiple OPC data change notifications
	/// subscribed to by the SubscribeMultipleMonitoredItems or SubscribeDataChange method.
	/// </summary>
	[Description(
		"Attempts to pull multiple OPC data change notifications " +
			"subscribed to by the SubscribeMultipleMonitoredItems or SubscribeDataChange method.")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeMultipleMonitoredItems")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeDataChange")]
	[OperationContract]
	[CanBeNull]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(int millisecondsTimeout);

	/// <summary>
	/// Attempts to pull multiple OPC event notifications subscribed to by the SubscribeMultipleMonitoredItems
	/// or SubscribeEvent method.
	/// </summary>
	[Description(
		"Attempts to pull multiple OPC event notifications subscribed to by the " +
			"SubscribeMultipleMonitoredItems or SubscribeEvent method.")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeMultipleMonitoredItems")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeEvent")]
	[OperationContract]
	[CanBeNull]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(int millisecondsTimeout);

	/// <summary>
	/// Attempts to pull multiple OPC server condition changed events.
	/// </summary>
	[Description(
		"Attempts to pull multiple OPC server condition changed events.")]
	[OperationContract]
	[CanBeNull]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	EasyUAServerConditionChangedEventArgs[] PullMultipleServerConditionChanges(int millisecondsTimeout);

	/// <summary>
	/// Attempts to pull an OPC server condition changed event.
	/// </summary>
	[Description(
		"Attempts to pull an OPC server condition changed event.")]
	[OperationContract]
	[CanBeNull]
	EasyUAServerConditionChangedEventArgs PullServerConditionChanged(int millisecondsTimeout);

	/// <summary>
	/// Reads multiple OPC-UA attributes at once from potentially different servers,
	/// in the order the arguments are received.
	/// </summary>
	[OperationContract]
	[NotNull]
	UAAttributeDataResult[] ReadMultiple([NotNull] UAReadArguments[] readArgumentsArray);

	/// <summary>
	/// Subscribes to multiple OPC monitored items with the specified arguments.
	/// </summary>
	[OperationContract]
	[NotNull]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	int[] SubscribeMultipleMonitoredItems(
		[NotNull] EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray);

	/// <summary>
	/// Unsubscribes from multiple OPC monitored items, with specified OPC server handles.
	/// </summary>
	[OperationContract]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	void UnsubscribeMultipleMonitoredItems([NotNull] IEnumerable<int> handlesToUnsubscribe);

	/// <summary>
	/// Unsubscribes from all OPC monitored items.
	/// </summary>
	[OperationContract]
	void UnsubscribeAllMonitoredItems();

	/// <summary>
	/// Writes multiple OPC-UA attributes at once to potentially different servers,
	/// in the order the arguments are received.
	/// </summary>
	[OperationContract]
	[NotNull]
	UAWriteResult[] WriteMultiple([NotNull] UAWriteArguments[] writeArgumentsArray);

	//
	// Events
	//

	/// <summary>
	/// Raised for every significant change in a subscribed OPC monitored item.
	/// OBSOLETE: Will be eventually removed. Use DataChangeNotification instead.
	/// </summary>
	[Description("Raised for every significant change in a subscribed OPC monitored item.")]
	[Obsolete("OBSOLETE: Will be eventually removed. Use DataChangeNotification instead.")]
	event EasyUAMonitoredItemChangedEventHandler MonitoredItemChanged;

	/// <summary>
	/// Raised for every significant data change in a subscribed OPC monitored item.
	/// </summary>
	[Description("Raised for every significant data change in a subscribed OPC monitored item.")]
	event EasyUADataChangeNotificationEventHandler DataChangeNotification;

	/// <summary>
	/// Raised for every event generated by a subscribed OPC monitored item.
	/// </summary>
	[Description("Raised for every event generated by a subscribed OPC monitored item.")]
	event EasyUAEventNotificationEventHandler EventNotification;

	/// <summary>
	/// Raised for a change in the condition of an OPC server.
	/// </summary>
	[Description("Raised for a change in the condition of an OPC server.")]
	event EasyUAServerConditionChangedEventHandler ServerConditionChanged;
}
#endregion IEasyUAClient ContractClass

#region IEasyUAClientEnqueuing Contract Class

/// <summary>
/// Provides access to enqueuing for IEasyUAClient objects.
/// </summary>
[Description("Provides access to enqueuing for IEasyUAClient objects.")]
[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_IEasyUAClient")]
[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_enqueuing")]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing")]
[ContractClass(typeof(EasyUAClientEnqueuingContract))]
[ComVisible(false)]
[Composition.InterfaceCompositor(typeof(Internal.EasyUAClientEnqueuingCompositor))]
public interface IEasyUAClientEnqueuing
{
	//
	// Public properties
	//

	/// <summary>
	/// Capacity of the event pull queue for data change notifications.
	/// </summary>
	[Description("Capacity of the event pull queue for data change notifications.")]
	[DataMember]
	[Testing.ValidValue(0)]
	[Testing.ValidValue(1)]
	[Testing.ValidValue(2222)]
	[Testing.ValidValue(33333333)]
	[Testing.ValidValue(Int32.MaxValue)]
	[Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
	[Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
	[Testing.PropertyBehavior(true)]
	int PullDataChangeNotificationQueueCapacity { get; set; }

	/// <summary>
	/// Capacity of the event pull queue for event notifications.
	/// </summary>
	[Description("Capacity of the event pull queue for event notifications.")]
	[DataMember]
	[Testing.ValidValue(0)]
	[Testing.ValidValue(1)]
	[Testing.ValidValue(2222)]
	[Testing.ValidValue(33333333)]
	[Testing.ValidValue(Int32.MaxValue)]
	[Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
	[Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
	[Testing.PropertyBehavior(true)]
	int PullEventNotificationQueueCapacity { get; set; }

	/// <summary>
	/// Capacity of the event pull queue for server condition changes.
	/// </summary>
	[Description("Capacity of the event pull queue for server condition changes.")]
	[DataMember]
	[Testing.ValidValue(0)]
	[Testing.ValidValue(1)]
	[Testing.ValidValue(2222)]
	[Testing.ValidValue(33333333)]
	[Testing.ValidValue(Int32.MaxValue)]
	[Testing.InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
	[Testing.InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
	[Testing.PropertyBehavior(true)]
	int PullServerConditionChangedQueueCapacity { get; set; }
}
#endregion IEasyUAClientEnqueuing Contract Class

#endregion Contracts
}
