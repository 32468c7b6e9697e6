using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Internal;

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.OperationModel
{
/// <summary>
/// Holds all arguments needed to subscribe to a monitored item in an OPC-UA server, possibly including a callback method.
/// </summary>
[CLSCompliant(true)]
[ComVisible(true)]
[Description("Holds all arguments needed to subscribe to a monitored item in an OPC-UA server, possibly including a callback method.")]
[DisplayName("AlleRo Monitored Item Arguments")]
[Guid("014F8522-306C-4E1B-9A8C-7E940AB94A3E")]
[ComDefaultInterface(typeof(ComTypes._EasyUAMonitoredItemArguments))]
[ClassInterface(ClassInterfaceType.None)]
[InheritTesters(false)]
[Instances("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUAMonitoredItemArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Serializable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[DesignableAttribute]
public class EasyUAMonitoredItemArguments: UAMonitoredItemArguments, ComTypes._EasyUAMonitoredItemArguments
{

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class.
    /// </summary>
    [ThrowsNothing]
    public EasyUAMonitoredItemArguments()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class.
    /// </summary>
    /// <param name="monitoredItemArguments">The monitored item arguments.</param>
    /// <exception cref="ArgumentNullException"><b>monitoredItemArguments</b> _is <b>null</b></exception>
    /// <remarks>
    /// This is a copy constructor.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments([NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
        : base(monitoredItemArguments.PassThroughNonNull(nameof(monitoredItemArguments)))
    {
        // The base copy constructor copies only what UAMonitoredItemArguments holds. The two
        // callbacks belong to this class, so they are copied here, and leaving one out would make
        // a copy compare unequal to its source.
        this.DataChangeCallback = monitoredItemArguments.DataChangeCallback;
        // EventCallback is copied along with DataChangeCallback, so the copy keeps both handlers
        // whichever constructor built the source.
        this.EventCallback = monitoredItemArguments.EventCallback;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="dataChangeCallback">A callback method to be invoked when an update is received for the monitored item.</param>
    /// <param name="monitoredItemArguments">The monitored item arguments.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>monitoredItemArguments</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback,
        [NotNull] UAMonitoredItemArguments monitoredItemArguments)
        : base(monitoredItemArguments.PassThroughNonNull(nameof(monitoredItemArguments)))
    {
        // A constructor that takes a data-change handler leaves EventCallback null. An instance
        // built through this path therefore carries only one of the two callbacks.
        this.DataChangeCallback = dataChangeCallback;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="dataChangeCallback">A callback method to be invoked when an update is received for the monitored item.</param>
    /// <param name="state">User-defined data that will be associated with the item (can be <b>null</b>).</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="monitoringParameters">The monitoring parameters.</param>
    /// <param name="subscriptionParameters">The subscription parameters.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>endpointDescriptor</b> is <b>null</b>.
    /// <b>nodeDescriptor</b> is <b>null</b>.
    /// <b>monitoringParameters</b> is <b>null</b>.
    /// <b>subscriptionParameters</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback,
        [CanBeNull] object state,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAMonitoringParameters monitoringParameters, [NotNull] UASubscriptionParameters subscriptionParameters)
        : base(state, endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
            nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)),
            monitoringParameters.PassThroughNonNull(nameof(monitoringParameters)),
            subscriptionParameters.PassThroughNonNull(nameof(subscriptionParameters)))
    {
        // The state argument may be null and is passed to the base unchanged. The four descriptor
        // and parameter arguments are null-checked before the base constructor runs, so the
        // callback is assigned only after those checks pass.
        this.DataChangeCallback = dataChangeCallback;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="dataChangeCallback">A callback method to be invoked when an update is received for the monitored item.</param>
    /// <param name="state">User-defined data that will be associated with the item (can be <b>null</b>).</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="monitoringParameters">The monitoring parameters.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>endpointDescriptor</b> is <b>null</b>.
    /// <b>nodeDescriptor</b> is <b>null</b>.
    /// <b>monitoringParameters</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback,
        [CanBeNull] object state,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAMonitoringParameters monitoringParameters)
        : base(state, endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
            nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)),
            monitoringParameters.PassThroughNonNull(nameof(monitoringParameters)))
    {
        // With no subscription parameters given, this relies on the base constructor that takes
        // three arguments. The overload without a callback supplies
        // EasyUAClientStaticData.CreateSubscriptionParameters() explicitly instead.
        this.DataChangeCallback = dataChangeCallback;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="dataChangeCallback">A callback method to be invoked when an update is received for the monitored item.</param>
    /// <param name="state">User-defined data that will be associated with the item (can be <b>null</b>).</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>endpointDescriptor</b> is <b>null</b>.
    /// <b>nodeDescriptor</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback,
        [CanBeNull] object state,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
        : base(state, endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
            nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)))
    {
        // The monitoring and subscription parameters come from the base two-descriptor
        // constructor. The matching overload without a callback instead passes
        // EasyUAClientStaticData.CreateMonitoringParameters().
        this.DataChangeCallback = dataChangeCallback;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class.
    /// </summary>
    /// <param name="eventCallback">A callback method to be invoked when an event is received.</param>
    /// <param name="monitoredItemArguments">The monitored item arguments.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>monitoredItemArguments</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [CanBeNull] EasyUAEventNotificationEventHandler eventCallback,
        [NotNull] UAMonitoredItemArguments monitoredItemArguments)
        : base(monitoredItemArguments.PassThroughNonNull(nameof(monitoredItemArguments)))
    {
        // A constructor that takes an event handler leaves DataChangeCallback null. The base
        // arguments are copied from monitoredItemArguments, which must not be null.
        this.EventCallback = eventCallback;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="eventCallback">A callback method to be invoked when an event is received.</param>
    /// <param name="state">User-defined data that will be associated with the item (can be <b>null</b>).</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="monitoringParameters">The monitoring parameters.</param>
    /// <param name="subscriptionParameters">The subscription parameters.</param>
    /// <param name="autoConditionRefresh">Determines whether condition refresh will be done automatically when condition refresh is accepted.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>endpointDescriptor</b> is <b>null</b>.
    /// <b>nodeDescriptor</b> is <b>null</b>.
    /// <b>monitoringParameters</b> is <b>null</b>.
    /// <b>subscriptionParameters</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [CanBeNull] EasyUAEventNotificationEventHandler eventCallback,
        [CanBeNull] object state,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAMonitoringParameters monitoringParameters, [NotNull] UASubscriptionParameters subscriptionParameters,
        bool autoConditionRefresh)
        : base(state, endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
            nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)),
            monitoringParameters.PassThroughNonNull(nameof(monitoringParameters)),
            subscriptionParameters.PassThroughNonNull(nameof(subscriptionParameters)), autoConditionRefresh)
    {
        // autoConditionRefresh is passed to the base only in the overloads that also take
        // subscription parameters. The other event overloads leave it at the base default.
        this.EventCallback = eventCallback;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="eventCallback">A callback method to be invoked when an event is received.</param>
    /// <param name="state">User-defined data that will be associated with the item (can be <b>null</b>).</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="monitoringParameters">The monitoring parameters.</param>
    /// <param name="subscriptionParameters">The subscription parameters.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>endpointDescriptor</b> is <b>null</b>.
    /// <b>nodeDescriptor</b> is <b>null</b>.
    /// <b>monitoringParameters</b> is <b>null</b>.
    /// <b>subscriptionParameters</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [CanBeNull] EasyUAEventNotificationEventHandler eventCallback,
        [CanBeNull] object state,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAMonitoringParameters monitoringParameters, [NotNull] UASubscriptionParameters subscriptionParameters)
        : base(state, endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
            nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)),
            monitoringParameters.PassThroughNonNull(nameof(monitoringParameters)),
            subscriptionParameters.PassThroughNonNull(nameof(subscriptionParameters)))
    {
        // The event callback is the only member set here. Everything else comes from the base
        // constructor after the null checks.
        this.EventCallback = eventCallback;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="eventCallback">A callback method to be invoked when an event is received.</param>
    /// <param name="state">User-defined data that will be associated with the item (can be <b>null</b>).</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="monitoringParameters">The monitoring parameters.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>endpointDescriptor</b> is <b>null</b>.
    /// <b>nodeDescriptor</b> is <b>null</b>.
    /// <b>monitoringParameters</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [CanBeNull] EasyUAEventNotificationEventHandler eventCallback,
        [CanBeNull] object state,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAMonitoringParameters monitoringParameters)
        : base(state, endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
            nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)),
            monitoringParameters.PassThroughNonNull(nameof(monitoringParameters)))
    {
        // Only the event callback is set here; the rest is left to the base.
        this.EventCallback = eventCallback;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="eventCallback">A callback method to be invoked when an event is received.</param>
    /// <param name="state">User-defined data that will be associated with the item (can be <b>null</b>).</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>endpointDescriptor</b> is <b>null</b>.
    /// <b>nodeDescriptor</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [CanBeNull] EasyUAEventNotificationEventHandler eventCallback,
        [CanBeNull] object state,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
        : base(state, endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
            nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)))
    {
        // Only the event callback is set here; the rest is left to the base.
        this.EventCallback = eventCallback;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="state">User-defined data that will be associated with the item (can be <b>null</b>).</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="monitoringParameters">The monitoring parameters.</param>
    /// <param name="subscriptionParameters">The subscription parameters.</param>
    /// <param name="autoConditionRefresh">Determines whether condition refresh will be done automatically when condition refresh is accepted.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>endpointDescriptor</b> is <b>null</b>.
    /// <b>nodeDescriptor</b> is <b>null</b>.
    /// <b>monitoringParameters</b> is <b>null</b>.
    /// <b>subscriptionParameters</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [CanBeNull] object state,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAMonitoringParameters monitoringParameters, [NotNull] UASubscriptionParameters subscriptionParameters,
        bool autoConditionRefresh)
        : base(state, endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
            nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)),
            monitoringParameters.PassThroughNonNull(nameof(monitoringParameters)),
            subscriptionParameters.PassThroughNonNull(nameof(subscriptionParameters)), autoConditionRefresh)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="state">User-defined data that will be associated with the item (can be <b>null</b>).</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="monitoringParameters">The monitoring parameters.</param>
    /// <param name="subscriptionParameters">The subscription parameters.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>endpointDescriptor</b> is <b>null</b>.
    /// <b>nodeDescriptor</b> is <b>null</b>.
    /// <b>monitoringParameters</b> is <b>null</b>.
    /// <b>subscriptionParameters</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [CanBeNull] object state,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAMonitoringParameters monitoringParameters, [NotNull] UASubscriptionParameters subscriptionParameters)
        : base(state, endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
            nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)),
            monitoringParameters.PassThroughNonNull(nameof(monitoringParameters)),
            subscriptionParameters.PassThroughNonNull(nameof(subscriptionParameters)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="state">User-defined data that will be associated with the item (can be <b>null</b>).</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="monitoringParameters">The monitoring parameters.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>endpointDescriptor</b> is <b>null</b>.
    /// <b>nodeDescriptor</b> is <b>null</b>.
    /// <b>monitoringParameters</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [CanBeNull] object state,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull] UAMonitoringParameters monitoringParameters)
        : base(state, endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
            nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)),
            monitoringParameters.PassThroughNonNull(nameof(monitoringParameters)),
            EasyUAClientStaticData.CreateSubscriptionParameters())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="state">User-defined data that will be associated with the item (can be <b>null</b>).</param>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>endpointDescriptor</b> is <b>null</b>.
    /// <b>nodeDescriptor</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [CanBeNull] object state,
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
        : base(state, endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
            nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)),
            EasyUAClientStaticData.CreateMonitoringParameters())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="operationArguments">The operation arguments.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>operationArguments</b> is <b>null</b>.
    /// </exception>
    /// <remarks>
    /// Specified object is being copied to the one that is being constructed.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments([NotNull] BriviNex.BaseLib.OperationModel.OperationArguments operationArguments)
        : base(operationArguments.PassThroughNonNull(nameof(operationArguments)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="attributeArguments">Attribute arguments.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>attributeArguments</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments([NotNull] UAAttributeArguments attributeArguments)
        : base(attributeArguments.PassThroughNonNull(nameof(attributeArguments)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="attributeArguments">Attribute arguments.</param>
    /// <param name="monitoringParameters">The monitoring parameters.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>attributeArguments</b> is <b>null</b>.
    /// <b>monitoringParameters</b> is <b>null</b>.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [NotNull] UAAttributeArguments attributeArguments, [NotNull] UAMonitoringParameters monitoringParameters)
        : base(attributeArguments.PassThroughNonNull(nameof(attributeArguments)),
            monitoringParameters.PassThroughNonNull(nameof(monitoringParameters)),
            EasyUAClientStaticData.CreateSubscriptionParameters())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="attributeArguments">Attribute arguments.</param>
    /// <param name="monitoringParameters">The monitoring parameters.</param>
    /// <param name="subscriptionParameters">The subscription parameters.</param>
    /// <param name="autoConditionRefresh">Determines whether condition refresh will be done automatically when condition refresh is accepted.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>attributeArguments</b> is <b>null</b>.
    /// <b>monitoringParameters</b> is <b>null</b>.
    /// <b>subscriptionParameters</b> is <b>null</b>.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [NotNull] UAAttributeArguments attributeArguments, [NotNull] UAMonitoringParameters monitoringParameters,
        [NotNull] UASubscriptionParameters subscriptionParameters, bool autoConditionRefresh)
        : base(attributeArguments.PassThroughNonNull(nameof(attributeArguments)),
            monitoringParameters.PassThroughNonNull(nameof(monitoringParameters)),
            subscriptionParameters.PassThroughNonNull(nameof(subscriptionParameters)), autoConditionRefresh)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="attributeArguments">Attribute arguments.</param>
    /// <param name="monitoringParameters">The monitoring parameters.</param>
    /// <param name="subscriptionParameters">The subscription parameters.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>attributeArguments</b> is <b>null</b>.
    /// <b>monitoringParameters</b> is <b>null</b>.
    /// <b>subscriptionParameters</b> is <b>null</b>.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments(
        [NotNull] UAAttributeArguments attributeArguments, [NotNull] UAMonitoringParameters monitoringParameters,
        [NotNull] UASubscriptionParameters subscriptionParameters)
        : base(attributeArguments.PassThroughNonNull(nameof(attributeArguments)),
            monitoringParameters.PassThroughNonNull(nameof(monitoringParameters)),
            subscriptionParameters.PassThroughNonNull(nameof(subscriptionParameters)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class.
    /// </summary>
    /// <param name="monitoredItemArguments">The monitored item arguments.</param>
    /// <exception cref="ArgumentNullException"><b>monitoredItemArguments</b> _is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments([NotNull] UAMonitoredItemArguments monitoredItemArguments)
        : base(monitoredItemArguments.PassThroughNonNull(nameof(monitoredItemArguments)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class.
    /// </summary>
    /// <param name="nodeArguments">The node arguments.</param>
    /// <exception cref="ArgumentNullException"><b>nodeArguments</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    public EasyUAMonitoredItemArguments([NotNull] UANodeArguments nodeArguments)
        : base(nodeArguments.PassThroughNonNull(nameof(nodeArguments)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class
    /// via deserialization.
    /// </summary>
    /// <param name="info">The serialization info.</param>
    /// <param name="context">The serialization context.</param>
    /// <exception cref="ArgumentNullException"><b>info</b> is <b>null</b></exception>
    /// <exception cref="SerializationException">The class name is <b>null</b> or
    /// <see cref="Exception.HResult"/> is zero (0).</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected EasyUAMonitoredItemArguments(
        [NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull(nameof(info)), context)
    {
        // Both callbacks are read under the same names that GetObjectData writes them with,
        // nameof(DataChangeCallback) and nameof(EventCallback). Renaming either property changes
        // the key and breaks round-trips with data written earlier.
        this.DataChangeCallback = info.GetObject<EasyUADataChangeNotificationEventHandler>(
            nameof(this.DataChangeCallback));
        // A missing or null entry gives an instance with no event callback, which matches the
        // property's default value of null.
        this.EventCallback = info.GetObject<EasyUAEventNotificationEventHandler>(
            nameof(this.EventCallback));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments" /> class.
    /// </summary>
    /// <param name="dataChangeCallback">A callback method to be invoked when an update is received for the monitored item.</param>
    /// <param name="eventCallback">A callback method to be invoked when an event is received.</param>
    /// <param name="monitoredItemArguments">The monitored item arguments.</param>
    [ThrowsNothing]
    private EasyUAMonitoredItemArguments(
        [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback,
        [CanBeNull] EasyUAEventNotificationEventHandler eventCallback, [NotNull] UAMonitoredItemArguments monitoredItemArguments)
        : base(Check.PassThroughNonNull(monitoredItemArguments, nameof(monitoredItemArguments)))
    {
        // This private constructor is the only one that sets both callbacks from separate
        // arguments. It checks monitoredItemArguments with Check.PassThroughNonNull, which differs
        // from the extension form used elsewhere.
        this.DataChangeCallback = dataChangeCallback;
        this.EventCallback = eventCallback;
    }

    /// <summary>
    /// Implements operator ==.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>Result of the operator.</returns>
    [ThrowsNothing]
#pragma warning disable 809
    public static bool operator ==([CanBeNull] EasyUAMonitoredItemArguments left,
        [CanBeNull] EasyUAMonitoredItemArguments right)
#pragma warning restore 809
    {
        // Object.Equals deals with either side being null, with both being null, and with the same
        // reference, then calls the virtual Equals. Writing left == right here would call this
        // operator again and recurse without end.
        return Object.Equals(left, right);
    }

    /// <summary>
    /// Implements operator !=.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>Result of the operator.</returns>
    [ThrowsNothing]
#pragma warning disable 809
    public static bool operator !=([CanBeNull] EasyUAMonitoredItemArguments left,
        [CanBeNull] EasyUAMonitoredItemArguments right)
#pragma warning restore 809
    {
        // This is defined as the exact negation of the == result, so the two operators can never
        // both be true for one pair.
        return !Object.Equals(left, right);
    }

    /// <summary>
    /// A callback method to be invoked for each significant monitored item data change.
    /// </summary>
    [XmlIgnore]
    [ThrowsNothing]
    [PropertyBehavior(true)]
    [ValidValue(null)]
    [DisplayName("Data Change Callback")]
    [Description("A callback method to be invoked for each significant monitored item data change.")]
    [DefaultValue(null)]
    [CanBeNull]
    public EasyUADataChangeNotificationEventHandler DataChangeCallback { get; set; }

    /// <summary>
    /// A callback method to be invoked for each event notification generated by the monitored item.
    /// </summary>
    [XmlIgnore]
    [ThrowsNothing]
    [PropertyBehavior(true)]
    [ValidValue(null)]
    [DisplayName("Event Callback")]
    [Description("A callback method to be invoked for each event notification generated by the monitored item.")]
    [DefaultValue(null)]
    [CanBeNull]
    public EasyUAEventNotificationEventHandler EventCallback { get; set; }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
    /// <returns>A value indicating whether the specified <see cref="System.Object" /> is equal to this instance.</returns>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        // A null argument is never equal to an instance. This check comes before the cast, which
        // would otherwise fail on null.
        if (obj is null)
            return false;
        // An instance is always equal to itself, and this skips comparing the members.
        if (ReferenceEquals(this, obj))
            return true;
        // Types must match exactly, so a derived instance is never equal to a base one even when
        // their shared members match. That keeps Equals symmetric when subclasses add members of
        // their own.
        if (obj.GetType() != this.GetType())
            return false;
        // The cast is valid because the exact-type check above has already passed. The null and
        // same-reference cases are settled before the protected overload runs, and that overload
        // requires a non-null argument.
        return Equals((EasyUAMonitoredItemArguments) obj);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures
    /// such as a hash table.</returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // unchecked lets the multiplication by 397 wrap around instead of throwing when the
        // checked-arithmetic compiler option is on. For example, a base hash of 10,000,000 times
        // 397 exceeds int.MaxValue and wraps.
        unchecked
        {
            // The hash starts from the base hash times 397, then XORs in each callback's hash,
            // with a null callback counting as 0. The trailing "^ 0" changes nothing. Equal
            // instances must hash alike: Equals compares the base and both callbacks with
            // Object.Equals, and this uses the same three inputs, so keep the two in step if a
            // member is added.
            return ((base.GetHashCode() * 397) ^ (this.DataChangeCallback?.GetHashCode() ?? 0)) ^
                (this.EventCallback?.GetHashCode() ?? 0) ^ 0;
        }
    }

    /// <summary>
    /// Returns a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// Copy of the current object.
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // Clone goes through the copy constructor. The callbacks are copied as delegate
        // references, so the clone invokes the same handlers as the original.
        return this.DeepClone();
    }

    /// <summary>
    /// Sets the <see cref="SerializationInfo"/> with information about the current object.
    /// </summary>
    /// <param name="info">The serialization info.</param>
    /// <param name="context">The serialization context.</param>
    /// <exception cref="ArgumentNullException"><b>info</b> is <b>null</b></exception>
    /// <exception cref="SerializationException">The class name is <b>null</b> or <see cref="Exception.HResult"/> is zero (0).</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Checking here gives a clear ArgumentNullException before the base method or AddValue
        // touches info.
        info.RequiresNotNull(nameof(info));

        // The base members must be written into the same info, because the deserialization
        // constructor hands that info to the base constructor first.
        base.GetObjectData(info, context);
        // The callbacks are written after the base data, and the deserialization constructor reads
        // them back after the base constructor has run. The delegate's target object then has to
        // be serializable for binary serialization to succeed.
        info.AddValue(nameof(this.DataChangeCallback), this.DataChangeCallback);
        info.AddValue(nameof(this.EventCallback), this.EventCallback);
    }

    // The COM display string is whatever ToString returns. It is hidden from the debugger so it is
    // not shown twice.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._EasyUAMonitoredItemArguments.DisplayString => this.ToString();

    // Explicit implementation that exposes the base SetState to COM clients through the interface.
    [ThrowsNothing]
    void ComTypes._EasyUAMonitoredItemArguments.SetState(object state)
    {
        // Call the base member
        base.SetState(state);
    }

    /// <summary>
    /// Determines whether the specified <see cref="EasyUAMonitoredItemArguments"/> is equal to this instance.
    /// </summary>
    /// <param name="other">The object to compare with this instance.</param>
    /// <returns>A value indicating whether the specified <see cref="EasyUAMonitoredItemArguments"/> is equal to
    /// this instance.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="other"/> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] EasyUAMonitoredItemArguments other)
    {
        // This overload is protected and is reached from Equals(object) only after the null check.
        // A direct call from a subclass with null throws ArgumentNullException instead of
        // returning false.
        other.RequiresNotNull(nameof(other));

        // Delegates compare by target and method list, so two instances holding the same handler
        // method on the same target count as equal. The base comparison runs first and
        // short-circuits the callback checks.
        return base.Equals(other) && Object.Equals(this.DataChangeCallback, other.DataChangeCallback) &&
            Object.Equals(this.EventCallback, other.EventCallback);
    }

    /// <summary>
    /// Reads XML element.
    /// </summary>
    /// <param name="reader">The XML reader.</param>
    /// <exception cref="ArgumentNullException"><b>reader</b> is <b>null</b></exception>
    /// <exception cref="XmlException">An XML error occurred.</exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Only the base element is read because both callbacks are marked XmlIgnore. A round-trip
        // through XML therefore always drops the callbacks, and the result does not compare equal
        // to an original that has them.
        reader.RequiresNotNull(nameof(reader));

        // Read what the ancestor expects.
        base.ReadXmlElement(reader);
    }

    /// <summary>
    /// <para>Writes XML element.</para>
    /// </summary>
    /// <param name="writer">The XML writer.</param>
    /// <exception cref="ArgumentNullException"><b>writer</b> is <b>null</b></exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // The callbacks are marked XmlIgnore and are not written. The XML output holds only base
        // members.
        writer.RequiresNotNull(nameof(writer));

        // Write what the ancestor wants...
        base.WriteXmlElement(writer);
    }

    /// <summary>
    /// Creates a deep clone of this instance.
    /// </summary>
    /// <returns>A deep clone of this instance.</returns>
    [ThrowsNothing]
    [NotNull]
    private EasyUAMonitoredItemArguments DeepClone()
    {
        // The copy constructor copies both callbacks after the base copy. A new callback-like
        // member must be added there, or Clone will silently drop it.
        return new EasyUAMonitoredItemArguments(this);
    }

    /// <summary>
    /// Gets the type of COM object.
    /// </summary>
    /// <returns>
    /// <see cref="T:System.Type"/> object representing the type of COM object.
    /// </returns>
    Type ComTypes._EasyUAMonitoredItemArguments.GetType()
    {
        // Explicit implementation that gives COM clients the runtime type. base.GetType() returns
        // the actual most-derived type, not the base class.
        return base.GetType();
    }
}

}
