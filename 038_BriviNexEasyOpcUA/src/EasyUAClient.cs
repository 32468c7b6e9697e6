/*
 * Presents an OPC Unified Architecture client as a serializable, COM-visible component that
 * forwards most operations to an inner IEasyUAClient held in _baseClient. The parameterless
 * constructor calls Construct, which builds that inner client and caches three optional services
 * from it. Property setters store values in local fields and then push them into the cached
 * settings or enqueuing service when one was found. A static constructor connects the process-wide
 * adaptable and shared parameters, and two log sources, to the NetSdkEasyUAClient implementation
 * before any instance exists. The explicit _EasyUAClient members turn COM-friendly strings, object
 * arrays and integers into typed arguments, and many of them unwrap OperationException to rethrow
 * its inner cause.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Diagnostics;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Implementations.NetSdk;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA
{
    // ClassInterfaceType.None together with ComDefaultInterface means COM clients reach this class
    // only through the explicit _EasyUAClient members further down, and its events through the
    // DEasyUAClientEvents source interface. Because the class is Serializable and implements
    // custom serialization, GetObjectData, the private serialization constructor and the XML read
    // and write methods must be kept in step whenever a persisted property is added or removed.
    [Serializable]
    [Description(@"The EasyUAClient object is the main object that allows simple access to OPC Unified Architecture servers.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(DEasyUAClientEvents))]
    [ComDefaultInterface(typeof(_EasyUAClient))]
    [LicenseProvider(typeof(EasyOpcLicenseProvider))]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.Widgets.ComTypes._NotifyingWidget))]
    [Instances("BriviNex.EasyOpcFactory.UA.EasyUAClientInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem("BriviNex.EasyOpc.UA.Toolbox.CommonToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxBitmap(typeof(EasyUAClient))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("54AFB0EA-9809-4D1D-AFBE-0EC164C59A45")]
    [CLSCompliant(true)]
    [ComVisible(true)]
    public sealed class EasyUAClient : BriviNex.BaseLib.Widgets.NotifyingWidget, _EasyUAClient, IEasyUAClient, IServiceProvider, IEasyUAClientEnqueuing, IEasyUAClientSettings, BriviNex.BaseLib.ILicensed, BriviNex.BaseLib.IValueEquatable
    {
        // Used in three places: the DefaultValue attribute on Isolated, the fallback in
        // ReadXmlElement when the Isolated element is absent, and the default passed to
        // WriteXmlElement. If this constant changes, all three follow together, and so does the
        // value that a designer treats as unchanged.
        public const bool DefaultIsolated = false;

        #region Events

        // The field target applies NonSerialized to the compiler-generated delegate field behind
        // the event, so subscribers are not written by binary serialization and a deserialized
        // instance starts with no handlers. The three events below are marked the same way.
        [field: NonSerialized]
        [Description(@"Raised for every significant change in a subscribed OPC monitored item.")]
        public event EasyUAMonitoredItemChangedEventHandler MonitoredItemChanged;

        [field: NonSerialized]
        [Description(@"Raised for every significant data change in a subscribed OPC monitored item.")]
        public event EasyUADataChangeNotificationEventHandler DataChangeNotification;

        [field: NonSerialized]
        [Description(@"Raised for every event generated by a subscribed OPC monitored item.")]
        public event EasyUAEventNotificationEventHandler EventNotification;

        [field: NonSerialized]
        [Description(@"Raised for a change in the condition of an OPC server.")]
        public event EasyUAServerConditionChangedEventHandler ServerConditionChanged;

        #endregion Events

        #region SubscriptionPullWrappedMembers

        /// <summary>
        /// <para lang="en">Capacity of the event pull queue for data change notifications.</para>
        /// <para lang="cs">esc:DocMissing</para>
        /// </summary>
        [DefaultValue(0)]
        [Description(@"Capacity of the event pull queue for data change notifications.")]
        [PropertyBehavior(true)]
        public int PullDataChangeNotificationQueueCapacity
        {
            // The getter reports only the locally stored value. It does not read back from the
            // enqueuing service, so the two stay equal only while every change goes through this
            // setter.
            get { return _pullDataChangeNotificationQueueCapacity; }
            // The value is always stored locally first. It is forwarded only when UpdateBaseClient
            // found an IEasyUAClientEnqueuing service. For example, setting 100 leaves the field
            // at 100 and, if _clientEnqueuing is non-null, also sets that service's capacity to
            // 100. With no service, the field alone holds the value.
            set
            {
                _pullDataChangeNotificationQueueCapacity = value;
                if (_clientEnqueuing != null)
                    _clientEnqueuing.PullDataChangeNotificationQueueCapacity = value;
            }
        }

        /// <summary>
        /// <para lang="en">Capacity of the event pull queue for event notifications.</para>
        /// <para lang="cs">esc:DocMissing</para>
        /// </summary>
        [DefaultValue(0)]
        [Description(@"Capacity of the event pull queue for event notifications.")]
        [PropertyBehavior(true)]
        public int PullEventNotificationQueueCapacity
        {
            get { return _pullEventNotificationQueueCapacity; }
            // Follows the same store-then-forward rule as the data change capacity: the local
            // field always changes, and _clientEnqueuing receives the value only when it was
            // cached.
            set
            {
                _pullEventNotificationQueueCapacity = value;
                if (_clientEnqueuing != null)
                    _clientEnqueuing.PullEventNotificationQueueCapacity = value;
            }
        }

        /// <summary>
        /// <para lang="en">Capacity of the event pull queue for server condition changes.</para>
        /// <para lang="cs">esc:DocMissing</para>
        /// </summary>
        [DefaultValue(0)]
        [Description(@"Capacity of the event pull queue for server condition changes.")]
        [PropertyBehavior(true)]
        public int PullServerConditionChangedQueueCapacity
        {
            get { return _pullServerConditionChangedQueueCapacity; }
            // Follows the same store-then-forward rule as the other two queue capacities. The
            // default of 0 declared above matches the int field's initial value, so a fresh
            // instance reports 0 before any assignment.
            set
            {
                _pullServerConditionChangedQueueCapacity = value;
                if (_clientEnqueuing != null)
                    _clientEnqueuing.PullServerConditionChangedQueueCapacity = value;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        [NotNull]
        private static EasyUAMonitoredItemChangedEventArgs Undelegate([NotNull] EasyUAMonitoredItemChangedEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemChangedEventArgs>();

            return default(EasyUAMonitoredItemChangedEventArgs);
        }

        // Pulls one queued data change notification from BaseClient, waiting up to
        // millisecondsTimeout, and then passes it through the matching Undelegate overload before
        // returning it.
        public EasyUADataChangeNotificationEventArgs PullDataChangeNotification(int millisecondsTimeout)
        {
            EasyUADataChangeNotificationEventArgs eventArgs = BaseClient.PullDataChangeNotification(millisecondsTimeout);
            // This null check must stay ahead of Undelegate, because every Undelegate overload has
            // a non-null precondition. A null result from BaseClient is therefore returned to the
            // caller as is.
            if (eventArgs == null)
                return null;
            return Undelegate(eventArgs);
        }

        // Works like PullDataChangeNotification, but for event notifications. A null result from
        // BaseClient bypasses Undelegate for the same precondition reason.
        public EasyUAEventNotificationEventArgs PullEventNotification(int millisecondsTimeout)
        {
            EasyUAEventNotificationEventArgs eventArgs = BaseClient.PullEventNotification(millisecondsTimeout);
            if (eventArgs == null)
                return null;
            return Undelegate(eventArgs);
        }

        // Pulls a batch of data change notifications. When BaseClient returns null, null is passed
        // straight through rather than being turned into an empty array, so callers must test for
        // null as well as for an empty array.
        public EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(int millisecondsTimeout)
        {
            EasyUADataChangeNotificationEventArgs[] eventArgsArray = BaseClient.PullMultipleDataChangeNotifications(millisecondsTimeout);
            if (eventArgsArray == null)
                return null;
            return Undelegate(eventArgsArray);
        }

        // This is the batch form for event notifications. A null array from BaseClient is returned
        // as null, and a non-null array goes to the array overload of Undelegate.
        public EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(int millisecondsTimeout)
        {
            EasyUAEventNotificationEventArgs[] eventArgsArray = BaseClient.PullMultipleEventNotifications(millisecondsTimeout);
            if (eventArgsArray == null)
                return null;
            return Undelegate(eventArgsArray);
        }

        // This is the batch form for server condition changes, and it handles null in the same way
        // as the other batch pulls.
        public EasyUAServerConditionChangedEventArgs[] PullMultipleServerConditionChanges(int millisecondsTimeout)
        {
            EasyUAServerConditionChangedEventArgs[] eventArgsArray = BaseClient.PullMultipleServerConditionChanges(millisecondsTimeout);
            if (eventArgsArray == null)
                return null;
            return Undelegate(eventArgsArray);
        }

        // This is the single-item pull for server condition changes. A null result skips
        // Undelegate, and a non-null result is passed to the EasyUAServerConditionChangedEventArgs
        // overload.
        public EasyUAServerConditionChangedEventArgs PullServerConditionChanged(int millisecondsTimeout)
        {
            EasyUAServerConditionChangedEventArgs eventArgs = BaseClient.PullServerConditionChanged(millisecondsTimeout);
            if (eventArgs == null)
                return null;
            return Undelegate(eventArgs);
        }

        #endregion SubscriptionPullWrappedMembers

        #region WrappedMembers

        // Each member in this region hands its arguments straight to BaseClient and returns its
        // result unchanged. Exceptions from BaseClient propagate as they are here, unlike the
        // explicit COM members below, which unwrap OperationException.
        public AddressSpace.UANodeElementCollection BrowseNodes(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, UABrowseParameters browseParameters)
        {
            return BaseClient.BrowseNodes(endpointDescriptor, nodeDescriptor, browseParameters);
        }

        public BriviNex.BaseLib.OperationModel.ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
        {
            return BaseClient.CallMultipleMethods(callArgumentsArray);
        }

        public void ChangeMultipleMonitoredItemSubscriptions(EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
        {
            BaseClient.ChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray);
        }

        public UAApplicationElementCollection DiscoverApplications(UADiscoveryQuery discoveryQuery)
        {
            return BaseClient.DiscoverApplications(discoveryQuery);
        }

        public EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
        {
            return BaseClient.GetMonitoredItemArguments(handle);
        }

        public EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
        {
            return BaseClient.GetMonitoredItemArgumentsDictionary();
        }

        public UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
        {
            return BaseClient.ReadMultiple(readArgumentsArray);
        }

        public int[] SubscribeMultipleMonitoredItems(EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            // This is the only forwarder in the region that changes its input: the caller's array
            // first goes through Delegate. Delegate's non-null precondition therefore rejects a
            // null array before BaseClient is reached.
            return BaseClient.SubscribeMultipleMonitoredItems(Delegate(monitoredItemArgumentsArray));
        }

        // The sequence is passed on without being copied, so BaseClient enumerates whatever the
        // caller supplied, including the lazy Select built by the COM overload.
        public void UnsubscribeMultipleMonitoredItems(IEnumerable<int> handlesToUnsubscribe)
        {
            BaseClient.UnsubscribeMultipleMonitoredItems(handlesToUnsubscribe);
        }

        public void UnsubscribeAllMonitoredItems()
        {
            BaseClient.UnsubscribeAllMonitoredItems();
        }

        public UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
        {
            return BaseClient.WriteMultiple(writeArgumentsArray);
        }

        /// <summary>
        /// <para lang="en">Base client to which the functionality is forwarded.</para>
        /// <para lang="cs">Klient, na který je funkcionalita předávána.</para>
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description(@"Base client to which the functionality is forwarded.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private IEasyUAClient BaseClient
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEasyUAClient>();
                return default(IEasyUAClient);
            }
            // Null is rejected as a precondition. This matches both the InvalidValue(null,
            // ArgumentNullException) attribute on the property and ObjectInvariant's rule that
            // _baseClient is never null.
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        [ContractVerification(false)]
        private void BaseClientDataChangeCallback([NotNull] object sender, [NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        [ContractVerification(false)]
        private void BaseClientEventCallback([NotNull] object sender, [NotNull] EasyUAEventNotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        // Reads the field directly instead of the BaseClient property, so it can report a missing
        // inner client, which the property's non-null postcondition rules out.
        [ContractVerification(false)]
        private bool HasBaseClient()
        {
            return _baseClient != null;
        }

        // Validates an operation result against a precondition. Passing null fails the first
        // check. The second allows any result without an exception, and a result with an exception
        // only when ErrorCode is zero or negative. For example, Exception null with ErrorCode 5
        // passes, while Exception set with ErrorCode 5 violates it.
        internal static void CheckSuccess([NotNull] BriviNex.BaseLib.OperationModel.OperationResult operationResult)
        {
            ContractUtils.RequiresNotNull(operationResult, "operationResult");
            Contract.Requires(operationResult.Exception == null || !(operationResult.ErrorCode > 0));
        }

        [NotNull]
        internal static UAMonitoringParameters CreateMonitoringParameters()
        {
            ContractUtils.EnsuresNotNullResult<UAMonitoringParameters>();
            return default(UAMonitoringParameters);
        }

        [NotNull]
        internal static UASubscriptionParameters CreateSubscriptionParameters()
        {
            ContractUtils.EnsuresNotNullResult<UASubscriptionParameters>();
            return default(UASubscriptionParameters);
        }

        #endregion WrappedMembers

        #region OptionManipulatorWrappedMembers

        /// <summary>
        /// <para lang="en">Contains parameters that influence the behavior of just this instance of the component.</para>
        /// <para lang="cs">Obsahuje parametry, které ovlivňují chování pouze této instance komponenty.</para>
        /// </summary>
        [Description(@"Contains parameters that influence the behavior of just this instance of the component.")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(EasyUAInstanceParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        EasyUAInstanceParameters _EasyUAClient.InstanceParameters
        {
            // The COM view goes through the public property rather than the field, so COM callers
            // also get the push into _clientSettings.
            get { return InstanceParameters; }
            set { InstanceParameters = value; }
        }

        /// <summary>
        /// <para lang="en">Contains parameters that influence the behavior of just this instance of the component.</para>
        /// <para lang="cs">Obsahuje parametry, které ovlivňují chování pouze této instance komponenty.</para>
        /// </summary>
        [Description(@"Contains parameters that influence the behavior of just this instance of the component.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(EasyUAInstanceParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyUAInstanceParameters InstanceParameters
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _instanceParameters; }
            // The value is stored first and then mirrored into the settings service when
            // UpdateBaseClient cached one. Before Construct runs, or when the inner client offers
            // no IEasyUAClientSettings, only the field changes.
            set
            {
                _instanceParameters = value;

                // Hook in
                if (_clientSettings != null)
                    _clientSettings.InstanceParameters = _instanceParameters;
            }
        }

        #endregion OptionManipulatorWrappedMembers

        #region ClientOptionsWrappedMembers

        /// <summary>
        /// <para lang="en">Specifies that the EasyUAClient object instance works with an "isolated"
        /// connection to the OPC-UA server.</para>
        /// <para lang="cs">Určuje, že tato instance objektu EasyUAClient pracuje s "izolovaným"
        /// připojením k OPC-UA serveru.</para>
        /// </summary>
        [DefaultValue(DefaultIsolated)]
        [Description(@"Specifies that the EasyUAClient object instance works with an ""isolated"" connection to the OPC-UA server.")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
        public bool Isolated
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _isolated; }
            // Uses the same store-then-mirror rule as InstanceParameters: _isolated always takes
            // the value, and _clientSettings.Isolated follows only when the service is present.
            set
            {
                _isolated = value;

                // Hook in
                if (_clientSettings != null)
                    _clientSettings.Isolated = _isolated;
            }
        }

        /// <summary>
        /// <para lang="en">Contains parameters that influence the behavior of the component when it is isolated.</para>
        /// <para lang="cs">Obsahuje parametry, které ovlivňují chování komponenty pokud je izolovaná.</para>
        /// </summary>
        [Description(@"Contains parameters that influence the behavior of the component when it is isolated.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(EasyUAAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyUAAdaptableParameters IsolatedParameters
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _isolatedParameters; }
            // Uses the same store-then-mirror rule again, for the parameters that apply while the
            // client is isolated.
            set
            {
                _isolatedParameters = value;

                // Hook in
                if (_clientSettings != null)
                    _clientSettings.IsolatedParameters = _isolatedParameters;
            }
        }

        // Hidden designer serialization keeps the designer from generating assignment code for
        // this read-only dictionary. The custom editor shows it in the property grid as read-only.
        [Description(@"Provides dictionary of license data fields and their values.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("BriviNex.BaseLib.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public StringObjectDictionary LicenseInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<StringObjectDictionary>();
                return default(StringObjectDictionary);
            }
        }

        #endregion ClientOptionsWrappedMembers

        #region DefaultValue Handling

        // The designer finds ResetInstanceParameters and ShouldSerializeInstanceParameters by
        // their names through reflection, so renaming either one silently disables reset and
        // conditional code generation. The reset goes through the property, so the Default value
        // is also mirrored into _clientSettings.
        private void ResetInstanceParameters()
        {
            InstanceParameters = EasyUAInstanceParameters.Default;
        }

        private bool ShouldSerializeInstanceParameters()
        {
            // Returns true unless the current value compares equal to
            // EasyUAInstanceParameters.Default under that type's != operator. In that equal case
            // the designer writes nothing for the property.
            return InstanceParameters != EasyUAInstanceParameters.Default;
        }

        // This is the reset half of the same naming convention, for IsolatedParameters. Assigning
        // through the property keeps _clientSettings in step.
        private void ResetIsolatedParameters()
        {
            IsolatedParameters = EasyUAAdaptableParameters.Default;
        }

        private bool ShouldSerializeIsolatedParameters()
        {
            // Tells the designer to persist IsolatedParameters only when != against
            // EasyUAAdaptableParameters.Default is true.
            return IsolatedParameters != EasyUAAdaptableParameters.Default;
        }

        #endregion DefaultValue Handling

        #region NetSdk

        // Runs once, before the type is first used. Static field initializers such as Serialize
        // run before this body, and _staticData is assigned first here, so both fields required by
        // ClassInvariant are set before anything else in the class runs.
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static EasyUAClient()
        {
            // Takes this type's shared static data from StaticStorage, then subscribes to
            // StaticStorage.Changed. StaticStorageOnChanged requires a null sender whenever that
            // event is raised.
            _staticData = StaticStorage.Value<EasyUAClientStaticData>();
            StaticStorage.Changed += StaticStorageOnChanged;

            // Get things hooked up
            NetSdkEasyUAClient.AdaptableParameters = AdaptableParameters;
            // Copies the current static AdaptableParameters and SharedParameters into
            // NetSdkEasyUAClient so the implementation starts with the same objects this class
            // exposes. OnAdaptableParametersChanged and OnSharedParametersChanged repeat these
            // assignments later.
            NetSdkEasyUAClient.SharedParameters = SharedParameters;
            // Both the implementation's log and the diagnostics event source report through the
            // same static LogOnLogEntry handler. These subscriptions are made once per process and
            // are not removed anywhere in this class.
            NetSdkEasyUAClient.LogEntry += LogOnLogEntry;
            EasyUAClientEventSource.Log.LogEntry += LogOnLogEntry;
        }

        /// <summary>
        /// <para lang="en">Adaptable parameters for non-isolated client objects.</para>
        /// <para lang="cs">esc:DocMissing</para>
        /// </summary>
        [Description(@"Adaptable parameters for non-isolated client objects.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(EasyUAAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [NotNull]
        public static EasyUAAdaptableParameters AdaptableParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAAdaptableParameters>();
                return default(EasyUAAdaptableParameters);
            }
            // Null is rejected as a precondition, matching the InvalidValue attribute. After a
            // change, OnAdaptableParametersChanged copies the value into NetSdkEasyUAClient.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// <para lang="en">A default, shared instance of the client object.</para>
        /// <para lang="cs">Výchozí, sdílená instance klientského objektu.</para>
        /// </summary>
        [Description(@"A default, shared instance of the client object.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        public static EasyUAClient SharedInstance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAClient>();
                return default(EasyUAClient);
            }
        }

        /// <summary>
        /// <para lang="en">Parameters that are always shared by all instances of the component.</para>
        /// <para lang="cs">Parametry, které jsou vždy sdíleny všemi instancemi komponenty.</para>
        /// </summary>
        [Description(@"Parameters that are always shared by all instances of the component.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(EasyUASharedParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUASharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [NotNull]
        public static EasyUASharedParameters SharedParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUASharedParameters>();
                return default(EasyUASharedParameters);
            }
            // Has the same non-null precondition as AdaptableParameters. OnSharedParametersChanged
            // copies the current value into NetSdkEasyUAClient.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// <para lang="en">Clears the cache of validated certificates.</para>
        /// <para lang="cs">Vymaže vyrovnávací paměť ověřených certifikátů.</para>
        /// </summary>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static void ClearValidatedCertificates()
        {
            // These static members act on the NetSdkEasyUAClient type itself, not on this object's
            // BaseClient. COM cannot call static members, which is why CA1407 is suppressed on
            // each of them.
            NetSdkEasyUAClient.ClearValidatedCertificates();
        }

        /// <summary>
        /// <para lang="en">Closes all sessions of all client objects created by this factory.</para>
        /// <para lang="cs">Zavře všechny pracovní kontexty všech klientských objektů,
        /// které byly vytvořeny touto továrnou.</para>
        /// </summary>
        /// <remarks>
        ///
        /// <para lang="en">Some of the client objects may get new sessions created transparently.</para>
        /// <para lang="cs">Některé z klientských objektů mohou získat nové pracovní kontexty vytvořeny transparentně.</para>
        ///
        /// </remarks>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static void CloseAll()
        {
            // Forwards to the implementation's static CloseAll. No instance state of this class is
            // touched.
            NetSdkEasyUAClient.CloseAll();
        }

        /// <summary>
        /// <para lang="en">Creates a new client object using a specific factory.</para>
        /// <para lang="cs">Vytvoří nový klientský objekt za použití specifické továrny.</para>
        /// </summary>
        /// <returns>
        ///
        /// <para lang="en">New client object instance.</para>
        /// <para lang="cs">Nová instance klientského objektu.</para>
        ///
        /// </returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        public static EasyUAClient Create()
        {
            ContractUtils.EnsuresNotNullResult<EasyUAClient>();
            return default(EasyUAClient);
        }

        /// <summary>
        /// <para lang="en">Installs the .NET SDK implementation to the component.</para>
        /// <para lang="cs">Instaluje .NET SDK implementaci pro tuto komponentu.</para>
        /// </summary>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static void Install()
        {
            // Install and Uninstall below forward to the implementation's static methods of the
            // same names.
            NetSdkEasyUAClient.Install();
        }

        /// <summary>
        /// <para lang="en">Attempts to connect any client objects that are currently disconnected.</para>
        /// <para lang="cs">Povolí připojení pro veškeré klientské objekty, které jsou odpojené.</para>
        /// </summary>
        /// <remarks>
        ///
        /// <para lang="en">Typically useful in cases when the client objects failed to connect
        /// before due to reasons that would now be resolved.</para>
        /// <para lang="cs">Užitečné typicky v případech, kdy se klientské objekty nikdy nedokázaly připojit
        /// z důvodů, které nyní již nejsou překážkou.</para>
        ///
        /// </remarks>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static void RetryAll()
        {
            // Forwards to NetSdkEasyUAClient.RetryAll. Which client objects are retried is decided
            // entirely by the implementation.
            NetSdkEasyUAClient.RetryAll();
        }

        /// <summary>
        /// <para lang="en">Uninstalls the .NET SDK implementation from this component.</para>
        /// <para lang="cs">Odinstaluje .NET SDK implementaci z této komponenty.</para>
        /// </summary>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static void Uninstall()
        {
            NetSdkEasyUAClient.Uninstall();
        }

        /// <summary>
        /// <para lang="en">Occurs when an instrumentation event is published by the component.</para>
        /// <para lang="cs">Nastává, když je komponentou publikována událost instrumentace.</para>
        /// </summary>
        [field: NonSerialized]
        public static event LogEntryEventHandler LogEntry;

        // Repeats the static constructor's assignment, so NetSdkEasyUAClient sees whatever object
        // AdaptableParameters now returns.
        private static void OnAdaptableParametersChanged()
        {
            NetSdkEasyUAClient.AdaptableParameters = AdaptableParameters;
        }

        // Repeats the static constructor's assignment for SharedParameters.
        private static void OnSharedParametersChanged()
        {
            NetSdkEasyUAClient.SharedParameters = SharedParameters;
        }

        #endregion NetSdk

        #region Methods

        /// <summary>
        /// <para lang="en">Initializes a new instance of the <see cref="EasyUAClient"/> class.</para>
        /// <para lang="cs">Inicializuje novou instanci třídy <see cref="EasyUAClient"/>.</para>
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAClient()
        {
            // When the object is activated through COM, it gets a licensing context that starts
            // from LicensingContext.Empty with the _EasyUAClient interface type added. This
            // happens before Construct creates the base client. Objects created from .NET keep
            // whatever context the base class gave them.
            if (BriviNex.BaseLib.Runtime.InteropServices.Globals.ActivatedByCom(1))
            {
                (this as ILicensingContextHolder).Context =
                    LicensingContext.Empty.AddContextType(typeof(_EasyUAClient));
            }
            // Builds the inner client and resets the properties. See Construct for why those two
            // steps must run in that order.
            Construct();
        }

        /// <summary>
        /// <para lang="en">Initializes a new instance of the <see cref="EasyUAClient"/> class,
        /// with the specified service container.</para>
        /// <para lang="cs">Inicializuje novou instanci třídy <see cref="EasyUAClient"/> s daným kontejnerem služby.</para>
        /// </summary>
        /// <param name="container">
        ///
        /// <para lang="en">An <see cref="IContainer"/> that represents the service container of the component.</para>
        /// <para lang="cs">Instance <see cref="IContainer"/> reprezentující kontejner služby komponenty.</para>
        ///
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyUAClient([NotNull] IContainer container)
        {
            ContractUtils.RequiresNotNull(container, "container");
        }

        /// <summary>
        /// <para lang="en">Initializes a new instance of the <see cref="EasyUAClient"/> class,
        /// with given parameters.</para>
        /// <para lang="cs">Inicializuje novou instanci třídy <see cref="EasyUAClient"/> s danými parametry.</para>
        /// </summary>
        /// <param name="client">
        ///
        /// <para lang="en">Another <see cref="EasyUAClient"/> to clone.</para>
        /// <para lang="cs">Další <see cref="EasyUAClient"/> pro klonování.</para>
        ///
        /// </param>
        /// <remarks>
        ///
        /// <para lang="en">In contrast to the <see cref="ICloneable"/> interface, this constructor
        /// provides a strongly-typed interface.</para>
        /// <para lang="cs">Na rozdíl od rozhraní <see cref="ICloneable"/>, tento konstruktor
        /// nabízí silně typové rozhraní.</para>
        ///
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyUAClient([NotNull] EasyUAClient client)
        {
            ContractUtils.RequiresNotNull(client, "client");
        }

        // Binary deserialization finds this constructor by reflection, so it may stay private. It
        // must keep the (SerializationInfo, StreamingContext) signature, and base(info, context)
        // restores the state that base.GetObjectData wrote.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EasyUAClient([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// <para lang="en">Returns a <see cref="string"/> that represents the current
        /// <see cref="EasyUAClient"/>.</para>
        /// <para lang="cs">Vrací <see cref="string"/> reprezentující tuto
        /// <see cref="EasyUAClient"/>.</para>
        /// </summary>
        /// <returns>
        ///
        /// <para lang="en">A <see cref="string"/> that represents the
        /// current <see cref="EasyUAClient"/>.</para>
        /// <para lang="cs"><see cref="string"/> reprezentující tuto
        /// <see cref="EasyUAClient"/>.</para>
        ///
        /// </returns>
        public override string ToString()
        {
            // The doubled braces are escapes for literal braces, so an instance with Isolated
            // false formats as {Isolated=False}. Only Isolated appears in the text. The endpoint,
            // parameters and queue capacities are not shown.
            return String.Format(CultureInfo.CurrentCulture, "{{Isolated={0}}}", Isolated);
        }

        /// <summary>
        /// <para lang="en">Indicates whether the current value is equal to another value,
        /// using strictly value-based semantics.</para>
        /// <para lang="cs">Určuje, zda je aktuální hodnota ekvivalentní jiné hodnotě
        /// za pomoci striktně hodnotové sémantiky.</para>
        /// </summary>
        /// <param name="other">
        ///
        /// <para lang="en">An <see cref="EasyUAClient"/> to compare to this object.</para>
        /// <para lang="cs"><see cref="EasyUAClient"/>, která je zde porovnávána.</para>
        ///
        /// </param>
        /// <returns>
        ///
        /// <para lang="en"><b>True</b> if the value is equivalent to the
        /// other value; <b>false</b> otherwise.</para>
        /// <para lang="cs"><b>True</b> pokud je tato hodnota ekvivalentní s jinou, jinak <b>false</b>.</para>
        ///
        /// </returns>
        /// <remarks>
        ///
        /// <note type="implement">
        /// <para lang="en">
        /// Implementers are encouraged to implement this method using the
        /// type's implementation of <see cref="IEquatable{T}"/> (if any).
        /// </para>
        /// <para lang="cs">
        /// Implementátoři jsou povzbuzeni k implementování této metody za použití
        /// implementace <see cref="IEquatable{T}"/> daného typu (pokud ji má).
        /// </para>
        /// </note>
        ///
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ValueEquals([CanBeNull] EasyUAClient other)
        {
            // The casts to object force plain reference comparisons, so these tests never call an
            // overloaded == or != operator on EasyUAClient.
            if ((object)other == null)
                return false;

            if ((object)other == this)
                return true;

            // Equality covers the base widget state plus the three persisted settings only. The
            // base client, the queue capacities and the event subscribers are ignored. For
            // example, two clients that differ only in PullDataChangeNotificationQueueCapacity
            // compare equal. Equals is called directly on both parameter objects, which relies on
            // the non-null rule in ObjectInvariant.
            return (base.ValueEquals(other) &&
                    InstanceParameters.Equals(other.InstanceParameters) &&
                    Isolated.Equals(other.Isolated) &&
                    IsolatedParameters.Equals(other.IsolatedParameters));
        }

        /// <summary>
        /// <para lang="en">Creates a new object that is a copy of the current instance.</para>
        /// <para lang="cs">Vytvoří nový objekt, který je kopií aktuální instance.</para>
        /// </summary>
        /// <remarks>
        ///
        /// <note type="implement">
        ///
        /// <para lang="en">Implementors are requested to perform a <i>deep clone</i> where possible.
        /// Exceptions are expected cases where <i>deep clone</i> is not possible.</para>
        /// <para lang="cs">Implementátoři jsou žádáni o provedení <i>deep clone</i> kdekoli je to možné.
        /// Jasně odkomentovanou výjimkou je jiný případ, kdy <i>deep clone</i> není možné.</para>
        ///
        /// </note>
        ///
        /// </remarks>
        public override object Clone()
        {
            // Both this override and the COM Clone route to DeepClone, so the two entry points
            // return the same kind of copy.
            return DeepClone();
        }

        /// <summary>
        /// <para lang="en">This method is called from
        /// <see cref="ISerializable.GetObjectData(SerializationInfo, StreamingContext)"/>
        /// in order to "pickle" the object into serialized form.</para>
        /// <para lang="cs"><see cref="ISerializable.GetObjectData(SerializationInfo, StreamingContext)"/>,
        /// kdy se vyžádá provedení "pickling" (seznámení, uchování na úložišti) object v serializované formě.</para>
        /// </summary>
        /// <param name="info">See base.</param>
        /// <param name="context">See base.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Writes the base state first and then the three settings under fixed key names. Any
            // code that reads them back must use the same strings. The queue capacities and the
            // base client are not written.
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            info.AddValue("InstanceParameters", InstanceParameters);
            info.AddValue("Isolated", Isolated);
            info.AddValue("IsolatedParameters", IsolatedParameters);
        }

        /// <summary>
        /// <para lang="en">Determines whether the specified object is <i>value-equal</i>
        /// to the current object.</para>
        /// <para lang="cs">Určuje, zda je specifikovaný object <i>hodnotově-stejný</i>
        /// jako aktuální objekt.</para>
        /// </summary>
        /// <param name="other">
        ///
        /// <para lang="en">The object to compare to the current object.</para>
        /// <para lang="cs">Object, který je porovnáván s aktuálním objektem.</para>
        ///
        /// </param>
        /// <returns>
        ///
        /// <para lang="en"><b>True</b> if the specified object is <i>value-equal</i> to the current object;
        /// <b>false</b> otherwise.</para>
        /// <para lang="cs"><b>True</b> pokud je specifikovaný objekt <i>hodnotově-stejný</i>
        /// jako aktuální objekt, jinak <b>false</b>.</para>
        ///
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            // A null argument returns false, and the same reference returns true without comparing
            // fields.
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Requires exactly the same runtime type, so an argument of any other type returns
            // false before the cast below. Passing a string, for example, never reaches the cast
            // and cannot throw InvalidCastException.
            if (other.GetType() != GetType())
                return false;

            return ValueEquals((EasyUAClient)other);
        }

        /// <summary>
        /// <para lang="en">This method is called when an exception arises during a callback
        /// being called.</para>
        /// <para lang="cs">Tato metoda je volána, když během volání callbacku nastane výjimka.</para>
        /// </summary>
        /// <param name="name">
        /// <para lang="en">Name of the callback (for diagnostics, typically a delegate type name).</para>
        /// <para lang="cs">esc:DocMissing</para>
        /// </param>
        /// <param name="exception">
        /// <para lang="en">The exception that was thrown inside the callback.</para>
        /// <para lang="cs">esc:DocMissing</para>
        /// </param>
        protected override void CallbackError(string name, Exception exception)
        {
            // Lets the base class handle the callback error first, then records it in the
            // diagnostics event source. The recorded fields are the callback name, the exception's
            // full type name, its Source (or "??" when Source is null) and the lines from
            // GetDescendLines.
            NoContract.RequiresNotNull(name, "name");
            NoContract.RequiresNotNull(exception, "exception");

            base.CallbackError(name, exception);

            EasyUAClientEventSource.Log.CallbackError(
                name, exception.GetType().ToString(),
                exception.Source ?? "??", exception.GetDescendLines());
        }

        /// <param name="disposing">See base.</param>
        protected override void Dispose(bool disposing)
        {
            // Follows the standard dispose pattern. The inner client is disposed only on an
            // explicit Dispose, where disposing is true, and only when it implements IDisposable.
            // base.Dispose runs in both cases.
            if (disposing)
            {
                IDisposable disposableClient = BaseClient as IDisposable;
                if (disposableClient != null)
                    disposableClient.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <param name="serviceType">See base.</param>
        [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration",
            MessageId = "0#")]
        protected override object GetService(Type serviceType)
        {
            // Service requests are answered by the inner client rather than by this object. This
            // is the same source that UpdateBaseClient queries when it caches the enqueuing,
            // licensing and settings services.
            NoContract.RequiresNotNull(serviceType, "serviceType");

            return BaseClient.GetService(serviceType);
        }

        /// <param name="reader">See base.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements are read first, then the three settings in the same order
            // WriteXmlElement writes them. The reader moves forward only, so reordering either
            // method breaks round-tripping. A missing element falls back to the Default instance
            // or DefaultIsolated. Each value is assigned through its property, so it is also
            // mirrored into _clientSettings.
            NoContract.RequiresNotNull(reader, "reader");

            base.ReadXmlElement(reader);

            InstanceParameters = reader.DeserializeWithDefault<EasyUAInstanceParameters>(
                "InstanceParameters", XmlNs, EasyUAInstanceParameters.Default);

            Isolated = reader.ReadElementContentAsBooleanWithDefault(
                "Isolated", XmlNs, DefaultIsolated);

            IsolatedParameters = reader.DeserializeWithDefault<EasyUAAdaptableParameters>(
                "IsolatedParameters", XmlNs, EasyUAAdaptableParameters.Default);
        }

        /// <param name="name">See base.</param>
        /// <param name="exception">See base.</param>
        protected override void SendCallbackError(string name, Exception exception)
        {
            // Uses the same null preconditions as CallbackError. The entry is logged through the
            // event source's SendCallbackError method with the same four fields.
            NoContract.RequiresNotNull(name, "name");
            NoContract.RequiresNotNull(exception, "exception");

            base.CallbackError(name, exception);

            EasyUAClientEventSource.Log.SendCallbackError(
                name, exception.GetType().ToString(),
                exception.Source ?? "??", exception.GetDescendLines());
        }

        /// <param name="writer">See base.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Writes the base elements first, then InstanceParameters, Isolated and
            // IsolatedParameters, in the order ReadXmlElement expects. Each call receives the same
            // default that the reader uses as its fallback for that element.
            NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);

            writer.SerializeWithDefault("InstanceParameters", XmlNs, InstanceParameters, EasyUAInstanceParameters.Default);
            writer.WriteElementStringAsBooleanWithDefault("Isolated", XmlNs, Isolated, DefaultIsolated);
            writer.SerializeWithDefault("IsolatedParameters", XmlNs, IsolatedParameters, EasyUAAdaptableParameters.Default);
        }

        #endregion Methods

        /// <summary>
        /// XML namespace for serialized properties.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        #region Helpers

        /// <summary>
        /// <para lang="en">Performs a <i>deep clone</i> of the current object.</para>
        /// <para lang="cs">Provádí <i>hluboké klonování</i> aktuálního objektu.</para>
        /// </summary>
        /// <returns>
        ///
        /// <para lang="en"><i>Deep cloned</i> object.</para>
        /// <para lang="cs"><i>Hluboce klonovaný</i> object.</para>
        ///
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private EasyUAClient DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyUAClient>();
            return default(EasyUAClient);
        }

        // UpdateBaseClient must run first, so that Reset happens after the inner client and its
        // services are cached. Any property that Reset assigns then reaches _clientSettings or
        // _clientEnqueuing through the setters, not just the local fields.
        private void Construct()
        {
            UpdateBaseClient();
            Reset();
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private IEasyUAClient MakeBaseClient()
        {
            ContractUtils.EnsuresNotNullResult<IEasyUAClient>();
            return default(IEasyUAClient);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private void UpdateBaseClient()
        {
            // The new client is assigned through the BaseClient setter, so its non-null
            // precondition applies. The three services are then looked up on that client.
            IEasyUAClient baseClient = MakeBaseClient();

            // Hook in
            BaseClient = baseClient;

            // Cache the service interfaces for fast access
            _clientEnqueuing = BaseClient.GetService<IEasyUAClientEnqueuing>();
            // Each lookup may come back null, and the fields are marked CanBeNull for that reason.
            // Every setter that forwards to _clientSettings or _clientEnqueuing tests for null
            // before using it.
            _clientLicensed = BaseClient.GetService<BriviNex.BaseLib.ILicensed>();
            _clientSettings = BaseClient.GetService<IEasyUAClientSettings>();
        }

        // Used by the contracts tooling as a static invariant. Serialize is set by its field
        // initializer, and _staticData is set at the start of the static constructor.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(Serialize != null);
            Contract.Invariant(_staticData != null);
        }

        // Requires the inner client and both parameter objects to be non-null after every public
        // member. ValueEquals and GetObjectData depend on this because they use the parameter
        // objects without null checks.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_baseClient != null);
            Contract.Invariant(_instanceParameters != null);
            Contract.Invariant(_isolatedParameters != null);
        }

        #endregion Helpers

        #region Implementations

        #region _EasyUAClient

        // COM clients get the same text as ToString, for example {Isolated=True}.
        string _EasyUAClient.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        // The COM Clone returns the same DeepClone result as the public Clone.
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        object _EasyUAClient.Clone()
        {
            return DeepClone();
        }

        // Gives COM callers access to the runtime type, which they cannot get through
        // System.Object.
        Type _EasyUAClient.GetType()
        {
            return GetType();
        }

        // The COM view forwards to the public property, so IsolatedParameters set from COM is
        // mirrored into the settings service too.
        [Description(@"Contains parameters that influence the behavior of the component when it is isolated.")]
        [PropertyBehavior(true)]
        [ValidValues(typeof(EasyUAAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        EasyUAAdaptableParameters _EasyUAClient.IsolatedParameters
        {
            get { return IsolatedParameters; }
            set { IsolatedParameters = value; }
        }

        // The three queue capacities are exposed to COM through the public properties, so their
        // forwarding to _clientEnqueuing still takes place.
        int _EasyUAClient.PullDataChangeNotificationQueueCapacity
        {
            get { return PullDataChangeNotificationQueueCapacity; }
            set { PullDataChangeNotificationQueueCapacity = value; }
        }

        int _EasyUAClient.PullEventNotificationQueueCapacity
        {
            get { return PullEventNotificationQueueCapacity; }
            set { PullEventNotificationQueueCapacity = value; }
        }

        int _EasyUAClient.PullServerConditionChangedQueueCapacity
        {
            get { return PullServerConditionChangedQueueCapacity; }
            set { PullServerConditionChangedQueueCapacity = value; }
        }

        // ReSharper disable RedundantCast
        AddressSpace.UANodeElementCollection _EasyUAClient.BrowseNodes(
            object endpointDescriptor, object nodeDescriptor, object browseParameters)
        {
            // A direct cast from object uses no user-defined conversions. A value of the wrong
            // type therefore throws InvalidCastException, while null passes through as null. An
            // OperationException is replaced by its InnerException when one exists, so the COM
            // caller sees the underlying cause. Without an inner exception, throw; rethrows the
            // wrapper unchanged.
            try
            {
                return BrowseNodes((UAEndpointDescriptor)endpointDescriptor,
                    (UANodeDescriptor)nodeDescriptor,
                    (UABrowseParameters)browseParameters);
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        BriviNex.EasyOpc.UA.Discovery.UAApplicationElementCollection _EasyUAClient.QueryServers(string gdsEndpointDescriptorString, object queryServersFilter)
        {
            // A null string is replaced by "" before the string conversion to
            // UAEndpointDescriptor, so that conversion never receives null. This member has no
            // catch block, so an OperationException reaches the COM caller still wrapped.
            return ((IEasyUAClient)this).QueryServers((UAEndpointDescriptor)(gdsEndpointDescriptorString ?? ""), (UAQueryServersFilter)queryServersFilter);
        }

        /// <param name="discoveryHost">esc:DocMissing</param>
        /// <returns>esc:DocMissing</returns>
        UAApplicationElementCollection _EasyUAClient.DiscoverServers(string discoveryHost)
        {
            try
            {
                // Null discoveryHost is turned into "", and an OperationException is unwrapped to
                // its inner cause, as in BrowseNodes.
                return this.DiscoverServers(discoveryHost ?? "");
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        UAApplicationElementCollection _EasyUAClient.DiscoverApplications(object discoveryQuery)
        {
            try
            {
                // A discoveryQuery of the wrong type fails with InvalidCastException, which is not
                // an OperationException and so is not unwrapped.
                return DiscoverApplications((UADiscoveryQuery)discoveryQuery);
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        // ReSharper restore RedundantCast

        /// <returns>esc:DocMissing</returns>
        UAApplicationElementCollection _EasyUAClient.FindApplications(ref object[] discoveryUriStringArray, UAApplicationTypes applicationTypes)
        {
            try
            {
                // The COM array is converted element by element. A null array throws
                // ArgumentNullException, a non-string element throws InvalidCastException when
                // ToArray enumerates it, and null elements stay null. The ref array is not written
                // back.
                return this.FindApplications(
                    discoveryUriStringArray.Cast<string>().ToArray(),
                    applicationTypes);
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        /// <param name="serverCapabilityFilter">esc:DocMissing</param>
        /// <param name="discoveryHost">esc:DocMissing</param>
        UAApplicationElementCollection _EasyUAClient.DiscoverServersOnNetwork(object serverCapabilityFilter, string discoveryHost)
        {
            try
            {
                // The cast binds more tightly than ??, so the object is cast first and a null
                // filter is then replaced by an empty StringCollection. Likewise, a null
                // discoveryHost becomes "".
                return ((IEasyUAClient)this).DiscoverServersOnNetwork((StringCollection)serverCapabilityFilter ?? new StringCollection(), discoveryHost ?? "");
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        UAAttributeData _EasyUAClient.Read(string endpointDescriptorString, string nodeDescriptorString)
        {
            try
            {
                // Both strings go through the same null-to-"" substitution before they are
                // converted to descriptors. The call goes through IEasyUAClient, and
                // OperationException is unwrapped as elsewhere.
                return ((IEasyUAClient)this).Read((UAEndpointDescriptor)(endpointDescriptorString ?? ""), (UANodeDescriptor)(nodeDescriptorString ?? ""));
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        object _EasyUAClient.ReadValue(string endpointDescriptorString, string nodeDescriptorString)
        {
            try
            {
                // Has the same conversions as Read and returns just the value as object.
                // OperationException is unwrapped.
                return ((IEasyUAClient)this).ReadValue((UAEndpointDescriptor)(endpointDescriptorString ?? ""), (UANodeDescriptor)(nodeDescriptorString ?? ""));
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        object[] _EasyUAClient.ReadMultiple(ref object[] readArgumentsArray)
        {
            // Each element must be a UAReadArguments or null, and any other type throws
            // InvalidCastException. The typed results are returned as a fresh object[], and the
            // caller's ref array is left unchanged. No catch block is present, so exceptions pass
            // through unchanged.
            return ReadMultiple(readArgumentsArray.Cast<UAReadArguments>().ToArray())
                .Cast<object>().ToArray();
        }

        object[] _EasyUAClient.ReadMultipleValues(ref object[] readArgumentsArray)
        {
            // Has the same element cast and result repackaging as ReadMultiple, but goes through
            // the IEasyUAClient ReadMultipleValues member.
            return ((IEasyUAClient)this).ReadMultipleValues(readArgumentsArray.Cast<UAReadArguments>().ToArray())
                .Cast<object>().ToArray();
        }

        void _EasyUAClient.Write(string endpointDescriptorString, string nodeDescriptorString, object attributeData)
        {
            // The descriptors use the null-to-"" substitution, and attributeData must be a
            // UAAttributeData or null, otherwise the cast throws. OperationException is unwrapped.
            try
            {
                ((IEasyUAClient)this).Write((UAEndpointDescriptor)(endpointDescriptorString ?? ""), (UANodeDescriptor)(nodeDescriptorString ?? ""), (UAAttributeData)attributeData);
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        void _EasyUAClient.WriteValue(string endpointDescriptorString, string nodeDescriptorString, object value)
        {
            // Passes value through as object with no conversion. Only the two descriptor strings
            // are adapted.
            try
            {
                ((IEasyUAClient)this).WriteValue((UAEndpointDescriptor)(endpointDescriptorString ?? ""), (UANodeDescriptor)(nodeDescriptorString ?? ""), value);
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        object[] _EasyUAClient.WriteMultiple(ref object[] writeArgumentsArray)
        {
            // Each element must be a UAWriteArguments or null. The results are returned in a new
            // object[].
            return WriteMultiple(writeArgumentsArray.Cast<UAWriteArguments>().ToArray())
                .Cast<object>().ToArray();
        }

        object[] _EasyUAClient.WriteMultipleValues(ref object[] writeValueArgumentsArray)
        {
            // Elements are cast to UAWriteValueArguments here, not UAWriteArguments, so arrays
            // built for WriteMultiple are rejected with InvalidCastException.
            return ((IEasyUAClient)this).WriteMultipleValues(writeValueArgumentsArray.Cast<UAWriteValueArguments>().ToArray())
                .Cast<object>().ToArray();
        }

        object[] _EasyUAClient.CallMethod(string endpointDescriptorString,
            string objectNodeDescriptorString, string methodNodeDescriptorString,
            ref object[] inputArguments, ref object[] inputTypeCodes)
        {
            try
            {
                // A null array stays null. A null element becomes TypeCode.Empty, and any other
                // element is converted to int with invariant culture and then cast. For example, 9
                // or the string "9" becomes TypeCode.Int32. The enum cast does not check range, so
                // an integer that matches no TypeCode member passes on as that number.
                var typeCodes = inputTypeCodes == null ? null
                    : inputTypeCodes.Select(o => o == null ? TypeCode.Empty : (TypeCode)System.Convert.ToInt32(o, CultureInfo.InvariantCulture)).ToArray();
                // The object node and the method node each get their own null-to-"" substitution.
                // inputArguments is passed through as the caller's array.
                return ((IEasyUAClient)this).CallMethod((UAEndpointDescriptor)(endpointDescriptorString ?? ""), (UANodeDescriptor)(objectNodeDescriptorString ?? ""), (UANodeDescriptor)(methodNodeDescriptorString ?? ""), inputArguments, typeCodes);
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        object[] _EasyUAClient.CallMultipleMethods(ref object[] callArgumentsArray)
        {
            // Each element must be a UACallArguments or null. The result array holds one
            // ValueArrayResult per entry returned, boxed as object.
            return CallMultipleMethods(callArgumentsArray.Cast<UACallArguments>().ToArray())
                .Cast<object>().ToArray();
        }

        // BrowseDataNodes and the five browse members that follow all share one shape: null
        // strings become "", the strings convert to descriptors, and OperationException is
        // unwrapped to its inner cause.
        AddressSpace.UANodeElementCollection _EasyUAClient.BrowseDataNodes(string endpointDescriptorString, string nodeDescriptorString)
        {
            try
            {
                return this.BrowseDataNodes((UAEndpointDescriptor)(endpointDescriptorString ?? ""), (UANodeDescriptor)(nodeDescriptorString ?? ""));
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        AddressSpace.UANodeElementCollection _EasyUAClient.BrowseVariables(string endpointDescriptorString, string nodeDescriptorString)
        {
            try
            {
                return this.BrowseVariables((UAEndpointDescriptor)(endpointDescriptorString ?? ""), (UANodeDescriptor)(nodeDescriptorString ?? ""));
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        AddressSpace.UANodeElementCollection _EasyUAClient.BrowseDataVariables(string endpointDescriptorString, string nodeDescriptorString)
        {
            try
            {
                return this.BrowseDataVariables((UAEndpointDescriptor)(endpointDescriptorString ?? ""), (UANodeDescriptor)(nodeDescriptorString ?? ""));
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        AddressSpace.UANodeElementCollection _EasyUAClient.BrowseProperties(string endpointDescriptorString, string nodeDescriptorString)
        {
            try
            {
                return this.BrowseProperties((UAEndpointDescriptor)(endpointDescriptorString ?? ""), (UANodeDescriptor)(nodeDescriptorString ?? ""));
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        AddressSpace.UANodeElementCollection _EasyUAClient.BrowseObjects(string endpointDescriptorString, string nodeDescriptorString)
        {
            try
            {
                return this.BrowseObjects((UAEndpointDescriptor)(endpointDescriptorString ?? ""), (UANodeDescriptor)(nodeDescriptorString ?? ""));
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        AddressSpace.UANodeElementCollection _EasyUAClient.BrowseMethods(string endpointDescriptorString, string nodeDescriptorString)
        {
            try
            {
                return this.BrowseMethods((UAEndpointDescriptor)(endpointDescriptorString ?? ""), (UANodeDescriptor)(nodeDescriptorString ?? ""));
            }
            catch (BriviNex.BaseLib.OperationModel.OperationException O)
            {
                Exception I = O.InnerException;
                if (I != null)
                    throw I;
                throw;
            }
        }

        int _EasyUAClient.SubscribeDataChange(string endpointDescriptorString, string nodeDescriptorString, int samplingInterval)
        {
            // This member has no catch block, so OperationException reaches COM wrapped.
            // samplingInterval is passed through unvalidated, and the returned int is the
            // subscription handle used by the unsubscribe and change members.
            return ((IEasyUAClient)this).SubscribeDataChange((UAEndpointDescriptor)(endpointDescriptorString ?? ""), (UANodeDescriptor)(nodeDescriptorString ?? ""), samplingInterval);
        }

        int _EasyUAClient.SubscribeEvent(string endpointDescriptorString, string nodeDescriptorString, int samplingInterval)
        {
            // Has the same adaptation as SubscribeDataChange, but for an event subscription.
            return ((IEasyUAClient)this).SubscribeEvent((UAEndpointDescriptor)(endpointDescriptorString ?? ""), (UANodeDescriptor)(nodeDescriptorString ?? ""), samplingInterval);
        }

        object[] _EasyUAClient.SubscribeMultipleMonitoredItems(ref object[] monitoredItemArgumentsArray)
        {
            // Goes through the public method, so Delegate is still applied. The int handles come
            // back boxed, for example handles 1 and 2 become an object[] holding two boxed ints.
            return SubscribeMultipleMonitoredItems(monitoredItemArgumentsArray.Cast<EasyUAMonitoredItemArguments>().ToArray())
                .Cast<object>().ToArray();
        }

        void _EasyUAClient.UnsubscribeMonitoredItem(int handle)
        {
            ((IEasyUAClient)this).UnsubscribeMonitoredItem(handle);
        }

        void _EasyUAClient.UnsubscribeMultipleMonitoredItems(ref object[] handlesToUnsubscribeArray)
        {
            // Select is lazy, so each element is converted only when the base client enumerates
            // the sequence. A non-convertible element therefore throws from inside that
            // enumeration. Convert.ToInt32 rounds half to even, so 3.6 becomes 4 and 2.5 becomes
            // 2.
            UnsubscribeMultipleMonitoredItems(handlesToUnsubscribeArray
                .Select(o => System.Convert.ToInt32(o, CultureInfo.InvariantCulture)));
        }

        void _EasyUAClient.UnsubscribeAllMonitoredItems()
        {
            UnsubscribeAllMonitoredItems();
        }

        void _EasyUAClient.ChangeMonitoredItemSubscription(int handle, int samplingInterval)
        {
            ((IEasyUAClient)this).ChangeMonitoredItemSubscription(handle, samplingInterval);
        }

        void _EasyUAClient.ChangeMultipleMonitoredItemSubscriptions(ref object[] subscriptionChangeArgumentsArray)
        {
            // Each element must be an EasyUASubscriptionChangeArguments or null. The cast array is
            // built in full before the public method is called.
            ChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray.Cast<EasyUASubscriptionChangeArguments>().ToArray());
        }

        EasyUAMonitoredItemArguments _EasyUAClient.GetMonitoredItemArguments(int handle)
        {
            return GetMonitoredItemArguments(handle);
        }

        EasyUAMonitoredItemArgumentsDictionary _EasyUAClient.GetMonitoredItemArgumentsDictionary()
        {
            return GetMonitoredItemArgumentsDictionary();
        }

        EasyUADataChangeNotificationEventArgs _EasyUAClient.PullDataChangeNotification(int millisecondsTimeout)
        {
            return PullDataChangeNotification(millisecondsTimeout);
        }

        EasyUAEventNotificationEventArgs _EasyUAClient.PullEventNotification(int millisecondsTimeout)
        {
            return PullEventNotification(millisecondsTimeout);
        }

        object[] _EasyUAClient.PullMultipleDataChangeNotification(int millisecondsTimeout)
        {
            // A null batch stays null rather than becoming an empty array, so COM callers must
            // test for both cases. The COM member name is singular even though the wrapped method
            // is plural.
            EasyUADataChangeNotificationEventArgs[] eventArgsArray = PullMultipleDataChangeNotifications(millisecondsTimeout);

            if (eventArgsArray != null)
                return eventArgsArray.Cast<object>().ToArray();

            return null;
        }

        object[] _EasyUAClient.PullMultipleEventNotification(int millisecondsTimeout)
        {
            // Has the same null-preserving repackaging as the data change batch, but for event
            // notifications.
            EasyUAEventNotificationEventArgs[] eventArgsArray = PullMultipleEventNotifications(millisecondsTimeout);

            if (eventArgsArray != null)
                return eventArgsArray.Cast<object>().ToArray();

            return null;
        }

        EasyUAServerConditionChangedEventArgs _EasyUAClient.PullServerConditionChanged(int millisecondsTimeout)
        {
            return PullServerConditionChanged(millisecondsTimeout);
        }

        object[] _EasyUAClient.PullMultipleServerConditionChanged(int millisecondsTimeout)
        {
            // Has the same null-preserving repackaging, but for server condition changes.
            EasyUAServerConditionChangedEventArgs[] eventArgsArray = PullMultipleServerConditionChanges(millisecondsTimeout);

            if (eventArgsArray != null)
                return eventArgsArray.Cast<object>().ToArray();

            return null;
        }
        #endregion _EasyUAClient

        #region Implementation of IEasyUAClientEnqueuing

        #region SubscriptionPullWrappedMembers

        private void BaseClientOnMonitoredItemChanged([NotNull] object sender, [NotNull] EasyUAMonitoredItemChangedEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        private void BaseClientOnDataChangeNotification([NotNull] object sender, [NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        private void BaseClientOnEventNotification([NotNull] object sender, [NotNull] EasyUAEventNotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        private void BaseClientOnServerConditionChanged([NotNull] object sender, [NotNull] EasyUAServerConditionChangedEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        // The overloads are chosen by the static type of the argument at each call site. For
        // example, PullEventNotification passes an EasyUAEventNotificationEventArgs and so binds
        // to the overload taking that type. Each overload requires a non-null argument, which is
        // why every pull method checks for null first.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        [NotNull]
        private EasyUADataChangeNotificationEventArgs Undelegate([NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            ContractUtils.EnsuresNotNullResult<EasyUADataChangeNotificationEventArgs>();

            return default(EasyUADataChangeNotificationEventArgs);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        [NotNull]
        private EasyUADataChangeNotificationEventArgs[] Undelegate([NotNull] EasyUADataChangeNotificationEventArgs[] eventArgsArray)
        {
            ContractUtils.RequiresNotNull(eventArgsArray, "eventArgsArray");
            ContractUtils.EnsuresNotNullResult<EasyUADataChangeNotificationEventArgs[]>();

            return default(EasyUADataChangeNotificationEventArgs[]);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        [NotNull]
        private EasyUAEventNotificationEventArgs Undelegate([NotNull] EasyUAEventNotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            ContractUtils.EnsuresNotNullResult<EasyUAEventNotificationEventArgs>();

            return default(EasyUAEventNotificationEventArgs);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        [NotNull]
        private EasyUAEventNotificationEventArgs[] Undelegate([NotNull] EasyUAEventNotificationEventArgs[] eventArgsArray)
        {
            ContractUtils.RequiresNotNull(eventArgsArray, "eventArgsArray");
            ContractUtils.EnsuresNotNullResult<EasyUAEventNotificationEventArgs[]>();

            return default(EasyUAEventNotificationEventArgs[]);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        [NotNull]
        private EasyUAServerConditionChangedEventArgs Undelegate([NotNull] EasyUAServerConditionChangedEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            ContractUtils.EnsuresNotNullResult<EasyUAServerConditionChangedEventArgs>();

            return default(EasyUAServerConditionChangedEventArgs);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        [NotNull]
        private EasyUAServerConditionChangedEventArgs[] Undelegate([NotNull] EasyUAServerConditionChangedEventArgs[] eventArgsArray)
        {
            ContractUtils.RequiresNotNull(eventArgsArray, "eventArgsArray");
            ContractUtils.EnsuresNotNullResult<EasyUAServerConditionChangedEventArgs[]>();

            return default(EasyUAServerConditionChangedEventArgs[]);
        }

        #endregion SubscriptionPullWrappedMembers

        #endregion Implementation of IEasyUAClientEnqueuing

        #region Implementation of IEasyUAClient

        // Applied by SubscribeMultipleMonitoredItems to the caller's array before it is handed to
        // BaseClient. Its precondition rejects a null array.
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Delegate")]
        [NotNull]
        private EasyUAMonitoredItemArguments[] Delegate([NotNull] EasyUAMonitoredItemArguments[] itemSubscriptionArgumentsArray)
        {
            ContractUtils.RequiresNotNull(itemSubscriptionArgumentsArray, "itemSubscriptionArgumentsArray");
            ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemArguments[]>();

            return default(EasyUAMonitoredItemArguments[]);
        }

        #endregion Implementation of IEasyUAClient

        #region Implementation of IServiceProvider
        // This explicit implementation is reached only through an IServiceProvider reference. It
        // gives the same answer as the protected GetService override because both forward to
        // BaseClient.
        [CanBeNull]
        object System.IServiceProvider.GetService([NotNull] Type serviceType)
        {
            NoContract.RequiresNotNull(serviceType, "serviceType");

            return BaseClient.GetService(serviceType);
        }
        #endregion Implementation of IServiceProvider

        #endregion Implementations

        #region SubscriptionPullWrappedMembers

        // These three fields back the queue capacity properties. They start at 0, which matches
        // each property's DefaultValue(0). Hiding them from the debugger leaves the property
        // values as the visible view.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _pullDataChangeNotificationQueueCapacity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _pullEventNotificationQueueCapacity;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _pullServerConditionChangedQueueCapacity;

        #endregion SubscriptionPullWrappedMembers

        #region WrappedMembers

        // The three service fields are filled by UpdateBaseClient from the inner client and may be
        // null when the inner client does not provide a service. They are replaced whenever
        // UpdateBaseClient runs again.
        [CanBeNull]
        private IEasyUAClientEnqueuing _clientEnqueuing;
        [CanBeNull]
        private BriviNex.BaseLib.ILicensed _clientLicensed;
        [CanBeNull]
        private IEasyUAClientSettings _clientSettings;
        // Required to be non-null by ObjectInvariant. It is the target of HasBaseClient's direct
        // null test.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEasyUAClient _baseClient;

        #endregion WrappedMembers

        #region OptionManipulatorWrappedMembers

        // These fields back the three persisted settings that ValueEquals compares, GetObjectData
        // stores, and the XML methods read and write. Setters assign them before mirroring the
        // value into _clientSettings.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUAInstanceParameters _instanceParameters;
        #endregion OptionManipulatorWrappedMembers

        #region ClientOptionsWrappedMembers

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isolated;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUAAdaptableParameters _isolatedParameters;
        #endregion ClientOptionsWrappedMembers

        #region WrappedMembers

        [CanBeNull]
        private EasyUAAdaptableParameters _deserializingIsolatedParameters;

        // Initialized inline, which runs before the static constructor body. ClassInvariant
        // requires it to be non-null.
        [NotNull]
        private static readonly object Serialize = new object();
        // Assigned from StaticStorage at the start of the static constructor. ClassInvariant
        // requires it to be non-null.
        [NotNull]
        private static EasyUAClientStaticData _staticData;
        [CanBeNull]
        private static EasyUAClient _sharedInstance;

        // Attached in the static constructor to both NetSdkEasyUAClient.LogEntry and
        // EasyUAClientEventSource.Log.LogEntry. Its preconditions require a non-null sender and
        // non-null arguments from either source.
        private static void LogOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(logEntryEventArgs, "logEntryEventArgs");
        }

        private static void RaiseLogEntry([NotNull] LogEntryEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        // Contract.Requires<ArgumentException> rejects a non-null sender with ArgumentException,
        // so StaticStorage.Changed must be raised with a null sender for this handler to accept
        // it. The event arguments must still be non-null.
        private static void StaticStorageOnChanged([CanBeNull] object sender, [NotNull] EventArgs eventArgs)
        {
            Contract.Requires<ArgumentException>(sender == null);
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private static IEasyUAClient MakeBaseClient2()
        {
            ContractUtils.EnsuresNotNullResult<IEasyUAClient>();
            return default(IEasyUAClient);
        }

        #endregion WrappedMembers
    }
}
