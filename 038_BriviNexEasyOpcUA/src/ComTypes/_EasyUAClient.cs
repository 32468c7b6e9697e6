/*
 * Declares the COM-visible contract through which native code drives the EasyUAClient component,
 * covering browsing and discovery, reads, writes, method calls, and monitored-item subscriptions
 * that are consumed by polling. Subscribe calls return int handles, and the change, query and
 * unsubscribe members take those handles back. Notifications from subscriptions are drained
 * through the Pull methods, whose queues are sized by the three capacity properties. Single-item
 * members take descriptor strings and batch members take loosely typed object arrays by ref, so
 * COM callers, who have no generics or overloads, can reach every operation. The fixed Guid
 * identifies the interface to native clients, and its member contracts come from
 * _EasyUAClientContract.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets.ComTypes;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <remarks>A .NET interface used when creating an instance of <see cref="BriviNex.EasyOpc.UA.ComTypes.EasyUAClient"/> from native code. It is not usually needed when using the component from .NET environment.</remarks>
    [System.CLSCompliant(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [ComVisible(true)]
    [Guid("910344C0-F2A0-42D2-A65E-F3800437F52A")]
    [InterfaceKind(ComInterfaceKind.ImplementationCut)]
    [MembersFrom(typeof(_NotifyingWidget))]
    [System.Diagnostics.Contracts.ContractClass(typeof(_EasyUAClientContract))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient")]
    [Description("The EasyUAClient object is the main object that allows simple access to OPC Unified Architecture servers.")]
    public interface _EasyUAClient
    {
        /// <summary>
        /// Redeclared so that COM callers, who cannot reach System.Object members through this
        /// interface, can get the runtime type. An implementing class can satisfy it with the
        /// inherited Object.GetType. The CA1716 suppression covers the name's clash with the Visual
        /// Basic GetType keyword.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull]
        System.Type GetType();

        /// <summary>
        /// DispId 0 makes DisplayString the default member for late-bound COM callers, so a client
        /// that uses the object where a plain value is expected gets this string. It may be null.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// The annotations differ by accessor: the setter accepts null but the getter promises a
        /// non-null string. An implementation therefore has to turn a null assignment into some
        /// non-null value, and readers need no null check.
        /// </summary>
        [NotNull]
        string CustomReference
        {
            [Description("Can be used to distinguish otherwise equal widgets.")]
            get;
            [CanBeNull]
            set;
        }

        #region "Clonable" implementation

        /// <summary>
        /// Typed as object, so .NET callers must cast the copy to the concrete client type before
        /// using its members.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        #endregion

        #region EasyUAClientBase implementation


        /// <summary>
        /// InvalidValue lists null as an invalid assignment paired with ArgumentNullException.
        /// Together with NotNull, this means the property can be read without a null check and a
        /// null set is expected to throw. Replace the parameters object rather than clearing it.
        /// </summary>
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        EasyUAInstanceParameters InstanceParameters
        {
            [Description("Contains parameters that influence the behavior of just this instance of the component.")]
            get;
            set;
        }

        /// <summary>
        /// Pairs with IsolatedParameters, which per its description applies when this instance
        /// works with an isolated connection.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient")]
        bool Isolated
        {
            [Description("Specifies that the EasyUAClient object instance works with an \"isolated\" connection to the OPC-UA server.")]
            get;
            set;
        }

        /// <summary>
        /// Same null rule as InstanceParameters: assigning null is listed as invalid with
        /// ArgumentNullException.
        /// </summary>
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        EasyUAAdaptableParameters IsolatedParameters
        {
            [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
            get;
            set;
        }

        /// <summary>
        /// There is no setter, so license data can only be inspected here, as a dictionary of field
        /// names and values.
        /// </summary>
        [NotNull]
        StringObjectDictionary LicenseInfo
        {
            [Description("Provides dictionary of license data fields and their values.")]
            get;
        }

        /// <summary>
        /// The ValidValue and InvalidValue attributes set the accepted range at zero through
        /// Int32.MaxValue. The values 0, 1, 2222, 33333333 and Int32.MaxValue are listed as valid,
        /// while -1 and Int32.MinValue are paired with ArgumentOutOfRangeException. So assigning -1
        /// is expected to throw rather than be clamped to 0, and 0 is an allowed capacity. This
        /// queue is the one that PullDataChangeNotification and PullMultipleDataChangeNotification
        /// drain.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof (ArgumentOutOfRangeException))]
        int PullDataChangeNotificationQueueCapacity
        {
            [Description("Capacity of the event pull queue for data change notifications.")]
            get;
            set;
        }

        /// <summary>
        /// Same non-negative range and sample values as the data change capacity. This one sizes
        /// the queue read by PullEventNotification and PullMultipleEventNotification.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof (ArgumentOutOfRangeException))]
        int PullEventNotificationQueueCapacity
        {
            [Description("Capacity of the event pull queue for event notifications.")]
            get;
            set;
        }

        /// <summary>
        /// Same range rule again, for the queue drained by PullServerConditionChanged and
        /// PullMultipleServerConditionChanged.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2222)]
        [ValidValue(33333333)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof (ArgumentOutOfRangeException))]
        int PullServerConditionChangedQueueCapacity
        {
            [Description("Capacity of the event pull queue for server condition changes.")]
            get;
            set;
        }

        /// <summary>
        /// Both descriptor strings may be null, unlike the object arguments of BrowseNodes. The
        /// result is promised non-null, so a browse that finds nothing still yields a collection.
        /// </summary>
        [Description("Browses the data nodes, specifying an endpoint descriptor, and a starting Node Id.")]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        UANodeElementCollection BrowseDataNodes([CanBeNull] string endpointDescriptorString,
            [CanBeNull] string nodeDescriptorString);

        /// <summary>
        /// Same descriptor pair and null annotations as BrowseDataNodes; per the description, only
        /// the kind of node reported differs.
        /// </summary>
        [Description("Browses the Data Variables, specifying an endpoint descriptor, and a starting Node Id.")]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        UANodeElementCollection BrowseDataVariables([CanBeNull] string endpointDescriptorString,
            [CanBeNull] string nodeDescriptorString);

        /// <summary>
        /// Same string shortcut shape as the other Browse members, limited to method nodes per the
        /// description.
        /// </summary>
        [Description("Browses the Methods, specifying an endpoint descriptor, and a starting Node Id.")]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        UANodeElementCollection BrowseMethods([CanBeNull] string endpointDescriptorString,
            [CanBeNull] string nodeDescriptorString);

        /// <summary>
        /// The general browse form. All three arguments are untyped, non-null objects, so COM
        /// callers can pass descriptor and parameter objects without typed signatures. COM
        /// interfaces carry no overloads, so each string shortcut around it needs its own name.
        /// </summary>
        [Description("Browses the nodes in server's address space. Starts from the specified node, and returns information about child nodes found.")]
        [NotNull]
        UANodeElementCollection BrowseNodes([NotNull] object endpointDescriptor, [NotNull] object nodeDescriptor, [NotNull] object browseParameters);

        /// <summary>
        /// String shortcut for object nodes; the null rules match BrowseDataNodes.
        /// </summary>
        [Description("Browses the Objects, specifying an endpoint descriptor, and a starting Node Id.")]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        UANodeElementCollection BrowseObjects([CanBeNull] string endpointDescriptorString,
            [CanBeNull] string nodeDescriptorString);

        /// <summary>
        /// String shortcut for property nodes; the null rules match BrowseDataNodes.
        /// </summary>
        [Description("Browses the Properties, specifying an endpoint descriptor, and a starting Node Id.")]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        UANodeElementCollection BrowseProperties([CanBeNull] string endpointDescriptorString,
            [CanBeNull] string nodeDescriptorString);

        /// <summary>
        /// String shortcut for variable nodes; the null rules match BrowseDataNodes.
        /// </summary>
        [Description("Browses the Variables, specifying an endpoint descriptor, and a starting Node Id.")]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        UANodeElementCollection BrowseVariables([CanBeNull] string endpointDescriptorString,
            [CanBeNull] string nodeDescriptorString);

        /// <summary>
        /// inputArguments and inputTypeCodes are passed by ref, which the two CA1045 suppressions
        /// cover using zero-based parameter indexes 3 and 4. The argument array must not be null,
        /// while the type-code array may be null. The method's outputs come back as the returned
        /// array, which is never null.
        /// </summary>
        [Description("Calls a method with specified input arguments, using an endpoint descriptor and an object node Id.")]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="3#")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="4#")]
        object[] CallMethod([CanBeNull] string endpointDescriptorString, [CanBeNull] string objectNodeDescriptorString,
            [CanBeNull] string methodNodeDescriptorString, [NotNull] ref object[] inputArguments,
            [CanBeNull] ref object[] inputTypeCodes);

        /// <summary>
        /// A ref object[] parameter marshals to COM as a pointer to a SAFEARRAY of VARIANTs, which
        /// is how native and script callers can hand over arrays. Each element is an untyped
        /// call-arguments object, and the returned array is non-null.
        /// </summary>
        [Description("Calls multiple methods, using array of argument objects as an input.")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#")]
        object[] CallMultipleMethods([NotNull] ref object[] callArgumentsArray);

        /// <summary>
        /// handle is the int that SubscribeDataChange or SubscribeEvent handed back. No range
        /// attribute constrains samplingInterval here.
        /// </summary>
        [Description("Changes parameters of a subscription. Specify the handle, and a new sampling interval.")]
        void ChangeMonitoredItemSubscription(int handle, int samplingInterval);

        /// <summary>
        /// Batch counterpart of ChangeMonitoredItemSubscription; each element carries its own
        /// handle and new parameters, so nothing is returned.
        /// </summary>
        [Description("Changes parameters of multiple subscriptions, specifying objects containing all necessary arguments.")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#")]
        void ChangeMultipleMonitoredItemSubscriptions([NotNull] ref object[] subscriptionChangeArgumentsArray);

        /// <summary>
        /// Takes the whole query as one untyped, non-null object. The other discovery members take
        /// a host string or a filter object instead.
        /// </summary>
        [Description("Discovers available OPC-UA applications and returns information about them, using the specified discovery query.")]
        [NotNull]
        UAApplicationElementCollection DiscoverApplications([NotNull] object discoveryQuery);

        /// <summary>
        /// discoveryHost may be null; the returned collection is never null.
        /// </summary>
        [Description("Discovers available OPC-UA servers and returns information about them, using the specified discovery host.")]
        [NotNull]
        UAApplicationElementCollection DiscoverServers([CanBeNull] string discoveryHost);

        /// <summary>
        /// Both the capability filter and the host may be null per the annotations.
        /// </summary>
        [Description("Discovers available OPC-UA servers on the network and returns information about them, using the specified discovery host, and specifying the capabilities that the servers must have.")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="1#")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        UAApplicationElementCollection DiscoverServersOnNetwork([CanBeNull] object serverCapabilityFilter, [CanBeNull] string discoveryHost);

        /// <summary>
        /// The URI list is a ref object array rather than string[] so that COM callers can pass a
        /// VARIANT array. applicationTypes restricts which kinds of application are returned.
        /// </summary>
        [Description("Discovers available OPC-UA applications and returns information about them, using the specified discovery URI strings and filtering by specified application types.")]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#")]
        UAApplicationElementCollection FindApplications([NotNull] ref object[] discoveryUriStringArray, UAApplicationTypes applicationTypes);

        /// <summary>
        /// handle selects one existing subscription; the result is promised non-null.
        /// </summary>
        [Description("Obtains parameters of certain monitored item subscription.")]
        [NotNull]
        EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle);

        /// <summary>
        /// Covers every monitored item subscription on this client at once, keyed in a dictionary
        /// instead of being looked up handle by handle.
        /// </summary>
        [Description("Obtains information about all monitored item subscriptions on this EasyUAClient object.")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient")]
        EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary();

        /// <summary>
        /// The null-allowed result matches the "attempts" wording: a call can come back without a
        /// notification, so callers must test for null. The queue is fed by subscriptions from
        /// SubscribeMultipleMonitoredItems or SubscribeDataChange, and its size is set by
        /// PullDataChangeNotificationQueueCapacity.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SubscribeMultipleMonitoredItems")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SubscribeDataChange")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SubscribeEvents")]
        [Description("Attempts to pull an OPC data change notification subscribed to by the SubscribeMultipleMonitoredItems or SubscribeDataChange method.")]
        [CanBeNull]
        EasyUADataChangeNotificationEventArgs PullDataChangeNotification(int millisecondsTimeout);

        /// <summary>
        /// Event counterpart of PullDataChangeNotification; the result may likewise be null and
        /// must be checked.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SubscribeMultipleMonitoredItems")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SubscribeEvent")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SubscribeEvents")]
        [Description("Attempts to pull an OPC event notification subscribed to by the SubscribeMultipleMonitoredItems or SubscribeEvent method.")]
        [CanBeNull]
        EasyUAEventNotificationEventArgs PullEventNotification(int millisecondsTimeout);

        /// <summary>
        /// Batch pull that returns an object array which may itself be null, so test the array
        /// before its elements. EditorBrowsable Advanced hides it from default IntelliSense
        /// listings.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SubscribeMultipleMonitoredItems")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SubscribeDataChange")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SubscribeEvents")]
        [Description("Attempts to pull multiple OPC data change notifications subscribed to by the SubscribeMultipleMonitoredItems or SubscribeDataChange method.")]
        [CanBeNull]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        object[] PullMultipleDataChangeNotification(int millisecondsTimeout);

        /// <summary>
        /// Batch event pull with the same null rule on the returned array as the data change form.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SubscribeMultipleMonitoredItems")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SubscribeEvent")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SubscribeEvents")]
        [Description("Attempts to pull multiple OPC event notifications subscribed to by the SubscribeMultipleMonitoredItems or SubscribeEvent method.")]
        [CanBeNull]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        object[] PullMultipleEventNotification(int millisecondsTimeout);

        /// <summary>
        /// Batch form of PullServerConditionChanged; the array may be null.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SubscribeEvents")]
        [Description("Attempts to pull multiple OPC server condition changed events.")]
        [CanBeNull]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        object[] PullMultipleServerConditionChanged(int millisecondsTimeout);

        /// <summary>
        /// Drains the server condition queue, which needs no Subscribe call of its own; a null
        /// result means nothing was pulled.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SubscribeEvents")]
        [Description("Attempts to pull an OPC server condition changed event.")]
        [CanBeNull]
        EasyUAServerConditionChangedEventArgs PullServerConditionChanged(int millisecondsTimeout);

        /// <summary>
        /// The GDS endpoint string may be null, but queryServersFilter must not be; the result
        /// collection is never null.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "gds")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="1#")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        [Description("Globally discovers OPC-UA servers that meet the specified filters and returns information about them, using the specified GDS endpoint.")]
        [NotNull]
        UAApplicationElementCollection QueryServers([CanBeNull] string gdsEndpointDescriptorString, [NotNull] object queryServersFilter);

        /// <summary>
        /// Returns the full attribute data object, never null. ReadValue returns only the value,
        /// which itself may be null.
        /// </summary>
        [Description("Reads data of a node's Value attribute, using an endpoint descriptor and a node Id.")]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        UAAttributeData Read([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

        /// <summary>
        /// One read-arguments object per element. The returned array is non-null and holds full
        /// attribute data, whereas ReadMultipleValues returns just values.
        /// </summary>
        [Description("Reads multiple attributes, using array of argument objects as an input.")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#")]
        object[] ReadMultiple([NotNull] ref object[] readArgumentsArray);

        /// <summary>
        /// Takes the same kind of argument array as ReadMultiple but returns values only.
        /// </summary>
        [Description("Reads values of multiple attributes, using array of argument objects as an input.")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#")]
        object[] ReadMultipleValues([NotNull] ref object[] readArgumentsArray);

        /// <summary>
        /// A null result can be a legitimate node value, so it does not by itself mean the read
        /// failed.
        /// </summary>
        [Description("Reads an attribute's value using an endpoint descriptor and a node Id.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        object ReadValue([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString);

        /// <summary>
        /// Returns the int handle that ChangeMonitoredItemSubscription, GetMonitoredItemArguments
        /// and UnsubscribeMonitoredItem take. Its notifications are drained through the data change
        /// pull methods.
        /// </summary>
        [Description("Subscribe to a monitored item. Specify an endpoint descriptor, node id, and sampling interval.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        int SubscribeDataChange([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString,
            int samplingInterval);

        /// <summary>
        /// Event counterpart of SubscribeDataChange. The handle it returns feeds the same change
        /// and unsubscribe members, and its notifications arrive through the event pull methods.
        /// </summary>
        [Description("Subscribe to an event. Specify an endpoint descriptor, node id, and sampling interval.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        int SubscribeEvent([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString,
            int samplingInterval);

        /// <summary>
        /// Batch subscribe that takes one arguments object per monitored item and returns a
        /// non-null array. The description names the DataChangeNotification event as the push
        /// route, and the Pull methods give a polling route.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_EasyUAClient")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_DataChangeNotification")]
        [Description("Subscribe to changes of multiple monitored items. The EasyUAClient.DataChangeNotification event is generated for each significant monitored item change.")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#")]
        object[] SubscribeMultipleMonitoredItems([NotNull] ref object[] monitoredItemArgumentsArray);

        /// <summary>
        /// Removes every subscription on this client, so handles from earlier Subscribe calls
        /// should no longer be passed to the handle-based members.
        /// </summary>
        [Description("Unsubscribe from changes to all monitored items.")]
        void UnsubscribeAllMonitoredItems();

        /// <summary>
        /// handle is a value returned by a Subscribe call.
        /// </summary>
        [Description("Unsubscribe from changes of a particular monitored item.")]
        void UnsubscribeMonitoredItem(int handle);

        /// <summary>
        /// The handles arrive boxed in an object array so that COM callers can pass a VARIANT
        /// array.
        /// </summary>
        [Description("Unsubscribe from changes of multiple monitored items, specifying an array of integer handles.")]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#")]
        void UnsubscribeMultipleMonitoredItems([NotNull] ref object[] handlesToUnsubscribeArray);

        /// <summary>
        /// attributeData must be non-null, whereas WriteValue accepts a null value. Write carries
        /// full attribute data, while WriteValue carries the value alone.
        /// </summary>
        [Description("Writes data into a Value attribute of a node, using an endpoint descriptor and a node Id.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        void Write([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString,
            [NotNull] object attributeData);

        /// <summary>
        /// One write-arguments object per element; the non-null result array reports the outcome
        /// per write.
        /// </summary>
        [Description("Writes data into multiple attributes, using array of argument objects as an input.")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#")]
        object[] WriteMultiple([NotNull] ref object[] writeArgumentsArray);

        /// <summary>
        /// Writes values only, with status codes and timestamps left out, unlike WriteMultiple.
        /// </summary>
        [Description("Writes values into multiple attributes, using array of argument objects as an input (status codes and timestamps are not written).")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId="0#")]
        object[] WriteMultipleValues([NotNull] ref object[] writeValueArgumentsArray);

        /// <summary>
        /// value may be null, which distinguishes it from Write, whose attributeData argument must
        /// be non-null.
        /// </summary>
        [Description("Writes value into a Value attribute of a node, using an endpoint descriptor and a node Id.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        void WriteValue([CanBeNull] string endpointDescriptorString, [CanBeNull] string nodeDescriptorString,
            [CanBeNull] object value);

        #endregion
    }
}
