using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;


namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Holds all arguments needed to subscribe to a monitored item in an OPC-UA server,
    /// possibly including a callback method.
    /// </summary>
    /// <seealso cref="EasyUAClient.ReadMonitoredItem(BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments)"/>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyUAMonitoredItemArguments))]
    [ComVisible(true)]
    [Description("Holds all arguments needed to subscribe to a monitored item in an OPC-UA server, possibly including a callback method.")]
    [Designable]
    [Guid("014F8522-306C-4E1B-9A8C-7E940AB94A3E")]
    [InheritTesters(false)]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUAMonitoredItemArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    // ReSharper disable once InconsistentNaming
    public class EasyUAMonitoredItemArguments :
        UAMonitoredItemArguments,
        _EasyUAMonitoredItemArguments
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with default property values.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments()
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class copying the values
        /// from the given instance.
        /// </summary>
        /// <param name="monitoredItemArguments">An instance of the <see cref="EasyUAMonitoredItemArguments"/> class
        /// from which the values are copied.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="monitoredItemArguments"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
            : this(monitoredItemArguments.DataChangeCallback, monitoredItemArguments.EventCallback, monitoredItemArguments)
        {
            // The chained private constructor copies both callbacks, which the base copy cannot
            // carry because they are declared on this class. Its arguments read the source's
            // callbacks before this check runs.
            ContractUtils.RequiresNotNull(monitoredItemArguments, nameof(monitoredItemArguments));
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with given
        /// callback method, and other monitored item data change notification argument values copied from the given
        /// instance.
        /// </summary>
        /// <param name="dataChangeCallback">A callback method for receiving data change notifications.</param>
        /// <param name="monitoredItemArguments">An instance of the <see cref="EasyUAMonitoredItemArguments"/> class
        /// from which the state and other values are copied.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="monitoredItemArguments"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback,
            [NotNull] UAMonitoredItemArguments monitoredItemArguments)
            : base(monitoredItemArguments)
        {
            ContractUtils.RequiresNotNull(monitoredItemArguments, nameof(monitoredItemArguments));

            // This assignment runs after the base constructor and Construct, so a callback given
            // here is never reset by the defaults. EventCallback stays null on this path.
            DataChangeCallback = dataChangeCallback;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with given parameters.
        /// </summary>
        /// <param name="dataChangeCallback">A callback method for receiving data change notifications.</param>
        /// <param name="state">An arbitrary application data which will be copied to the <see cref="MonitoredItemData.State"/> property.</param>
        /// <param name="endpointDescriptor">An <see cref="UAEndpointDescriptor"/> instance that designates a particular OPC-UA server.</param>
        /// <param name="nodeDescriptor">An <see cref="UANodeDescriptor"/> instance that designates a particular OPC-UA node.</param>
        /// <param name="monitoringParameters">An instance of <see cref="UAMonitoringParameters"/> class.</param>
        /// <param name="subscriptionParameters">An instance of <see cref="UASubscriptionParameters"/> class.</param>
        /// <param name="autoConditionRefresh">Set to <see langword="true" /> if condition refresh is to be automatically executed upon reconnect if there are condition events in a subscription.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> or <paramref name="nodeDescriptor"/> or <paramref name="monitoringParameters"/> or <paramref name="subscriptionParameters"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback,
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters,
            bool autoConditionRefresh)
            : base(
                state, endpointDescriptor, nodeDescriptor, monitoringParameters, subscriptionParameters,
                autoConditionRefresh)
        {
            // These checks run only after the base constructor has already taken the same
            // arguments, so any null handling inside the base happens first.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

            // Only the data change callback is set. An instance built this way has EventCallback
            // null.
            DataChangeCallback = dataChangeCallback;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with given parameters.
        /// </summary>
        /// <param name="dataChangeCallback">A callback method for receiving data change notifications.</param>
        /// <param name="state">An arbitrary application data which will be copied to the <see cref="MonitoredItemData.State"/> property.</param>
        /// <param name="endpointDescriptor">An <see cref="UAEndpointDescriptor"/> instance that designates a particular OPC-UA server.</param>
        /// <param name="nodeDescriptor">An <see cref="UANodeDescriptor"/> instance that designates a particular OPC-UA node.</param>
        /// <param name="monitoringParameters">An instance of <see cref="UAMonitoringParameters"/> class.</param>
        /// <param name="subscriptionParameters">An instance of <see cref="UASubscriptionParameters"/> class.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> or <paramref name="nodeDescriptor"/> or <paramref name="monitoringParameters"/> or <paramref name="subscriptionParameters"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback,
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters)
            : base(state, endpointDescriptor, nodeDescriptor, monitoringParameters, subscriptionParameters)
        {
            // Same checks as the overload above. The base overload without autoConditionRefresh
            // picks that flag's value.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

            DataChangeCallback = dataChangeCallback;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with given parameters.
        /// </summary>
        /// <param name="dataChangeCallback">A callback method for receiving data change notifications.</param>
        /// <param name="state">An arbitrary application data which will be copied to the <see cref="MonitoredItemData.State"/> property.</param>
        /// <param name="endpointDescriptor">An <see cref="UAEndpointDescriptor"/> instance that designates a particular OPC-UA server.</param>
        /// <param name="nodeDescriptor">An <see cref="UANodeDescriptor"/> instance that designates a particular OPC-UA node.</param>
        /// <param name="monitoringParameters">An instance of <see cref="UAMonitoringParameters"/> class.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> or <paramref name="nodeDescriptor"/> or <paramref name="monitoringParameters"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback,
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters)
            : base(state, endpointDescriptor, nodeDescriptor, monitoringParameters)
        {
            // No subscription parameters are passed here, so they come from the base four-argument
            // constructor and from Construct, which assigns
            // EasyUAClient.CreateSubscriptionParameters().
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));

            DataChangeCallback = dataChangeCallback;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with given parameters.
        /// </summary>
        /// <param name="dataChangeCallback">A callback method for receiving data change notifications.</param>
        /// <param name="state">An arbitrary application data which will be copied to the <see cref="MonitoredItemData.State"/> property.</param>
        /// <param name="endpointDescriptor">An <see cref="UAEndpointDescriptor"/> instance that designates a particular OPC-UA server.</param>
        /// <param name="nodeDescriptor">An <see cref="UANodeDescriptor"/> instance that designates a particular OPC-UA node.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> or <paramref name="nodeDescriptor"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback,
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
            : base(state, endpointDescriptor, nodeDescriptor)
        {
            // Monitoring and subscription parameters are left to the base three-argument
            // constructor and to Construct.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            DataChangeCallback = dataChangeCallback;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with given
        /// callback method, and other monitored item event notification argument values copied from the given
        /// instance.
        /// </summary>
        /// <param name="eventCallback">A callback method for receiving event notifications.</param>
        /// <param name="monitoredItemArguments">An instance of the <see cref="EasyUAMonitoredItemArguments"/> class
        /// from which the state and other values are copied.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="monitoredItemArguments"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [CanBeNull] EasyUAEventNotificationEventHandler eventCallback,
            [NotNull] UAMonitoredItemArguments monitoredItemArguments)
            : base(monitoredItemArguments)
        {
            // Event counterpart of the data change copy overload. DataChangeCallback stays null
            // even if the source had one.
            ContractUtils.RequiresNotNull(monitoredItemArguments, nameof(monitoredItemArguments));

            EventCallback = eventCallback;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with given parameters.
        /// </summary>
        /// <param name="eventCallback">A callback method for receiving event notifications.</param>
        /// <param name="state">An arbitrary application data which will be copied to the <see cref="MonitoredItemData.State"/> property.</param>
        /// <param name="endpointDescriptor">An <see cref="UAEndpointDescriptor"/> instance that designates a particular OPC-UA server.</param>
        /// <param name="nodeDescriptor">An <see cref="UANodeDescriptor"/> instance that designates a particular OPC-UA node.</param>
        /// <param name="monitoringParameters">An instance of <see cref="UAMonitoringParameters"/> class.</param>
        /// <param name="subscriptionParameters">An instance of <see cref="UASubscriptionParameters"/> class.</param>
        /// <param name="autoConditionRefresh">Set to <see langword="true" /> if condition refresh is to be automatically executed upon reconnect if there are condition events in a subscription.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> or <paramref name="nodeDescriptor"/> or <paramref name="monitoringParameters"/> or <paramref name="subscriptionParameters"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [CanBeNull] EasyUAEventNotificationEventHandler eventCallback,
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters,
            bool autoConditionRefresh)
            : base(
                state, endpointDescriptor, nodeDescriptor, monitoringParameters, subscriptionParameters,
                autoConditionRefresh)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

            // Only the event callback is set. DataChangeCallback stays null.
            EventCallback = eventCallback;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with given parameters.
        /// </summary>
        /// <param name="eventCallback">A callback method for receiving event notifications.</param>
        /// <param name="state">An arbitrary application data which will be copied to the <see cref="MonitoredItemData.State"/> property.</param>
        /// <param name="endpointDescriptor">An <see cref="UAEndpointDescriptor"/> instance that designates a particular OPC-UA server.</param>
        /// <param name="nodeDescriptor">An <see cref="UANodeDescriptor"/> instance that designates a particular OPC-UA node.</param>
        /// <param name="monitoringParameters">An instance of <see cref="UAMonitoringParameters"/> class.</param>
        /// <param name="subscriptionParameters">An instance of <see cref="UASubscriptionParameters"/> class.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> or <paramref name="nodeDescriptor"/> or <paramref name="monitoringParameters"/> or <paramref name="subscriptionParameters"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [CanBeNull] EasyUAEventNotificationEventHandler eventCallback,
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters)
            : base(state, endpointDescriptor, nodeDescriptor, monitoringParameters, subscriptionParameters)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

            EventCallback = eventCallback;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with given parameters.
        /// </summary>
        /// <param name="eventCallback">A callback method for receiving event notifications.</param>
        /// <param name="state">An arbitrary application data which will be copied to the <see cref="MonitoredItemData.State"/> property.</param>
        /// <param name="endpointDescriptor">An <see cref="UAEndpointDescriptor"/> instance that designates a particular OPC-UA server.</param>
        /// <param name="nodeDescriptor">An <see cref="UANodeDescriptor"/> instance that designates a particular OPC-UA node.</param>
        /// <param name="monitoringParameters">An instance of <see cref="UAMonitoringParameters"/> class.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> or <paramref name="nodeDescriptor"/> or <paramref name="monitoringParameters"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [CanBeNull] EasyUAEventNotificationEventHandler eventCallback,
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters)
            : base(state, endpointDescriptor, nodeDescriptor, monitoringParameters)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));

            EventCallback = eventCallback;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with given parameters.
        /// </summary>
        /// <param name="eventCallback">A callback method for receiving event notifications.</param>
        /// <param name="state">An arbitrary application data which will be copied to the <see cref="MonitoredItemData.State"/> property.</param>
        /// <param name="endpointDescriptor">An <see cref="UAEndpointDescriptor"/> instance that designates a particular OPC-UA server.</param>
        /// <param name="nodeDescriptor">An <see cref="UANodeDescriptor"/> instance that designates a particular OPC-UA node.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> or <paramref name="nodeDescriptor"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [CanBeNull] EasyUAEventNotificationEventHandler eventCallback,
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
            : base(state, endpointDescriptor, nodeDescriptor)
        {
            // Monitoring and subscription parameters are left to the base three-argument
            // constructor and to Construct.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            EventCallback = eventCallback;
        }


        // Overloads without callback

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with given parameters.
        /// </summary>
        /// <param name="state">An arbitrary application data which will be copied to the <see cref="MonitoredItemData.State"/> property.</param>
        /// <param name="endpointDescriptor">An <see cref="UAEndpointDescriptor"/> instance that designates a particular OPC-UA server.</param>
        /// <param name="nodeDescriptor">An <see cref="UANodeDescriptor"/> instance that designates a particular OPC-UA node.</param>
        /// <param name="monitoringParameters">An instance of <see cref="UAMonitoringParameters"/> class.</param>
        /// <param name="subscriptionParameters">An instance of <see cref="UASubscriptionParameters"/> class.</param>
        /// <param name="autoConditionRefresh">Set to <see langword="true" /> if condition refresh is to be automatically executed upon reconnect if there are condition events in a subscription.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> or <paramref name="nodeDescriptor"/> or <paramref name="monitoringParameters"/> or <paramref name="subscriptionParameters"/> is <see langword="null"/>.</exception>
        public EasyUAMonitoredItemArguments(
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters,
            bool autoConditionRefresh)
            : base(
                state, endpointDescriptor, nodeDescriptor, monitoringParameters, subscriptionParameters,
                autoConditionRefresh)
        {
            // Overloads without a callback leave both DataChangeCallback and EventCallback null.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with given parameters.
        /// </summary>
        /// <param name="state">An arbitrary application data which will be copied to the <see cref="MonitoredItemData.State"/> property.</param>
        /// <param name="endpointDescriptor">An <see cref="UAEndpointDescriptor"/> instance that designates a particular OPC-UA server.</param>
        /// <param name="nodeDescriptor">An <see cref="UANodeDescriptor"/> instance that designates a particular OPC-UA node.</param>
        /// <param name="monitoringParameters">An instance of <see cref="UAMonitoringParameters"/> class.</param>
        /// <param name="subscriptionParameters">An instance of <see cref="UASubscriptionParameters"/> class.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> or <paramref name="nodeDescriptor"/> or <paramref name="monitoringParameters"/> or <paramref name="subscriptionParameters"/> is <see langword="null"/>.</exception>
        public EasyUAMonitoredItemArguments(
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters)
            : base(state, endpointDescriptor, nodeDescriptor, monitoringParameters, subscriptionParameters)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with given parameters.
        /// </summary>
        /// <param name="state">An arbitrary application data which will be copied to the <see cref="MonitoredItemData.State"/> property.</param>
        /// <param name="endpointDescriptor">An <see cref="UAEndpointDescriptor"/> instance that designates a particular OPC-UA server.</param>
        /// <param name="nodeDescriptor">An <see cref="UANodeDescriptor"/> instance that designates a particular OPC-UA node.</param>
        /// <param name="monitoringParameters">An instance of <see cref="UAMonitoringParameters"/> class.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> or <paramref name="nodeDescriptor"/> or <paramref name="monitoringParameters"/> is <see langword="null"/>.</exception>
        public EasyUAMonitoredItemArguments(
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters)
            : base(state, endpointDescriptor, nodeDescriptor, monitoringParameters, EasyUAClient.CreateSubscriptionParameters())
        {
            // A fresh set from EasyUAClient.CreateSubscriptionParameters() is passed to the base,
            // so each instance gets its own subscription parameters object.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAMonitoredItemArguments"/> class with given parameters.
        /// </summary>
        /// <param name="state">An arbitrary application data which will be copied to the <see cref="MonitoredItemData.State"/> property.</param>
        /// <param name="endpointDescriptor">An <see cref="UAEndpointDescriptor"/> instance that designates a particular OPC-UA server.</param>
        /// <param name="nodeDescriptor">An <see cref="UANodeDescriptor"/> instance that designates a particular OPC-UA node.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="endpointDescriptor"/> or <paramref name="nodeDescriptor"/> is <see langword="null"/>.</exception>
        public EasyUAMonitoredItemArguments(
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
            : base(state, endpointDescriptor, nodeDescriptor, EasyUAClient.CreateMonitoringParameters())
        {
            // A fresh set from EasyUAClient.CreateMonitoringParameters() is passed to the base.
            // Subscription parameters come from the base and Construct.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        }


        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="EasyUAMonitoredItemArguments"/> class with property values obtained from other existing
        /// arguments instance.
        /// </summary>
        /// <param name="operationArguments">An <see cref="BriviNex.BaseLib.OperationModel.OperationArguments"/>
        /// instance from which additional required values can be obtained.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="operationArguments"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] BriviNex.BaseLib.OperationModel.OperationArguments operationArguments)
            : base(operationArguments)
        {
            // Only values the base can take from generic operation arguments are copied. Both
            // callbacks stay null.
            ContractUtils.RequiresNotNull(operationArguments, nameof(operationArguments));
        }


        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="EasyUAMonitoredItemArguments"/> class with property values obtained from other existing
        /// arguments instance.
        /// </summary>
        /// <param name="attributeArguments">A
        /// <see cref="UAAttributeArguments"/>
        /// instance from which additional required values can be obtained.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="attributeArguments"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] UAAttributeArguments attributeArguments)
            : base(attributeArguments)
        {
            // The base builds the item from the attribute arguments alone. Both callbacks stay
            // null.
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
        }


        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="EasyUAMonitoredItemArguments"/> class with property values obtained from other existing
        /// arguments instance.
        /// </summary>
        /// <param name="attributeArguments">A
        /// <see cref="UAAttributeArguments"/>
        /// instance from which additional required values can be obtained.</param>
        /// <param name="monitoringParameters">An instance of <see cref="UAMonitoringParameters"/> class.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="attributeArguments"/> or <paramref name="monitoringParameters"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [NotNull] UAAttributeArguments attributeArguments,
            [NotNull] UAMonitoringParameters monitoringParameters)
            : base(attributeArguments, monitoringParameters, EasyUAClient.CreateSubscriptionParameters())
        {
            // Like the overload at 419, this supplies a fresh subscription parameters set from
            // EasyUAClient.
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
        }


        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="EasyUAMonitoredItemArguments"/> class with property values obtained from other existing
        /// arguments instance.
        /// </summary>
        /// <param name="attributeArguments">A
        /// <see cref="UAAttributeArguments"/>
        /// instance from which additional required values can be obtained.</param>
        /// <param name="monitoringParameters">An instance of <see cref="UAMonitoringParameters"/> class.</param>
        /// <param name="subscriptionParameters">An instance of <see cref="UASubscriptionParameters"/> class.</param>
        /// <param name="autoConditionRefresh">Set to <see langword="true" /> if condition refresh is to be automatically executed upon reconnect if there are condition events in a subscription.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="attributeArguments"/> or <paramref name="monitoringParameters"/> or <paramref name="subscriptionParameters"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [NotNull] UAAttributeArguments attributeArguments,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters,
            bool autoConditionRefresh)
            : base(attributeArguments, monitoringParameters, subscriptionParameters, autoConditionRefresh)
        {
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
        }


        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="EasyUAMonitoredItemArguments"/> class with property values obtained from other existing
        /// arguments instance.
        /// </summary>
        /// <param name="attributeArguments">A
        /// <see cref="UAAttributeArguments"/>
        /// instance from which additional required values can be obtained.</param>
        /// <param name="monitoringParameters">An instance of <see cref="UAMonitoringParameters"/> class.</param>
        /// <param name="subscriptionParameters">An instance of <see cref="UASubscriptionParameters"/> class.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="attributeArguments"/> or <paramref name="monitoringParameters"/> or <paramref name="subscriptionParameters"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [NotNull] UAAttributeArguments attributeArguments,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters)
            : base(attributeArguments, monitoringParameters, subscriptionParameters)
        {
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
        }


        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="EasyUAMonitoredItemArguments"/> class with property values obtained from other existing
        /// arguments instance.
        /// </summary>
        /// <param name="monitoredItemArguments">A
        /// <see cref="UAMonitoredItemArguments"/>
        /// instance from which additional required values can be obtained.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="monitoredItemArguments"/> is <see langword="null"/>.</exception>
        /// <preliminary/>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] UAMonitoredItemArguments monitoredItemArguments)
            : base(monitoredItemArguments)
        {
            // Unlike the copy constructor taking this class, this overload takes the base type, so
            // no callbacks are copied even if the argument is an EasyUAMonitoredItemArguments.
            ContractUtils.RequiresNotNull(monitoredItemArguments, nameof(monitoredItemArguments));
        }


        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="EasyUAMonitoredItemArguments"/> class with property values obtained from other existing
        /// arguments instance.
        /// </summary>
        /// <param name="nodeArguments">A
        /// <see cref="UANodeArguments"/>
        /// instance from which additional required values can be obtained.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="nodeArguments"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
        }


        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="EasyUAMonitoredItemArguments"/> class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyUAMonitoredItemArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base restores its values here. Callbacks written by GetObjectData are read back
            // below.
            ContractUtils.RequiresNotNull(info, nameof(info));

            DataChangeCallback = (EasyUADataChangeNotificationEventHandler)info.GetValue(
                nameof(DataChangeCallback), typeof(EasyUADataChangeNotificationEventHandler));
            EventCallback = (EasyUAEventNotificationEventHandler)info.GetValue(
                nameof(EventCallback), typeof(EasyUAEventNotificationEventHandler));
        }


        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="EasyUAMonitoredItemArguments"/> class with given
        /// callback method, and other monitored item arguments values copied from the given
        /// instance.
        /// </summary>
        /// <param name="dataChangeCallback">A callback method for receiving data change notifications.</param>
        /// <param name="eventCallback">A callback method for receiving event notifications.</param>
        /// <param name="monitoredItemArguments">An instance of the <see cref="EasyUAMonitoredItemArguments"/> class
        /// from which the state and other values are copied.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="monitoredItemArguments"/> is <see langword="null"/>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EasyUAMonitoredItemArguments(
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback,
            [CanBeNull] EasyUAEventNotificationEventHandler eventCallback,
            [NotNull] UAMonitoredItemArguments monitoredItemArguments)
            : base(monitoredItemArguments)
        {
            // Shared target of the public copy constructor. It is private so callers choose a
            // single-callback overload or a full copy.
            ContractUtils.RequiresNotNull(monitoredItemArguments, nameof(monitoredItemArguments));

            // Both callbacks are assigned after the base copy, so the copy keeps the same delegate
            // instances as the source.
            DataChangeCallback = dataChangeCallback;
            EventCallback = eventCallback;
        }

        #endregion


        #region Public Operators

        /// <summary>
        /// Returns a value indicating whether values of two instances of <see cref="EasyUAMonitoredItemArguments"/> class are equal.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        ///   <see langword="true"/> if values of the two instances are equal, otherwise <see langword="false"/>.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyUAMonitoredItemArguments left, [CanBeNull] EasyUAMonitoredItemArguments right)
        {
            // The static object.Equals returns true for two nulls and false for one null, then
            // calls the virtual Equals(object). Neither operand is dereferenced directly.
            return Equals(left, right);
        }


        /// <summary>
        /// Returns a value indicating whether values of two instances of <see cref="EasyUAMonitoredItemArguments"/> class are unequal.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>
        ///   <see langword="true"/> if values of the two instances are unequal, otherwise <see langword="false"/>.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyUAMonitoredItemArguments left, [CanBeNull] EasyUAMonitoredItemArguments right)
        {
            // Defined as the exact negation of ==, so the two operators can never both be true.
            return !Equals(left, right);
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// A callback method to be invoked for each significant monitored item data change.
        /// </summary>
        /// <value>
        /// The callback method. The default is <see langword="null"/>.
        /// </value>
        /// <remarks>
        /// The callback method will be invoked on a thread that is different than
        /// the calling thread unless the <see cref="EasyUAClient.SingleThreadSynchronizationContext"/> is assigned.
        /// </remarks>
        /// <seealso cref="EasyUAClient.ReadMonitoredItem(BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments)"/>
        /// <seealso cref="EasyUAClient.SingleThreadSynchronizationContext"/>
        [CanBeNull]
        [Description("A callback method to be invoked for each significant monitored item data change.")]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [XmlIgnore]
        [ValidValue(null)]
        public EasyUADataChangeNotificationEventHandler DataChangeCallback { get; set; }


        /// <summary>
        /// A callback method to be invoked for each event notification generated by the monitored item.
        /// </summary>
        /// <value>
        /// The callback method. The default is <see langword="null"/>.
        /// </value>
        /// <remarks>
        /// The callback method will be invoked on a thread that is different than
        /// the calling thread unless the <see cref="EasyUAClient.SingleThreadSynchronizationContext"/> is assigned.
        /// </remarks>
        /// <seealso cref="EasyUAClient.ReadMonitoredItem(BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments)"/>
        /// <seealso cref="EasyUAClient.SingleThreadSynchronizationContext"/>
        [CanBeNull]
        [Description("A callback method to be invoked for each event notification generated by the monitored item.")]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [XmlIgnore]
        [ValidValue(null)]
        public EasyUAEventNotificationEventHandler EventCallback { get; set; }

        #endregion


        #region Public Methods

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">Another object, to compare to.</param>
        /// <returns>
        ///   <see langword="true"/> if the specified <see cref="T:System.Object"/> is equal to the current
        ///   <see cref="T:System.Object"/>; otherwise, <see langword="false"/>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // This null test lets the cast below go through only for a non-null object of this
            // exact type.
            if (obj == null)
                return false;
            // Shortcut for the same reference. It also covers comparing an instance with itself
            // without walking the base values.
            if (ReferenceEquals(this, obj))
                return true;
            // This requires the exact same runtime type, not just assignability. A derived
            // instance never equals a base instance, which keeps Equals symmetric in both
            // directions.
            if (obj.GetType() != GetType())
                return false;
            // After the type check this cast cannot fail. The protected overload then compares
            // base values and both callbacks.
            return Equals((EasyUAMonitoredItemArguments) obj);
        }


        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // unchecked lets the multiply wrap on overflow instead of throwing, even in a checked
            // build.
            unchecked
            {
                // The base hash covers the base values, keeping the hash consistent with Equals,
                // which also compares base values first.
                int result = base.GetHashCode();
                // A null callback adds 0. The base hash is multiplied by 397 before mixing. For
                // example, base 2 and callback hash 5 give 2 * 397 = 794, and 794 ^ 5 = 799.
                result = (result * 397) ^ (DataChangeCallback?.GetHashCode() ?? 0);
                // The event callback hash is XORed in without a multiply. Continuing the example,
                // a null event callback leaves 799. Equal delegates give equal hashes, which
                // matches the delegate equality used in Equals.
                result = result ^ (EventCallback?.GetHashCode() ?? 0);
                return result;
            }
        }


        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        public override object Clone()
        {
            // DeepClone copies nothing beyond MemberwiseClone, so the clone shares the callbacks,
            // the state object and all parameter objects with this instance. Changing a shared
            // parameter object through one instance is seen by the other.
            return DeepClone();
        }

        #endregion


        #region Overridden Methods

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The object to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission. </exception>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The base is filled first so its entries are in place before the callbacks are added.
            // Keys must not collide with names the base uses.
            NoContract.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            // The property name is the key, so renaming the property changes the serialized form.
            // Serializing a delegate also serializes its target, which fails if the target's type
            // is not serializable.
            info.AddValue(nameof(DataChangeCallback), DataChangeCallback);
            // A null callback is stored as a null entry, so both keys are always present.
            info.AddValue(nameof(EventCallback), EventCallback);
        }

        #endregion


        #region Explicit Interface Implementation

        // COM clients cannot call the managed ToString through the interface, so it is exposed as
        // a property.
        string _EasyUAMonitoredItemArguments.DisplayString => ToString();


        // Forwards to the base so COM clients can set the state that is otherwise passed only
        // through constructors.
        void _EasyUAMonitoredItemArguments.SetState(object state)
        {
            base.SetState(state);
        }


        /// <summary>
        /// Sets the default values.
        /// </summary>
        /// <remarks>
        /// This method is called from all the constructors to let them have a common setting of properties to their
        /// default values, i.e. values defined in metadata or nearest reasonable value.
        /// </remarks>
        protected override void Construct()
        {
            // The base defaults run first. The line below then replaces its subscription
            // parameters with the EasyUAClient defaults. Per the remark, constructors call this
            // method, so it runs before a derived constructor body; that is why the
            // overridable-call warnings are suppressed.
            base.Construct();

            // Each instance gets its own subscription parameters object. Constructors that pass
            // subscription parameters to the base can still replace this value with their own.
            SubscriptionParameters = EasyUAClient.CreateSubscriptionParameters();
        }


        /// <summary>
        /// Determines whether the current <see cref="EasyUAMonitoredItemArguments"/> instance
        /// is equal to another instance of the same type.
        /// </summary>
        /// <param name="other">Another instance, to compare to.</param>
        /// <returns>
        ///   <see langword="true"/> if the current instance is equal to the other instance,
        ///   otherwise <see langword="false"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyUAMonitoredItemArguments other)
        {
            // Null is rejected here. Equals(object) never reaches this call with null, because it
            // filters null out first.
            ContractUtils.RequiresNotNull(other, nameof(other));

            // The base values are compared first. Callbacks are compared with delegate equality,
            // which matches the same target and method, not reference identity. Two nulls are
            // equal.
            return base.Equals(other)
                   && Equals(DataChangeCallback, other.DataChangeCallback)
                   && Equals(EventCallback, other.EventCallback);
        }


        /// <summary>
        /// Reads the XML element.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <remarks>
        /// The reader is assumed to be positioned on the start element.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Only base content is read. The callbacks are marked XmlIgnore and never come from
            // XML, so they keep their constructor values.
            base.ReadXmlElement(reader);
        }


        /// <summary>
        /// Writes the XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Only base content is written. Callbacks are not written to XML.
            base.WriteXmlElement(writer);
        }


        /// <summary>
        /// Shallow-clones this instance, copying/sharing object references.
        /// </summary>
        /// <returns>The new object instance.</returns>
        [NotNull]
        internal EasyUAMonitoredItemArguments ShallowClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemArguments>();

            // MemberwiseClone runs no constructor and no Construct, and shares every reference
            // field, including the callbacks and parameter objects.
            return (EasyUAMonitoredItemArguments)MemberwiseClone();
        }


        /// <summary>
        /// Deep-clones this instance.
        /// </summary>
        /// <returns>The new object instance.</returns>
        [NotNull]
        private EasyUAMonitoredItemArguments DeepClone()
        {
            // Because nothing is deep-copied, Clone and ShallowClone currently give the same kind
            // of copy.
            ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemArguments>();

            var result = ShallowClone();
            // We do not deep-clone anything.
            return result;
        }


        // COM clients cannot reach object.GetType through the default interface, so the runtime
        // type is exposed explicitly. base.GetType still returns the most derived type.
        System.Type _EasyUAMonitoredItemArguments.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}
