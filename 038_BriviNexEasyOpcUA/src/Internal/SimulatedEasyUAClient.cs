/*
 * Stands in for a real UA client in tests by answering discovery and browse calls from in-memory
 * collections, without contacting a server. DiscoverApplications picks a handler from the query's
 * runtime type; the local handler returns the stored application collection. BrowseNodes returns
 * either an empty collection or the stored node collection, depending on whether the requested
 * node's namespace matches the stored namespace string. The three fields are the state these
 * calls, ValueEquals and the invariant method all read. Every pull method throws
 * NotSupportedException, and CheckException and CreateException help derived types turn failures
 * into exceptions.
 */
namespace BriviNex.EasyOpc.UA.Internal
{

#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

#pragma warning restore 1591

#endregion

// ReSharper disable once RedundantNameQualifier
/// <summary>
/// Can be used as a replacement for methods of EasyUAClient in test environment.
/// </summary>
[SuppressMessage("BriviNex.Testing", "CX5505:ICloneableTesterOnICloneable")]
[BriviNex.BaseLib.Testing.Instances(typeof(BriviNex.EasyOpc.UA.Internal.SimulatedEasyUAClient))]
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
[ComVisible(false)]
[ToolboxItem(false)]
[Designable]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
[SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[BriviNex.BaseLib.Testing.InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public partial class SimulatedEasyUAClient :
    NotifyingWidget, IEasyUAClient, IServiceProvider
{
    // Starts as a new, empty collection, so local discovery has something to return before
    // anything is filled in; ObjectInvariant requires it never to be null.
    [NotNull]
    private UAApplicationElementCollection _applicationElements = new UAApplicationElementCollection();
    // Compared against the node descriptor's namespace in BrowseNodes and compared with an
    // instance Equals call in ValueEquals, which is why it must stay non-null.
    [NotNull]
    private string _namespaceUriString = "";
    // Node collection returned by BrowseNodes for any node whose namespace differs from
    // _namespaceUriString.
    [NotNull]
    private UANodeElementCollection _nodeElements = new UANodeElementCollection();


    /// <summary></summary>
    public SimulatedEasyUAClient()
    {
    }

    /// <summary></summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public SimulatedEasyUAClient([NotNull] IContainer container)
    {
        // Contract check on the container argument, run before the constructor returns.
        ContractUtils.RequiresNotNull(container, nameof(container));
    }

    /// <summary></summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected SimulatedEasyUAClient([NotNull] SimulatedEasyUAClient client)
        : base(client)
    {
        // This check runs only after base(client) has already received the argument, because a
        // constructor initializer executes before the body.
        ContractUtils.RequiresNotNull(client, nameof(client));
    }

    // Code Contracts invariant stating that all three fields stay non-null, which is what lets
    // ValueEquals and BrowseNodes dereference them without null checks.
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_applicationElements != null);
        Contract.Invariant(_namespaceUriString != null);
        Contract.Invariant(_nodeElements != null);
    }

    /// <summary>
    /// Returns an empty instance.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    public static SimulatedEasyUAClient Empty
    {
        get
        {
            // Declares a non-null result. Each read of Empty builds a separate instance that the
            // caller owns, so two reads are never the same reference.
            ContractUtils.EnsuresNotNullResult<SimulatedEasyUAClient>();

            return new SimulatedEasyUAClient();
        }
    }

    /// <summary>
    /// Returns a sample instance.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    public static SimulatedEasyUAClient Sample
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<SimulatedEasyUAClient>();

            // Builds an instance the same way Empty does, so a Sample and an Empty start with
            // equal field contents.
            return new SimulatedEasyUAClient();
        }
    }

    /// <summary></summary>
    public UAApplicationElementCollection DiscoverApplications(UADiscoveryQuery discoveryQuery)
    {
        // Tries each query type with an 'as' cast in a fixed order: local, endpoint, network,
        // global. The first type that matches decides the handler, so if one query type derived
        // from another, the earlier check would win.
        var localDiscoveryQuery = (discoveryQuery as UALocalDiscoveryQuery);
        if (localDiscoveryQuery != null)
            return LocalDiscoverApplications(localDiscoveryQuery);

        var endpointDiscoveryQuery = (discoveryQuery as UAEndpointDiscoveryQuery);
        if (endpointDiscoveryQuery != null)
            return EndpointDiscoverApplications(endpointDiscoveryQuery);

        var networkDiscoveryQuery = (discoveryQuery as UANetworkDiscoveryQuery);
        if (networkDiscoveryQuery != null)
            return NetworkDiscoverApplications(networkDiscoveryQuery);

        var globalDiscoveryQuery = (discoveryQuery as UAGlobalDiscoveryQuery);
        if (globalDiscoveryQuery != null)
            return GlobalDiscoverApplications(globalDiscoveryQuery);

        // Reached when the query is null, because every 'as' cast then yields null, or when its
        // runtime type matches none of the four checks.
        throw new NotSupportedException();
    }

    /// <summary></summary>
    [NotNull]
    private UAApplicationElementCollection LocalDiscoverApplications([NotNull] UALocalDiscoveryQuery localDiscoveryQuery)
    {
        ContractUtils.RequiresNotNull(localDiscoveryQuery, nameof(localDiscoveryQuery));
        ContractUtils.EnsuresNotNullResult<UAApplicationElementCollection>();

        // Hands back the field itself rather than a new collection, so every local discovery
        // returns the same instance.
        return _applicationElements;
    }

    /// <summary></summary>
    [CanBeNull]
    object IServiceProvider.GetService([NotNull] Type serviceType)
    {
        NoContract.RequiresNotNull(serviceType, nameof(serviceType));

        // Answers only a request for IEasyUAClient with this instance and passes every other
        // service type to the base class lookup.
        return (serviceType == typeof(IEasyUAClient)) ? this : base.GetService(serviceType);
    }

    /// <summary></summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public UANodeElementCollection BrowseNodes(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor,
        UABrowseParameters browseParameters)
    {
        // Dereferences nodeDescriptor.NodeId directly, so a null descriptor fails with
        // NullReferenceException. When the node's namespace string equals _namespaceUriString, the
        // result is UANodeElementCollection.Empty; otherwise it is the shared _nodeElements
        // instance.
        return (nodeDescriptor.NodeId.NamespaceUriString == _namespaceUriString)
            ? UANodeElementCollection.Empty
            : _nodeElements;
    }

    /// <summary>
    /// Raised for every significant data change in a subscribed OPC monitored item.
    /// </summary>
    [Description("Raised for every significant data change in a subscribed OPC monitored item.")]
    [field: NonSerialized]
    public event EasyUADataChangeNotificationEventHandler DataChangeNotification;

    /// <summary>
    /// Raised for every event generated by a subscribed OPC monitored item.
    /// </summary>
    [Description("Raised for every event generated by a subscribed OPC monitored item.")]
    [field: NonSerialized]
    public event EasyUAEventNotificationEventHandler EventNotification;

    /// <summary>
    /// Raised for every significant change in a subscribed OPC monitored item.
    /// </summary>
    [Description("Raised for every significant change in a subscribed OPC monitored item.")]
    [field: NonSerialized]
    public event EasyUAMonitoredItemChangedEventHandler MonitoredItemChanged;

    /// <summary>
    /// Raised for a change in the condition of an OPC server.
    /// </summary>
    [Description("Raised for a change in the condition of an OPC server.")]
    [field: NonSerialized]
    public event EasyUAServerConditionChangedEventHandler ServerConditionChanged;

    /// <summary>
    /// Pulls the specified notification synchronously.
    /// </summary>
    /// <param name="millisecondsTimeout">Time-out (in milliseconds).</param>
    /// <returns>The event arguments.</returns>
    public EasyUADataChangeNotificationEventArgs PullDataChangeNotification(int millisecondsTimeout)
    {
        // Ignores millisecondsTimeout and throws at once; the other pull methods below behave the
        // same way.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls the specified notification synchronously.
    /// </summary>
    /// <param name="millisecondsTimeout">Time-out (in milliseconds).</param>
    /// <returns>The event arguments.</returns>
    public EasyUAEventNotificationEventArgs PullEventNotification(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls the specified notification synchronously.
    /// </summary>
    /// <param name="millisecondsTimeout">Time-out (in milliseconds).</param>
    /// <returns>The event arguments.</returns>
    public EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls the specified notification synchronously.
    /// </summary>
    /// <param name="millisecondsTimeout">Time-out (in milliseconds).</param>
    /// <returns>The event arguments.</returns>
    public EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls the specified notification synchronously.
    /// </summary>
    /// <param name="millisecondsTimeout">Time-out (in milliseconds).</param>
    /// <returns>The event arguments.</returns>
    public EasyUAServerConditionChangedEventArgs[] PullMultipleServerConditionChanges(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls the specified notification synchronously.
    /// </summary>
    /// <param name="millisecondsTimeout">Time-out (in milliseconds).</param>
    /// <returns>The event arguments.</returns>
    public EasyUAServerConditionChangedEventArgs PullServerConditionChanged(int millisecondsTimeout)
    {
        throw new NotSupportedException();
    }

    /// <summary></summary>
    public override object Clone()
    {
        // Satisfies the base Clone contract by delegating to DeepClone.
        return DeepClone();
    }

    /// <summary></summary>
    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private SimulatedEasyUAClient DeepClone()
    {
        // Declares a non-null result, then builds the copy through the protected copy constructor,
        // which passes the source to the base class.
        ContractUtils.EnsuresNotNullResult<SimulatedEasyUAClient>();

        var cloned = new SimulatedEasyUAClient(this);
        return cloned;
    }

    /// <summary></summary>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool ValueEquals([NotNull] SimulatedEasyUAClient other)
    {
        ContractUtils.RequiresNotNull(other, "other");

        // The static Equals calls compare the collections and tolerate null on either side. The
        // namespace strings use an ordinal string Equals, which depends on the invariant that
        // _namespaceUriString is non-null. All three comparisons must hold for a true result.
        return (
            Equals(_applicationElements, other._applicationElements) &&
            _namespaceUriString.Equals(other._namespaceUriString) &&
            Equals(_nodeElements, other._nodeElements)
        );
    }

    /// <summary></summary>
    protected static void CheckException([CanBeNull] Exception exception)
    {
        // A null exception means no failure and returns quietly; otherwise the original exception
        // is wrapped as the inner exception of a UAException with error code -1.
        if (exception != null)
            throw new UAException(Resource1.SimulatedEasyUAClient_CheckException_Message, -1, exception);
    }

    /// <summary></summary>
    [NotNull]
    protected static Exception CreateException([NotNull] [LocalizationRequired] string message)
    {
        ContractUtils.RequiresNotNull(message, nameof(message));
        ContractUtils.EnsuresNotNullResult<Exception>();

        // Returns the exception without throwing it, so the caller decides whether and where to
        // throw.
        return new Exception(message);
    }
}
}
