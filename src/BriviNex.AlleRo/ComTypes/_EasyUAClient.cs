/*
 * Declares the COM-visible contract of a client object for OPC UA servers, covering browsing the
 * address space, reading and writing attributes, calling methods, discovering servers, and
 * managing monitored-item subscriptions. The single subscribe methods return integer handles, and
 * the change, lookup and unsubscribe members take those same integers. Subscription notifications
 * can be taken off pull queues with the Pull members, and the capacities of those queues are
 * properties here. Bulk operations come in pairs: an array form that takes an object and returns
 * object[], and a list form that takes an IList, returns an _ElasticVector and is marked
 * VBScriptCompatible(false). The As* members derive specialized clients from the same object.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets.ComTypes;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AlarmsAndConditions.ComTypes;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Gds.ComTypes;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.InformationModel.ComTypes;
using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.ComTypes
{

    // --------------------
    // The EasyUAClient object is the main object that allows simple access to OPC Unified Architecture servers.
    // --------------------
    [ComVisible(true)]
    [Guid("910344C0-F2A0-42D2-A65E-F3800437F52A")]
    [InterfaceKind(ComInterfaceKind.ClassInterface)]
    [CLSCompliant(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Description("The EasyUAClient object is the main object that allows simple access to OPC Unified Architecture servers.")]
    [MembersFrom(typeof(_NotifyingWidget))]
    public interface _EasyUAClient
    {
        /// <summary>
        /// The new modifier re-declares the System.Object members on the interface itself, so COM
        /// callers, who reach the object through interface members, can call ToString, Equals,
        /// GetHashCode and GetType through this interface.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        new string ToString();

        /// <summary>
        /// Equals accepts any object, null included, and is declared separately from ValueEquals
        /// further down.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        new bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Hash codes belong with Equals: objects that are equal under Equals must return the same
        /// hash code, so the two must be kept consistent when either is implemented.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();

        /// <summary>
        /// GetType is annotated both CanBeNull and ThrowsNothing, so callers going through this
        /// interface must allow for a null Type even though no exception is declared.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        new Type GetType();

        /// <summary>
        /// DispId(0) is the dispatch identifier COM reserves for an object's default member, so
        /// DisplayString is what a late-bound caller gets when it uses the object as a plain value;
        /// ImplementedThrough links it to Object.ToString, while the property's own annotation
        /// allows null.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// The getter is annotated NotNull while the setter accepts null, so by contract reading
        /// CustomReference yields a string even after null has been assigned.
        /// </summary>
        [NotNull]
        string CustomReference
        {
            [Description("Can be used to distinguish otherwise equal widgets.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Clone returns a plain object, so callers must cast or query the result to the client
        /// interface they need.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// GetService declares ArgumentNullException for a null serviceType. GetServiceByName below
        /// accepts a null name, and both are annotated as possibly returning null.
        /// </summary>
        [CanBeNull]
        [Description("Gets the service object of the specified type.")]
        [Throws(typeof(ArgumentNullException))]
        object GetService([NotNull] Type serviceType);

        [CanBeNull]
        [Description("Gets the service object of the specified type, given by type name.")]
        object GetServiceByName([CanBeNull] string serviceTypeName);

        /// <summary>
        /// ValueEquals accepts any object, null included, and returns a bool; it is a separate
        /// member from the Equals re-declaration above.
        /// </summary>
        [Description("Determines whether this instance has the same value as a given other instance.")]
        bool ValueEquals([CanBeNull] object other);


        /// <summary>
        /// NotificationQueueCapacity, NotificationQueueIdleTimeToSleep and QueueNotifications are
        /// plain int and bool properties with no limits or thrown exceptions declared, unlike the
        /// pull-queue capacities further down.
        /// </summary>
        int NotificationQueueCapacity
        {
            [Description("Capacity of the notification queue.")]
            get;
            set;
        }

        int NotificationQueueIdleTimeToSleep
        {
            [Description("The idle time before the internal thread executing the queued notifications is stopped (in milliseconds).")]
            get;
            set;
        }

        /// <summary>
        /// QueueNotifications switches queued delivery on or off, and the capacity and idle-time
        /// properties above describe the queue and the thread that delivery uses.
        /// </summary>
        bool QueueNotifications
        {
            [Description("Determines whether the component will deliver all notifications backs in a queued manner.")]
            get;
            set;
        }

        /// <summary>
        /// AliasProvider is typed as another COM interface from the aliasing namespace; its value
        /// is annotated NotNull, but no exception is declared for assigning null.
        /// </summary>
        [NotNull]
        BriviNex.BaseLib.Aliasing.ComTypes._AliasProvider AliasProvider
        {
            [Description("The alias provider to be used for resolving aliases by this component.")]
            get;
            set;
        }

        /// <summary>
        /// Assigning null to InstanceParameters is declared invalid and is listed with
        /// ArgumentNullException, so callers must change the existing parameters object or assign a
        /// new non-null one.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        EasyUAClientInstanceParameters InstanceParameters
        {
            [Description("Contains parameters that influence the behavior of just this instance of the component.")]
            get;
            set;
        }

        /// <summary>
        /// Isolated pairs with IsolatedParameters below. That property holds the parameters used
        /// when the instance is isolated and, like InstanceParameters, lists null with
        /// ArgumentNullException.
        /// </summary>
        bool Isolated
        {
            [Description("Specifies that the EasyUAClient object instance works with an \"isolated\" connection to the OPC-UA server.")]
            get;
            set;
        }

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        EasyUAClientAdaptableParameters IsolatedParameters
        {
            [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
            get;
            set;
        }

        /// <summary>
        /// LicenseInfo is read-only; the dictionary itself is annotated never null, but its values
        /// may be null, so callers must check each field's value.
        /// </summary>
        [NotNull]
        [ElementsCanBeNull]
        StringObjectDictionary LicenseInfo
        {
            [Description("Provides dictionary of license data fields and their values.")]
            get;
        }

        /// <summary>
        /// The declared range runs from 0 to int.MaxValue. Of the sample values, int.MinValue and
        /// -1 fall below the lower bound and are listed with ArgumentOutOfRangeException. The two
        /// bounds themselves, 0 and int.MaxValue, appear among the valid values, so zero is an
        /// accepted capacity.
        /// </summary>
        [ValueLimits(0, int.MaxValue)]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        int PullDataChangeNotificationQueueCapacity
        {
            [Description("Capacity of the event pull queue for data change notifications.")]
            get;
            // Only the setter declares ArgumentOutOfRangeException, so reading the capacity is not
            // declared to throw.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// Uses the same limits and sample values as the data-change pull capacity, but it is a
        /// separate property, so the event pull queue is sized independently.
        /// </summary>
        [ValueLimits(0, int.MaxValue)]
        [PropertyBehavior(true)]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(int.MaxValue)]
        int PullEventNotificationQueueCapacity
        {
            [Description("Capacity of the event pull queue for event notifications.")]
            get;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// The four As* methods each return a non-null object of a different client interface,
        /// covering alarms and conditions, certificate management, global discovery and
        /// publish-subscribe.
        /// </summary>
        [Description("Derives an OPC UA alarms and conditions client object from the current client object.")]
        [NotNull]
        _EasyUAAlarmsAndConditionsClient AsAlarmsAndConditionsClient();

        [Description("Derives an OPC UA certificate management client object from the current client object.")]
        [NotNull]
        _EasyUACertificateManagementClient AsCertificateManagementClient();

        [Description("Derives an OPC UA global discovery client object from the current client object.")]
        [NotNull]
        _EasyUAGlobalDiscoveryClient AsGlobalDiscoveryClient();

        [Description("Derives an OPC UA publish-subscribe client object from the current client object.")]
        [NotNull]
        _EasyUAPublishSubscribeClient AsPublishSubscribeClient();

        /// <summary>
        /// The Browse* shortcuts share one shape: an endpoint descriptor string whose domain is
        /// UAEndpointDescriptorStringValueDomain, plus a node descriptor string for the starting
        /// node. Both strings may be null by annotation, and each shortcut returns a non-null
        /// UANodeElementCollection with non-null items.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Description("Browses the data nodes, specifying an endpoint descriptor, and a starting Node Id.")]
        UANodeElementCollection BrowseDataNodes([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

        [ItemNotNull]
        [NotNull]
        [Description("Browses the Data Variables, specifying an endpoint descriptor, and a starting Node Id.")]
        UANodeElementCollection BrowseDataVariables([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

        [ItemNotNull]
        [NotNull]
        [Description("Browses the EventSources, specifying an endpoint descriptor, and a starting Node Id.")]
        UANodeElementCollection BrowseEventSources([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

        /// <summary>
        /// BrowseList is the IList counterpart of BrowseMultiple below. It is marked
        /// VBScriptCompatible(false), while BrowseMultiple takes its arguments as a single object.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        [VBScriptCompatible(false)]
        [Description("Browses the nodes in server's address space, returning a list. Starts from the specified node, and returns information about child nodes found.")]
        _ElasticVector BrowseList([ItemNotNull][NotNull] System.Collections.IList browseNodesArgumentsList);

        [ItemNotNull]
        [NotNull]
        [Description("Browses the Methods, specifying an endpoint descriptor, and a starting Node Id.")]
        UANodeElementCollection BrowseMethods([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

        /// <summary>
        /// The arguments array is typed object, not as a typed array, so this signature does not
        /// fix its element type; the result is an object array whose entries are annotated
        /// non-null.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Description("Browses multiples nodes in server's address space. Starts from the specified nodes, and returns information about child nodes found.")]
        object[] BrowseMultiple([NotNull] object browseNodesArgumentsArray);

        /// <summary>
        /// Browse is the general form: the endpoint, node and browse parameters are all typed
        /// object and annotated NotNull, whereas the Browse* shortcuts take strings and accept
        /// null.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Description("Browses the nodes in server's address space. Starts from the specified node, and returns information about child nodes found.")]
        UANodeElementCollection Browse([NotNull] object endpointDescriptor, [NotNull] object nodeDescriptor, [NotNull] object browseParameters);

        [ItemNotNull]
        [NotNull]
        [Description("Browses the Notifiers, specifying an endpoint descriptor, and a starting Node Id.")]
        UANodeElementCollection BrowseNotifiers([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

        [ItemNotNull]
        [NotNull]
        [Description("Browses the Objects, specifying an endpoint descriptor, and a starting Node Id.")]
        UANodeElementCollection BrowseObjects([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

        [ItemNotNull]
        [NotNull]
        [Description("Browses the Properties, specifying an endpoint descriptor, and a starting Node Id.")]
        UANodeElementCollection BrowseProperties([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

        [ItemNotNull]
        [NotNull]
        [Description("Browses the Variables, specifying an endpoint descriptor, and a starting Node Id.")]
        UANodeElementCollection BrowseVariables([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

        /// <summary>
        /// inputArguments must not be null, but inputTypeCodes may be; the returned array is
        /// non-null, yet any of its items may be null.
        /// </summary>
        [ItemCanBeNull]
        [NotNull]
        [Description("Calls a method with specified input arguments, using an endpoint descriptor and an object node Id.")]
        object[] CallMethod([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string objectNodeDescriptorString, [CanBeNull] string methodNodeDescriptorString, [NotNull] object inputArguments, [CanBeNull] object inputTypeCodes);

        /// <summary>
        /// Unlike the other list forms in this interface, CallMethodList marks its returned
        /// elements ElementsCanBeNull, so callers must check every element of the vector.
        /// </summary>
        [ElementsCanBeNull]
        [NotNull]
        [VBScriptCompatible(false)]
        [Description("Calls multiple methods, using list of argument objects as an input.")]
        _ElasticVector CallMethodList([ItemNotNull][NotNull] System.Collections.IList callArgumentsList);

        /// <summary>
        /// CallMultipleMethods, by contrast, annotates the items of its returned array as non-null.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Description("Calls multiple methods, using array of argument objects as an input.")]
        object[] CallMultipleMethods([NotNull] object callArgumentsArray);

        /// <summary>
        /// handle has the int type that SubscribeDataChange and SubscribeEvent return.
        /// samplingInterval is limited to the range -1 through int.MaxValue, and the method
        /// declares ArgumentOutOfRangeException, for example for -2.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Description("Changes parameters of a subscription. Specify the handle, and a new sampling interval.")]
        void ChangeMonitoredItemSubscription(int handle, [ValueLimits(-1, int.MaxValue)] int samplingInterval);

        /// <summary>
        /// Returns nothing, so no per-item results come back; the same holds for
        /// ChangeMultipleMonitoredItemSubscriptions below.
        /// </summary>
        [VBScriptCompatible(false)]
        [Description("Changes parameters of multiple subscriptions, specifying a list of objects containing all necessary arguments.")]
        void ChangeMonitoredItemSubscriptionList([ItemNotNull][NotNull] System.Collections.IList subscriptionChangeArgumentsList);

        [Description("Changes parameters of multiple subscriptions, specifying an array of objects containing all necessary arguments.")]
        void ChangeMultipleMonitoredItemSubscriptions([NotNull] object subscriptionChangeArgumentsArray);

        /// <summary>
        /// Discover takes a query typed object that must not be null, whereas DiscoverLocalServers
        /// and DiscoverNetworkServers below take a discovery host string that may be null.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Description("Discovers available OPC-UA applications and returns information about them, using the specified discovery query.")]
        UADiscoveryElementCollection Discover([NotNull] object discoveryQuery);

        [ItemNotNull]
        [NotNull]
        [Description("Discovers available OPC-UA servers and returns information about them, using the specified discovery host.")]
        UADiscoveryElementCollection DiscoverLocalServers([CanBeNull] string discoveryHost);

        [ItemNotNull]
        [NotNull]
        [Description("Discovers available OPC-UA servers on the network and returns information about them, using the specified discovery host, and specifying the capabilities that the servers must have.")]
        UADiscoveryElementCollection DiscoverNetworkServers([CanBeNull] object serverCapabilityFilter, [CanBeNull] string discoveryHost);

        /// <summary>
        /// FindLocalApplications takes the URI strings as one object-typed array, and
        /// UAApplicationTypes filters the results by application type.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Description("Discovers available OPC-UA applications and returns information about them, using the specified discovery URI strings and filtering by specified application types.")]
        UADiscoveryElementCollection FindLocalApplications([NotNull] object discoveryUriStringArray, UAApplicationTypes applicationTypes);

        /// <summary>
        /// No exception is declared here for a handle that is not known;
        /// IsKnownMonitoredItemSubscriptionHandle below reports whether a handle is known.
        /// </summary>
        [NotNull]
        [Description("Obtains parameters of certain monitored item subscription.")]
        EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle);

        /// <summary>
        /// Returns a non-null dictionary with non-null elements and is the all-at-once counterpart
        /// of GetMonitoredItemArguments.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        [Description("Obtains information about all monitored item subscriptions on this EasyUAClient object.")]
        EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary();

        [Description("Determines whether the given monitored item subscription handle is known to this client.")]
        bool IsKnownMonitoredItemSubscriptionHandle(int handle);

        /// <summary>
        /// The result is annotated CanBeNull, so callers must handle a null return. The timeout
        /// limit runs from -1 to int.MaxValue, and ArgumentOutOfRangeException is declared, for
        /// example for -2.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Description("Attempts to pull an OPC data change notification subscribed to by the SubscribeMultipleMonitoredItems or SubscribeDataChange method.")]
        EasyUADataChangeNotificationEventArgs PullDataChangeNotification([ValueLimits(-1, int.MaxValue)] int millisecondsTimeout);

        /// <summary>
        /// maximumCount must be at least 1, so 0 is outside its declared range. The returned vector
        /// may itself be null, but when one is returned it holds no null elements.
        /// </summary>
        [CanBeNull]
        [ElementsNotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Description("Attempts to pull multiple OPC data change notifications subscribed to by the SubscribeMultipleMonitoredItems or SubscribeDataChange method, returning a list.")]
        _ElasticVector PullDataChangeNotificationList([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout);

        /// <summary>
        /// Event counterpart of PullDataChangeNotification, with the same timeout range, the same
        /// declared exception and a result that may be null.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Description("Attempts to pull an OPC event notification subscribed to by the SubscribeMultipleMonitoredItems or SubscribeEvent method.")]
        EasyUAEventNotificationEventArgs PullEventNotification([ValueLimits(-1, int.MaxValue)] int millisecondsTimeout);

        [CanBeNull]
        [ElementsNotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Description("Attempts to pull multiple OPC event notifications subscribed to by the SubscribeMultipleMonitoredItems or SubscribeEvent method, returning a list.")]
        _ElasticVector PullEventNotificationList([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout);

        /// <summary>
        /// Array forms of the multiple pulls. They have the same count and timeout limits as the
        /// list forms and return an object array that may be null but holds no null items.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [ItemNotNull]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Description("Attempts to pull multiple OPC data change notifications subscribed to by the SubscribeMultipleMonitoredItems or SubscribeDataChange method.")]
        object[] PullMultipleDataChangeNotifications([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout);

        [CanBeNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [ItemNotNull]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Description("Attempts to pull multiple OPC event notifications subscribed to by the SubscribeMultipleMonitoredItems or SubscribeEvent method.")]
        object[] PullMultipleEventNotifications([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout);

        /// <summary>
        /// Both global-discovery members take a GDS endpoint descriptor string that may be null;
        /// DiscoverGlobalApplications also requires a non-null filter, typed object.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Description("Globally discovers OPC-UA applications that meet the specified filters and returns information about them, using the specified GDS endpoint.")]
        UADiscoveryElementCollection DiscoverGlobalApplications([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string gdsEndpointDescriptorString, [NotNull] object queryApplicationsFilter);

        [ItemNotNull]
        [NotNull]
        [Description("Globally discovers OPC-UA servers that meet the specified filters and returns information about them, using the specified GDS endpoint.")]
        UADiscoveryElementCollection DiscoverGlobalServers([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string gdsEndpointDescriptorString);

        /// <summary>
        /// Read returns non-null UAAttributeData, whereas ReadValue below returns only the value,
        /// as an object that may be null.
        /// </summary>
        [NotNull]
        [Description("Reads data of a node's Value attribute, using an endpoint descriptor and a node Id.")]
        UAAttributeData Read([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

        [ElementsNotNull]
        [NotNull]
        [VBScriptCompatible(false)]
        [Description("Reads multiple attributes, using list of argument objects as an input.")]
        _ElasticVector ReadList([ItemNotNull][NotNull] System.Collections.IList readArgumentsList);

        /// <summary>
        /// ReadMultiple and ReadMultipleValues both take their arguments as one object-typed array
        /// and return object arrays of non-null entries; ReadMultipleValues is the value-only
        /// counterpart.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Description("Reads multiple attributes, using array of argument objects as an input.")]
        object[] ReadMultiple([NotNull] object readArgumentsArray);

        [ItemNotNull]
        [NotNull]
        [Description("Reads values of multiple attributes, using array of argument objects as an input.")]
        object[] ReadMultipleValues([NotNull] object readArgumentsArray);

        [CanBeNull]
        [Description("Reads an attribute's value using an endpoint descriptor and a node Id.")]
        object ReadValue([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

        /// <summary>
        /// List counterpart of ReadMultipleValues; it returns a non-null vector of non-null
        /// elements and is marked VBScriptCompatible(false).
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        [VBScriptCompatible(false)]
        [Description("Reads values of multiple attributes, using list of argument objects as an input.")]
        _ElasticVector ReadValueList([ItemNotNull][NotNull] System.Collections.IList readArgumentsList);

        [Description("Sets the object properties back to their defaults.")]
        void Reset();

        /// <summary>
        /// Both single subscribe methods return an int handle, which is what the change, lookup and
        /// unsubscribe members take. samplingInterval has the same -1 lower limit as in
        /// ChangeMonitoredItemSubscription.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Description("Subscribe to a monitored item. Specify an endpoint descriptor, node id, and sampling interval.")]
        int SubscribeDataChange([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString, [ValueLimits(-1, int.MaxValue)] int samplingInterval);

        [Throws(typeof(ArgumentOutOfRangeException))]
        [Description("Subscribe to an event. Specify an endpoint descriptor, node id, and sampling interval.")]
        int SubscribeEvent([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString, [ValueLimits(-1, int.MaxValue)] int samplingInterval);

        /// <summary>
        /// The bulk subscribe forms return non-null results whose elements are typed only as object
        /// in this signature, unlike the int handle of the single subscribe methods.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        [VBScriptCompatible(false)]
        [Description("Subscribe to changes of multiple monitored items, using a list. The EasyUAClient.DataChangeNotification event is generated for each significant monitored item change.")]
        _ElasticVector SubscribeMonitoredItemList([ItemNotNull][NotNull] System.Collections.IList monitoredItemArgumentsList);

        [ItemNotNull]
        [NotNull]
        [Description("Subscribe to changes of multiple monitored items. The EasyUAClient.DataChangeNotification event is generated for each significant monitored item change.")]
        object[] SubscribeMultipleMonitoredItems([NotNull] object monitoredItemArgumentsArray);

        /// <summary>
        /// UnsubscribeAllMonitoredItems takes no handles, whereas the single, list and array forms
        /// below take integer handles.
        /// </summary>
        [Description("Unsubscribe from changes of all monitored items.")]
        void UnsubscribeAllMonitoredItems();

        [Description("Unsubscribe from changes of a particular monitored item.")]
        void UnsubscribeMonitoredItem(int handle);

        [VBScriptCompatible(false)]
        [Description("Unsubscribe from changes of multiple monitored items, specifying a list of integer handles.")]
        void UnsubscribeMonitoredItemList([ItemNotNull][NotNull] System.Collections.IList handlesToUnsubscribeList);

        [Description("Unsubscribe from changes of multiple monitored items, specifying an array of integer handles.")]
        void UnsubscribeMultipleMonitoredItems([NotNull] object handlesToUnsubscribeArray);

        /// <summary>
        /// Write takes attribute data as a non-null object, whereas WriteValue below takes a bare
        /// value that may itself be null.
        /// </summary>
        [Description("Writes data into a Value attribute of a node, using an endpoint descriptor and a node Id.")]
        void Write([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString, [NotNull] object attributeData);

        [ElementsNotNull]
        [NotNull]
        [VBScriptCompatible(false)]
        [Description("Writes data into multiple attributes, using list of argument objects as an input.")]
        _ElasticVector WriteList([ItemNotNull][NotNull] System.Collections.IList writeArgumentsList);

        [ItemNotNull]
        [NotNull]
        [Description("Writes data into multiple attributes, using array of argument objects as an input.")]
        object[] WriteMultiple([NotNull] object writeArgumentsArray);

        /// <summary>
        /// WriteMultipleValues takes value arguments, not full attribute data, as one object-typed
        /// array and returns an object array of non-null entries.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Description("Writes values into multiple attributes, using array of argument objects as an input (status codes and timestamps are not written).")]
        object[] WriteMultipleValues([NotNull] object writeValueArgumentsArray);

        [Description("Writes value into a Value attribute of a node, using an endpoint descriptor and a node Id.")]
        void WriteValue([CanBeNull][ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString, [CanBeNull] object value);

        /// <summary>
        /// List counterpart of WriteMultipleValues; like the other list forms here, it returns a
        /// non-null vector of non-null elements and is marked VBScriptCompatible(false).
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        [VBScriptCompatible(false)]
        [Description("Writes values into multiple attributes, using list of argument objects as an input (status codes and timestamps are not written).")]
        _ElasticVector WriteValueList([ItemNotNull][NotNull] System.Collections.IList writeValueArgumentsList);
    }
}
