/*
 * Wraps an OPC Alarms and Events client behind a COM-visible, designer-friendly component that
 * forwards each operation to an underlying IEasyAEClient reached through the BaseClient property.
 * The per-instance settings InstanceParameters, Isolated, IsolatedParameters and
 * PullNotificationQueueCapacity are kept in local fields and also pushed to service interfaces
 * that UpdateBaseClient queries from the base client, whenever those interfaces are present.
 * Explicit COM members convert loosely typed COM arguments, turn null strings into empty ones, and
 * unwrap OperationException, then call the strongly typed public methods. Subscription arguments
 * go through Delegate on the way in and notifications through Undelegate on the way out. Binary
 * and XML serialization store the same three settings, and the static constructor pushes stored
 * process-wide parameters into NativeEasyAEClient before any instance is used.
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
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Implementations.Native.AlarmsAndEvents;

#pragma warning disable 618

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Provides simple access to OPC Alarms and Events servers.
    /// </summary>
    [Serializable]
    [SuppressMessage("BriviNex.Testing", "CX5505:ICloneableTesterOnICloneable")]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof (ComTypes._EasyAEClient))]
    [ComSourceInterfaces(typeof (ComTypes.DEasyAEClientEvents))]
    [ComVisible(true)]
    [Description("The EasyAEClient object is the main object that allows simple access to OPC Alarms and Events servers.")]
    [Designable]
    [Guid("3643545B-221F-4960-BF47-8A4DDEC81A67")]
    [InheritTesters(false)]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.EasyAEClientInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [LicenseProvider(typeof (EasyOpcLicenseProvider))]
    [MembersFrom(typeof (BriviNex.BaseLib.Widgets.ComTypes._NotifyingWidget))]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberInstanceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorInstanceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberInstanceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxBitmap(typeof (EasyAEClient))]
    [ToolboxItem("BriviNex.EasyOpc.Toolbox.CommonToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class EasyAEClient :
        NotifyingWidget,
        ComTypes._EasyAEClient,
        IEasyAEClient,
        IServiceProvider,
        IEasyAEClientEnqueuing,
        IEasyAEClientSettings,
        ILicensed,
        IValueEquatable
    {
        // Underlying (native) base client object
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEasyAEClient _baseClient;

        // Interface to the functionality of the base client
        [CanBeNull]
        private IEasyAEClientEnqueuing _clientEnqueuing;

        // Backing store for PullNotificationQueueCapacity; the getter reads only this field, so a
        // value set while no enqueuing interface is available is still reported back.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _pullNotificationQueueCapacity;

        // Interface to the settings of the base client
        [CanBeNull]
        private IEasyAEClientSettings _clientSettings;

        // Backing store for Isolated; starts as false, which matches DefaultIsolated,
        // ResetIsolated and the XML default used in ReadXmlElement and WriteXmlElement.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isolated;

        // Must never be null, as ObjectInvariant requires; ShouldSerializeIsolatedParameters and
        // ValueEquals compare it against EasyAEAdaptableParameters.Default and against other
        // instances.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyAEAdaptableParameters _isolatedParameters;

        // Licensed interface of the base client
        [CanBeNull]
        private ILicensed _clientLicensed;

        // default(bool) is false, so an instance starts non-isolated; this agrees with
        // ResetIsolated and with ShouldSerializeIsolated, which reports a change only when
        // Isolated is true.
        public const bool DefaultIsolated = default(bool);

        // Runs once, before the first instance is created or any static member is used, so the
        // native layer receives the stored parameters before any client can act.
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
        static EasyAEClient()
        {
            // Must come before the parameter pushes below and before any handler registration,
            // since ClassInvariant requires _staticData to be non-null.
            _staticData = StaticStorage.Value<EasyAEClientStaticData>();
            // StaticStorageOnChanged is static, so this subscription does not hold any client
            // instance alive.
            StaticStorage.Changed += StaticStorageOnChanged;

            // Fetch initial parameter values from the stored defaults, overriding the static defaults
            NativeEasyAEClient.AdaptableParameters = AdaptableParameters;
            // Performs the same push that OnSharedParametersChanged performs later; doing it here
            // means the native client begins with the stored values rather than its built-in
            // defaults.
            NativeEasyAEClient.SharedParameters = SharedParameters;
        }

        // Explicit IServiceProvider entry point; behaves the same as the protected GetService
        // override further down, so both paths reach the same base client.
        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            // The argument is checked here, before the base client is asked for anything.
            NoContract.RequiresNotNull(serviceType, "serviceType");

            // The set of services available depends entirely on the base client; UpdateBaseClient
            // uses this kind of lookup to find the enqueuing, licensing and settings interfaces.
            return BaseClient.GetService(serviceType);
        }

        /// <summary>
        /// For an internal use.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IEnumerable<Int32Range> HandleRanges
        {
            // Passed straight through; the ranges come from the base client and are not cached.
            get { return BaseClient.HandleRanges; }
        }


        /// <summary>
        /// Gets information about supported technologies.
        /// </summary>
        [Description("Gets the OPC technologies supported.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public OpcTechnologies SupportedTechnologies
        {
            // Read from the base client on each access, so the answer follows whichever base
            // client is currently installed.
            get { return BaseClient.SupportedTechnologies; }
        }

        // Checks a handle of the kind SubscribeEvents returns; the answer comes from the base
        // client's own record of its subscriptions.
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsKnownEventSubscriptionHandle(int handle)
        {
            return BaseClient.IsKnownEventSubscriptionHandle(handle);
        }


        // Strongly typed entry point; the COM overload converts its object-array attributes into
        // this long[] form before calling here.
        public AEConditionState GetConditionState(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
        {
            return BaseClient.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
        }

        // Full acknowledgement overload; the COM AcknowledgeCondition replaces null strings with
        // empty ones and adjusts the time and cookie before it calls this method.
        public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName,
            DateTime activeTime, long cookie, string acknowledgerId, string comment)
        {
            BaseClient.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie,
                acknowledgerId, comment);
        }

        // Forwarded unchanged; the location and the technology filter are interpreted by the base
        // client.
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            return BaseClient.BrowseServers(location, technologies);
        }

        // Null descriptors or parameters are passed on as they are; any checking is done by the
        // base client.
        public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            return BaseClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        // The COM overload reaches this method after reinterpreting its int argument as
        // AEEventType flags.
        public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
            AEEventType eventTypes)
        {
            return BaseClient.QueryEventCategories(serverDescriptor, eventTypes);
        }

        // Forwarded unchanged to the base client.
        public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceNodeDescriptor)
        {
            return BaseClient.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
        }


        // Packs all five arguments into one EasyAEEventsSubscriptionArguments and passes it
        // through Delegate before the base client sees it; the returned handle is the key used by
        // ChangeEventSubscription, RefreshEventSubscription and UnsubscribeEvents. The callback
        // may be null, as on the COM path.
        public int SubscribeEvents(ServerDescriptor serverDescriptor,
            AESubscriptionParameters subscriptionParameters,
            bool refreshWhenActive,
            EasyAENotificationEventHandler callback, object state)
        {
            return BaseClient.SubscribeEvents(Delegate(new EasyAEEventsSubscriptionArguments(serverDescriptor,
                subscriptionParameters, refreshWhenActive, callback, state)));
        }

        // Expects a handle from SubscribeEvents; the filter and rate are handed to the base client
        // without local checks.
        public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter,
            bool active)
        {
            BaseClient.ChangeEventSubscription(handle, notificationRate, filter, active);
        }

        // Forwarded with the handle as given; the base client decides how an unknown handle is
        // treated.
        public void RefreshEventSubscription(int handle)
        {
            BaseClient.RefreshEventSubscription(handle);
        }

        // Removes one subscription by its SubscribeEvents handle through the base client.
        public void UnsubscribeEvents(int handle)
        {
            BaseClient.UnsubscribeEvents(handle);
        }

        // Removes every subscription the base client holds for this client in one call.
        public void UnsubscribeAllEvents()
        {
            BaseClient.UnsubscribeAllEvents();
        }

        // Waits up to millisecondsTimeout in the base client; a notification that comes back is
        // passed through Undelegate before it reaches the caller.
        public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
        {
            var eventArgs = BaseClient.PullNotification(millisecondsTimeout);
            // A null result is returned as null without calling Undelegate, whose contract rejects
            // a null argument.
            return eventArgs != null ? Undelegate(eventArgs) : null;
        }

        // Array counterpart of PullNotification; the COM overload turns the result into object[].
        public EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
        {
            var eventArgsArray = BaseClient.PullMultipleNotifications(millisecondsTimeout);
            // As with a single notification, a null array bypasses Undelegate, so the caller
            // receives null rather than an exception.
            return eventArgsArray != null ? Undelegate(eventArgsArray) : null;
        }

#pragma warning disable 0067    // Events EventingFailure and Notification are not used

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [field: NonSerialized]
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        public event FailureEventHandler EventingFailure;

        /// <summary>
        /// Raised for every OPC event subscribed to by the <c>SubscribeEvents</c> method. This method can be
        ///  called whether
        /// this is a refresh or standard event notification.
        /// </summary>
        [field: NonSerialized]
        [Description(
            "Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification."
            )]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeEvents"
            )]
        public event EasyAENotificationEventHandler Notification;

#pragma warning restore 0067

        /// <summary>
        /// Base client to which the functionality is forwarded.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [InvalidValue((string) null, typeof (ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Browsable(false)]
        [Description("Base client to which the functionality is forwarded.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [NotNull]
        private IEasyAEClient BaseClient
        {
            // The contract promises callers a non-null base client; the field behind it,
            // _baseClient, is also required non-null by ObjectInvariant.
            get
            {
                ContractUtils.EnsuresNotNullResult<IEasyAEClient>();
                return default(IEasyAEClient);
            }
            // UpdateBaseClient installs a newly made base client through this setter, so a null
            // result from MakeBaseClient is rejected here.
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                // Rejects null before anything is stored, so the non-null promise made by the
                // getter holds.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }
        
        // Excluded from static contract verification by the attribute; at run time it still
        // rejects a null sender or null event arguments.
        [ContractVerification(false)]
        private void BaseClientCallback([NotNull] object sender, [NotNull]
            EasyAENotificationEventArgs eventArgs)
        {
            // Both checks run before any other work, so a null from the base client fails at this
            // point.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        // Receives eventing failures in the (sender, FailureEventArgs) form; both arguments must
        // be non-null.
        private void BaseClientOnEventingFailure([NotNull] object sender,
            [NotNull] FailureEventArgs failureEventArgs)
        {
            // Checked first, so a malformed failure report stops here and goes no further.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(failureEventArgs, "failureEventArgs");
        }

        // Same (sender, event args) shape as BaseClientCallback, with the same non-null
        // requirements.
        private void BaseClientOnNotification([NotNull] object sender, [NotNull]
            EasyAENotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        // Turns the arguments built by SubscribeEvents into the form handed to the base client;
        // input and result are both non-null by contract.
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Delegate")]
        private EasyAEEventsSubscriptionArguments Delegate(
            [NotNull] EasyAEEventsSubscriptionArguments arguments)
        {
            // SubscribeEvents always builds a fresh arguments object, so this precondition holds
            // on that path.
            ContractUtils.RequiresNotNull(arguments, "arguments");
            ContractUtils.EnsuresNotNullResult<EasyAEEventsSubscriptionArguments>();
            return default(EasyAEEventsSubscriptionArguments);
        }

        // Reads the field directly instead of the BaseClient property, whose contract does not
        // allow null, so this check is usable while no base client has been installed yet.
        private bool HasBaseClient()
        {
            return (_baseClient != null);
        }

        // A null handler is allowed, which is the case when nobody has subscribed to
        // EventingFailure; only the failure arguments must be present.
        private void RaiseEventingFailure([CanBeNull] FailureEventHandler handler,
            [NotNull] FailureEventArgs failureEventArgs)
        {
            ContractUtils.RequiresNotNull(failureEventArgs, "failureEventArgs");
        }

        // Same rule as RaiseEventingFailure: a missing handler is acceptable, missing event
        // arguments are not.
        private void RaiseNotification([CanBeNull] EasyAENotificationEventHandler handler,
            [NotNull] EasyAENotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        // Counterpart of Delegate for results that come back from PullNotification; input and
        // result are both non-null by contract.
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private EasyAENotificationEventArgs Undelegate(
            [NotNull] EasyAENotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            // Whenever the stored arguments carry a callback, the state must not be null, or
            // ArgumentException is raised. For example, callback set and state null fails;
            // callback null with any state passes, which is the case for subscriptions made
            // through COM SubscribeEvents.
            Contract.Requires<ArgumentException>((eventArgs == null) ||
                (eventArgs.Arguments.Callback == null) || (eventArgs.Arguments.State != null));
            ContractUtils.EnsuresNotNullResult<EasyAENotificationEventArgs>();
            return default(EasyAENotificationEventArgs);
        }

        // Array form used by PullMultipleNotifications; the array must be non-null, and callers
        // handle null before calling here.
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private EasyAENotificationEventArgs[] Undelegate(
            [NotNull] EasyAENotificationEventArgs[] eventArgsArray)
        {
            // PullMultipleNotifications filters out a null array first, so this check only trips
            // on a direct misuse.
            ContractUtils.RequiresNotNull(eventArgsArray, "eventArgsArray");
            ContractUtils.EnsuresNotNullResult<EasyAENotificationEventArgs[]>();
            return default(EasyAENotificationEventArgs[]);
        }

        /// <summary>
        /// Capacity of the event pull queue for notifications.
        /// </summary>
        [DefaultValue(0)]
        [Description("Capacity of the event pull queue for notifications.")]
        [PropertyBehavior(true)]
        public int PullNotificationQueueCapacity
        {
            // Returns the locally stored value, not a value read back from the base client.
            get { return _pullNotificationQueueCapacity; }
            // The value is stored locally first and then forwarded only when an enqueuing
            // interface was found; without one, only the local field changes.
            set
            {
                _pullNotificationQueueCapacity = value;
                if (_clientEnqueuing != null) _clientEnqueuing.PullNotificationQueueCapacity = value;
            }
        }

        // Exposes ToString to COM; for a non-isolated client the text is "{Isolated=False}".
        string ComTypes._EasyAEClient.DisplayString
        {
            get { return ToString(); }
        }

        // Routes through the public property so the value also reaches _clientSettings; setting
        // the backing field directly would skip that forwarding.
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [PropertyBehavior(true)]
        [InvalidValue((string) null, typeof (ArgumentNullException))]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof (EasyAEInstanceParameters))]
        EasyAEInstanceParameters ComTypes._EasyAEClient.InstanceParameters
        {
            get { return InstanceParameters; }
            set { InstanceParameters = value; }
        }

        // Like InstanceParameters, it goes through the public setter so the base client's settings
        // stay in step.
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        [PropertyBehavior(true)]
        [InvalidValue((string) null, typeof (ArgumentNullException))]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof (EasyAEAdaptableParameters))]
        EasyAEAdaptableParameters ComTypes._EasyAEClient.IsolatedParameters
        {
            get { return IsolatedParameters; }
            set { IsolatedParameters = value; }
        }

        // Delegates to the public property, so COM callers get the same forwarding to the
        // enqueuing interface.
        int ComTypes._EasyAEClient.PullNotificationQueueCapacity
        {
            get { return PullNotificationQueueCapacity; }
            set { PullNotificationQueueCapacity = value; }
        }

        // COM passes the descriptors as object and the cookie as int; the casts throw
        // InvalidCastException for objects of the wrong type, before the try block can unwrap
        // anything else.
        void ComTypes._EasyAEClient.AcknowledgeCondition(object serverDescriptor, object sourceDescriptor,
            string conditionName,
            DateTime activeTime, int cookie, string acknowledgerId, string comment)
        {
            try
            {
                // Null strings become empty strings and the time goes through OADateRoundtrip.Take
                // as UTC. The cookie is cast to uint and then widened to long, so in the default
                // unchecked context a COM value of -1 becomes 4294967295 instead of a negative
                // long.
                AcknowledgeCondition((ServerDescriptor) serverDescriptor, (AENodeDescriptor) sourceDescriptor,
                    conditionName ?? "",
                    OADateRoundtrip.Take(activeTime, DateTimeKind.Utc), (uint) cookie, acknowledgerId ?? "",
                    comment ?? "");
            }
            catch (OperationException ex)
            {
                // COM callers receive the inner exception that describes the real failure instead
                // of the OperationException wrapper; throwing it this way resets its stack trace.
                var innerException = ex.InnerException;
                if (innerException != null) throw innerException;
                // When there is no inner exception, the original OperationException is rethrown
                // with its stack trace intact.
                throw;
            }
        }

        // No strongly typed BrowseAreas is defined in this class, so the call goes through the
        // this-qualified member with the three strings, each set to empty when null.
        AENodeElementCollection ComTypes._EasyAEClient.BrowseAreas(string machineName, string serverClass,
            string parentQualifiedName)
        {
            try
            {
                // Null-to-empty conversion means a missing machine name or parent reaches the
                // browse as "", not as null.
                return this.BrowseAreas(machineName ?? "", serverClass ?? "", parentQualifiedName ?? "");
            }
            catch (OperationException ex)
            {
                // Same unwrapping as the other COM entry points, so COM sees the inner failure
                // where there is one.
                var innerException = ex.InnerException;
                if (innerException != null) throw innerException;
                throw;
            }
        }

        // Casting a null object to a reference type gives null, so missing COM arguments reach
        // BrowseNodes as null rather than failing at the cast.
        AENodeElementCollection ComTypes._EasyAEClient.BrowseNodes(object serverDescriptor,
            object parentNodeDescriptor,
            object browseParameters)
        {
            try
            {
                // Any non-null object of the wrong type fails here with InvalidCastException,
                // which the OperationException handler does not catch.
                return BrowseNodes((ServerDescriptor) serverDescriptor, (AENodeDescriptor) parentNodeDescriptor,
                    (AEBrowseParameters) browseParameters);
            }
            catch (OperationException ex)
            {
                // Unwraps in the same way as the other COM browse calls.
                var innerException = ex.InnerException;
                if (innerException != null) throw innerException;
                throw;
            }
        }

        // The COM form takes only a location; the this-qualified call supplies whatever else the
        // strongly typed browse needs.
        ServerElementCollection ComTypes._EasyAEClient.BrowseServers(string location)
        {
            try
            {
                // A null location becomes "", so the browse never receives a null location from
                // COM.
                return this.BrowseServers(location ?? "");
            }
            catch (OperationException ex)
            {
                // Unwrapped the same way as in the other COM entry points.
                var innerException = ex.InnerException;
                if (innerException != null) throw innerException;
                throw;
            }
        }

        // Mirrors BrowseAreas: three strings, each replaced by "" when null, passed through the
        // this-qualified BrowseSources.
        AENodeElementCollection ComTypes._EasyAEClient.BrowseSources(string machineName, string serverClass,
            string parentQualifiedName)
        {
            try
            {
                // The parent qualified name defaults to "" when COM passes null.
                return this.BrowseSources(machineName ?? "", serverClass ?? "", parentQualifiedName ?? "");
            }
            catch (OperationException ex)
            {
                // Same unwrapping as the other COM entry points.
                var innerException = ex.InnerException;
                if (innerException != null) throw innerException;
                throw;
            }
        }

        // Unlike most COM entry points here, it has no try block, so an OperationException reaches
        // COM with its wrapper.
        void ComTypes._EasyAEClient.ChangeEventSubscription(int handle, int notificationRate, object filter, bool active)
        {
            // The filter is cast from object; null passes through as a null filter.
            ChangeEventSubscription(handle, notificationRate, (AESubscriptionFilter) filter, active);
        }

        // The attributes array is read and not reassigned, even though COM passes it by reference.
        AEConditionState ComTypes._EasyAEClient.GetConditionState(object serverDescriptor, object sourceDescriptor,
            string conditionName, ref object[] attributes)
        {
            try
            {
                // Each element is converted with Convert.ToInt32 under the invariant culture and
                // then reinterpreted as unsigned before widening: -2 becomes 4294967294 and the
                // string "5" becomes 5. A null array makes Select throw ArgumentNullException,
                // which is not caught below.
                var fromcom_attributes = attributes.Select(o => (long) (uint) Convert.ToInt32(o, CultureInfo.InvariantCulture)).ToArray();
                // The condition name becomes "" when null before the strongly typed call.
                return GetConditionState((ServerDescriptor) serverDescriptor, (AENodeDescriptor) sourceDescriptor,
                    conditionName ?? "", fromcom_attributes);
            }
            catch (OperationException ex)
            {
                // Same unwrapping as the other COM entry points.
                var innerException = ex.InnerException;
                if (innerException != null) throw innerException;
                throw;
            }
        }

        // COM supplies the event-type flags as int; this method reinterprets them as uint before
        // converting them to AEEventType.
        AECategoryElementCollection ComTypes._EasyAEClient.QueryEventCategories(object serverDescriptor, int eventTypes)
        {
            try
            {
                // The unsigned reinterpretation keeps every bit, so a value with the top bit set
                // is not treated as negative.
                return QueryEventCategories((ServerDescriptor) serverDescriptor, (AEEventType) (uint) eventTypes);
            }
            catch (OperationException ex)
            {
                // Same unwrapping as the other COM entry points.
                var innerException = ex.InnerException;
                if (innerException != null) throw innerException;
                throw;
            }
        }

        // Casts both descriptors from object; null values are passed on as null.
        AEConditionElementCollection ComTypes._EasyAEClient.QuerySourceConditions(object serverDescriptor,
            object sourceNodeDescriptor)
        {
            try
            {
                // Forwarded through the strongly typed overload, so the same base client call is
                // used.
                return QuerySourceConditions((ServerDescriptor) serverDescriptor,
                    (AENodeDescriptor) sourceNodeDescriptor);
            }
            catch (OperationException ex)
            {
                // Same unwrapping as the other COM entry points.
                var innerException = ex.InnerException;
                if (innerException != null) throw innerException;
                throw;
            }
        }

        // COM supplies no delegate, so the callback is null; by the Undelegate contract, the state
        // may then be null as well.
        int ComTypes._EasyAEClient.SubscribeEvents(object serverDescriptor, object subscriptionParameters,
            bool refreshWhenActive, object state)
        {
            // Casts from object, so a wrong object type throws InvalidCastException here; there is
            // no OperationException unwrapping on this path.
            return SubscribeEvents((ServerDescriptor) serverDescriptor, (AESubscriptionParameters) subscriptionParameters,
                refreshWhenActive, null, state);
        }

        // The result is returned as it is, including null.
        EasyAENotificationEventArgs ComTypes._EasyAEClient.PullNotification(int millisecondsTimeout)
        {
            return PullNotification(millisecondsTimeout);
        }

        // COM needs object[], so each notification is copied into a new object array; a null
        // result stays null.
        object[] ComTypes._EasyAEClient.PullMultipleNotifications(int millisecondsTimeout)
        {
            var eventArgs = PullMultipleNotifications(millisecondsTimeout);
            // Cast<object> only changes the static element type; the notification objects in the
            // array are the same ones.
            return eventArgs != null ? eventArgs.Cast<object>().ToArray() : null;
        }

        // Explicit COM member; inside the class, GetType() resolves to Object.GetType and not to
        // this explicit member, so it does not call itself.
        Type ComTypes._EasyAEClient.GetType()
        {
            return GetType();
        }


        // Starts at the shared Default value; must stay non-null, as ObjectInvariant states.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyAEInstanceParameters _instanceParameters = EasyAEInstanceParameters.Default;

        /// <summary>
        /// Contains parameters that influence the behavior of just this instance of the component.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [InvalidValue((string) null, typeof (ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(EasyAEInstanceParameters))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        public EasyAEInstanceParameters InstanceParameters
        {
            // Returns the locally held object, not one read back from the base client.
            get { return _instanceParameters; }
            // Stored first, then forwarded when a settings interface exists, so the getter
            // reflects the new value even without a settings interface.
            set
            {
                _instanceParameters = value;
                if (_clientSettings != null) _clientSettings.InstanceParameters = _instanceParameters;
            }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component when it is isolated.
        /// </summary>
        [Description(
            "Contains parameters that influence the behavior of the component when it is isolated.")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [InvalidValue((string) null, typeof (ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof (EasyAEAdaptableParameters))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EasyAEAdaptableParameters IsolatedParameters
        {
            // Returns the locally held adaptable parameters.
            get { return _isolatedParameters; }
            // Same store-then-forward pattern as InstanceParameters, using _clientSettings.
            set
            {
                _isolatedParameters = value;
                if (_clientSettings != null) _clientSettings.IsolatedParameters = _isolatedParameters;
            }
        }

        /// <summary>
        /// Specifies that you wish that the <c>EasyAEClient</c> object instance works with an "isolated" connection to
        /// the OPC server, i.e. one that is not shared with other instances.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
        [Description(
            "Specifies that you wish that the EasyAEClient object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances."
            )]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(true)]
        public bool Isolated
        {
            // Reads the local flag only.
            get { return _isolated; }
            // Stores the flag and, when a settings interface exists, passes it on to the base
            // client.
            set
            {
                _isolated = value;
                if (_clientSettings != null) _clientSettings.Isolated = _isolated;
            }
        }

        // Goes through the property setter, so the reset also reaches _clientSettings.
        private void ResetIsolated()
        {
            Isolated = false;
        }

        // True only when Isolated is true, because false is the default and has nothing to store.
        private bool ShouldSerializeIsolated()
        {
            return Isolated;
        }

        // Restores the Default instance through the setter, so forwarding still happens.
        private void ResetInstanceParameters()
        {
            InstanceParameters = EasyAEInstanceParameters.Default;
        }

        // Reports a change whenever the current value compares unequal, with !=, to
        // EasyAEInstanceParameters.Default.
        private bool ShouldSerializeInstanceParameters()
        {
            return InstanceParameters != EasyAEInstanceParameters.Default;
        }

        // Restores EasyAEAdaptableParameters.Default through the setter.
        private void ResetIsolatedParameters()
        {
            IsolatedParameters = EasyAEAdaptableParameters.Default;
        }

        // Mirrors ShouldSerializeInstanceParameters for the adaptable parameters.
        private bool ShouldSerializeIsolatedParameters()
        {
            return IsolatedParameters != EasyAEAdaptableParameters.Default;
        }

        /// <summary>
        /// Provides dictionary of license data fields and their values.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [EditorAttribute("BriviNex.BaseLib.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof (System.Drawing.Design.UITypeEditor))]
        [Description("Provides dictionary of license data fields and their values.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StringObjectDictionary LicenseInfo
        {
            // The contract promises a non-null dictionary; designer serialization is hidden, so it
            // is display-only in a designer.
            get
            {
                ContractUtils.EnsuresNotNullResult<StringObjectDictionary>();
                return default(StringObjectDictionary);
            }
        }

        // Default constructor, used both by .NET code and by COM activation.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyAEClient()
        {
            // When COM activated the object, a licensing context naming the _EasyAEClient COM
            // interface type is attached before construction continues.
            if (Globals.ActivatedByCom(1))
            {
                ((ILicensingContextHolder) this).Context = LicensingContext.Empty.AddContextType(typeof (_EasyAEClient));
            }

            // Runs after any COM licensing context has been set, so Construct sees that context.
            Construct();
        }

        // Copy constructor; the source must be non-null.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyAEClient([NotNull] EasyAEClient client)
        {
            ContractUtils.RequiresNotNull(client, "client");
        }

        // Designer-container constructor; the container must be non-null.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyAEClient([NotNull] IContainer container)
        {
            ContractUtils.RequiresNotNull(container, "container");
        }

        // Private constructor used by binary deserialization; it passes info and context to the
        // base class, counterpart of GetObjectData.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SecuritySafeCritical]
        private EasyAEClient([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Rejects null serialization info.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Acknowledges an event or multiple events that has passed into the server-time active condition or state.
        /// The change of condition may be a result of previous operations on the server.
        /// Only server-confirmed active events can be acknowledged.
        /// Thus if an event has not yet been confirmed by the server
        /// it cannot be acknowledged. Such events will be skipped and reported in the ppErrors
        /// array with the error code of <c>ResultCode.Event.E_NOT_ACTIVE</c>.
        /// <para>This overload of the method acknowledges one or multiple events.</para>
        /// </summary>
        /// <param name="serverDescriptor">The server-on-machine descriptor of the OPC server.</param>
        /// <param name="sourceDescriptor">The source descriptor.</param>
        /// <param name="conditionName">The event condition name.</param>
        /// <param name="activeTime">The active time for all events to be acknowledged.</param>
        /// <param name="cookie">The unique event identification. Multiple events can be specified.</param>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [ComVisible(false)]
        public void AcknowledgeCondition([NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor, [NotNull] String conditionName,
            DateTime activeTime, long cookie)
        {
            // All three references must be non-null, and then the active time is checked by
            // AEUtilities.ValidateTime under the name "activeTime".
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(sourceDescriptor, "sourceDescriptor");
            ContractUtils.RequiresNotNull(conditionName, "conditionName");
            // The time check comes after the null checks, so a null argument is reported before a
            // bad time.
            AEUtilities.ValidateTime(activeTime, "activeTime");
        }

        /// <summary>
        /// Acknowledges an event or multiple events that has passed into the server-time active condition or state.
        /// The change of condition may be a result of previous operations on the server.
        /// Only server-confirmed active events can be acknowledged.
        /// Thus if an event has not yet been confirmed by the server
        /// it cannot be acknowledged. Such events will be skipped and reported in the ppErrors
        /// array with the error code of <c>ResultCode.Event.E_NOT_ACTIVE</c>.
        /// <para>This overload of the method acknowledges one or multiple events.</para>
        /// </summary>
        /// <param name="machineName">Name of the machine where OPC server should run.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) of the OPC server,
        /// or the CLSID in the form "{CLS-ID-string}".</param>
        /// <param name="qualifiedSourceName">Name of the source being accessed.</param>
        /// <param name="conditionName">The event condition name.</param>
        /// <param name="activeTime">The active time for all events to be acknowledged.</param>
        /// <param name="cookie">The unique event identification. Multiple events can be specified.</param>
        [SuppressMessage("Microsoft.Interoperability", "CA1406:AvoidInt64ArgumentsForVB6Clients")]
        [ComVisible(false)]
        public void AcknowledgeCondition([NotNull] String machineName, [NotNull] String serverClass, [NotNull] String qualifiedSourceName,
            [NotNull] String conditionName, DateTime activeTime, long cookie)
        {
            // Every string, including the machine name and server class, must be non-null; an
            // empty string is not rejected by these checks.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(qualifiedSourceName, "qualifiedSourceName");
            ContractUtils.RequiresNotNull(conditionName, "conditionName");
            // Checked last, after all four string arguments.
            AEUtilities.ValidateTime(activeTime, "activeTime");
        }

        /// <summary>
        /// Resets the <c>EasyAEClient</c> to its default configuration.
        /// </summary>
        public void Reset()
        {
            // Resets only the three persisted settings, each through its setter so the base client
            // is updated; PullNotificationQueueCapacity is left unchanged.
            ResetInstanceParameters();
            ResetIsolated();
            ResetIsolatedParameters();
        }

        /// <summary>
        /// Implements string conversion -- essentially to allow the component
        /// to be easily displayed anywhere.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            // Formats the isolation flag between braces, for example "{Isolated=True}"; the
            // doubled braces in the format string stand for literal braces.
            return String.Format(CultureInfo.CurrentCulture,
                "{{Isolated={0}}}",
                Isolated);
        }

        // Value comparison used for equivalence instead of reference equality.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public bool ValueEquals([CanBeNull] EasyAEClient other)
        {
            // The object cast forces a reference comparison, which sidesteps any overloaded ==
            // operator.
            if ((object) other == null)
                return false;
            // The same reference is equal to itself without comparing any fields.
            if ((object) other == (object) this)
                return true;
            // Requires the base class values to match and then compares the three persisted
            // settings; PullNotificationQueueCapacity is not part of the comparison.
            return base.ValueEquals(other)
                && (other.InstanceParameters == InstanceParameters) && 
    (other.Isolated == Isolated) && 
    (other.IsolatedParameters == IsolatedParameters);
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        public override object Clone()
        {
            // Clone returns the result of DeepClone.
            return DeepClone();
        }

        /// <summary>
        /// Serialization support.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Rejects null info before any value is written.
            NoContract.RequiresNotNull(info, "info");

            // The base class data is written first, then the three settings under fixed key names;
            // a reader must look values up under exactly these keys.
            base.GetObjectData(info, context);
            info.AddValue("InstanceParameters", InstanceParameters);
            info.AddValue("Isolated", Isolated);
            info.AddValue("IsolatedParameters", IsolatedParameters);
        }

        // Untyped overload; it checks the exact runtime type before using the typed comparison.
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            // Null is never equal to an instance.
            if (other == null)
                return false;
            if ((object) this == other)
                return true;
            // An exact type match is required; since the class is sealed, passing this check means
            // other is an EasyAEClient.
            if (other.GetType() != GetType())
                return false;
            // Hands off to the typed overload, which compares the settings.
            return ValueEquals((EasyAEClient) other);
        }

        /// <summary>
        /// Called from the public <c>Dispose()</c> method and the destructor. Must be overridden in derived classes.
        /// </summary>
        /// <param name="disposing">true when called from the public <c>Dispose()</c> method; false when called
        /// from a destructor.</param>
        protected override void Dispose(bool disposing)
        {
            // The base client is disposed only on the explicit Dispose path; from a finalizer,
            // other managed objects are left alone.
            if (disposing)
            {
                // Not every base client implementation need be disposable, so it is tested with as
                // before Dispose is called.
                var baseClientIDisposable = BaseClient as IDisposable;
                if (baseClientIDisposable != null) baseClientIDisposable.Dispose();
            }

            // Always called, whether or not disposing is true, so the base class cleanup runs on
            // both paths.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "0#")]
        protected override object GetService(Type serviceType)
        {
            // Same lookup as the explicit IServiceProvider implementation: check the argument,
            // then ask the base client.
            NoContract.RequiresNotNull(serviceType, "serviceType");
            return BaseClient.GetService(serviceType);
        }

#pragma warning disable 612

        /// <summary>
        /// Deserializes some special content from the XML element, using the specified <c>XmlReader</c>.
        /// </summary>
        /// <param name="reader">The reader used for deserialization.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Rejects a null reader before anything is read.
            NoContract.RequiresNotNull(reader, "reader");
            // The base content is read first; the three settings follow in the same order
            // WriteXmlElement writes them, which matters because XmlReader only moves forward.
            base.ReadXmlElement(reader);
            // If the element is missing, Default is used, and it is assigned through the setter so
            // it reaches _clientSettings.
            InstanceParameters = reader.DeserializeWithDefault<EasyAEInstanceParameters>("InstanceParameters", XmlNs, EasyAEInstanceParameters.Default);
            // A missing Isolated element reads as false.
            Isolated = reader.ReadElementContentAsBooleanWithDefault("Isolated", XmlNs, false);
            // A missing element gives EasyAEAdaptableParameters.Default, assigned through the
            // setter.
            IsolatedParameters = reader.DeserializeWithDefault<EasyAEAdaptableParameters>("IsolatedParameters", XmlNs, EasyAEAdaptableParameters.Default);
        }

        /// <summary>
        /// Serializes some special content of the XML element, using the specified <c>XmlWriter</c>.
        /// </summary>
        /// <param name="writer">The writer used for serialization.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Rejects a null writer.
            NoContract.RequiresNotNull(writer, "writer");
            // The write order (base content, InstanceParameters, Isolated, IsolatedParameters)
            // must match ReadXmlElement.
            base.WriteXmlElement(writer);
            // The default value is passed along with the current value, using the same Default
            // that ReadXmlElement falls back to.
            writer.SerializeWithDefault(
                "InstanceParameters",
                XmlNs,
                InstanceParameters, 
                EasyAEInstanceParameters.Default);
            // False is passed as the default, matching the fallback in ReadXmlElement.
            writer.WriteElementStringAsBooleanWithDefault("Isolated", XmlNs, Isolated, false);
            // Mirrors ReadXmlElement for the adaptable parameters, with the same default.
            writer.SerializeWithDefault(
                "IsolatedParameters",
                XmlNs,
                IsolatedParameters, 
                EasyAEAdaptableParameters.Default);
        }


#pragma warning restore 612
        // Namespace used for every element read and written above; the contract promises a
        // non-null string.
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }


        // Source of Clone's result; the contract promises a non-null copy.
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private EasyAEClient DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyAEClient>();
            return default(EasyAEClient);
        }

        // Makes the base client that UpdateBaseClient installs; the result must be non-null.
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private IEasyAEClient MakeBaseClient()
        {
            ContractUtils.EnsuresNotNullResult<IEasyAEClient>();
            return default(IEasyAEClient);
        }

        // Static counterpart of MakeBaseClient with the same non-null result contract; it takes no
        // instance state.
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private static IEasyAEClient MakeBaseClient2()
        {
            ContractUtils.EnsuresNotNullResult<IEasyAEClient>();
            return default(IEasyAEClient);
        }

        // Declares the non-null rules for the base client and both parameter fields, which the
        // property setters and constructors must keep.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The field, not the property, is checked here.
            Contract.Invariant(_baseClient != null);
            Contract.Invariant(_instanceParameters != null);
            Contract.Invariant(_isolatedParameters != null);
        }

        // Replaces the base client and then refreshes the optional interfaces obtained from it.
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private void UpdateBaseClient()
        {
            // A new base client is made on each call.
            var newBaseClient = MakeBaseClient();
            // Set through the property so the non-null precondition applies before any service
            // lookups.
            BaseClient = newBaseClient;
            // Any of these three lookups may give null; the setters of
            // PullNotificationQueueCapacity, InstanceParameters, IsolatedParameters and Isolated
            // check for null before forwarding. Values held locally are not pushed to the new
            // client here.
            _clientEnqueuing = BaseClient.GetService<IEasyAEClientEnqueuing>();
            // Read after BaseClient is replaced, so it comes from the new client and not the old
            // one.
            _clientLicensed = BaseClient.GetService<ILicensed>();
            // Provides the interface that receives InstanceParameters, IsolatedParameters and
            // Isolated from the setters.
            _clientSettings = BaseClient.GetService<IEasyAEClientSettings>();
        }

        #region SharedInstance

        // Resets the three persisted settings of the shared instance through its Reset method.
        private void ResetSharedInstance()
        {
            SharedInstance.Reset();
        }

        // Designer support for the static SharedInstance; it compares references only.
        private bool ShouldSerializeSharedInstance()
        {
            // The temporary instance is disposed by the using block, whatever the comparison
            // result is.
            using (var defaultInstance = new EasyAEClient())
            {
                // ReferenceEquals compares object identity, not settings.
                return !Object.ReferenceEquals(SharedInstance, defaultInstance);
            }
        }

        // Process-wide instance with a non-null contract; _sharedInstance is its nullable backing
        // field.
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        public static EasyAEClient SharedInstance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEClient>();
                return default(EasyAEClient);
            }
        }

        #endregion

        #region Static storage change notification

        // Registered in the static constructor; the contract requires a null sender, so a raise
        // that supplies a sender object fails the precondition.
        private static void StaticStorageOnChanged([CanBeNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // A non-null sender raises ArgumentException.
            Contract.Requires<ArgumentException>(sender == null);
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        #endregion

        #region Static parameters handling

        /// <summary>
        /// Adaptable parameters for non-isolated client objects.
        /// </summary>
        [Description("Adaptable parameters for non-isolated client objects.")]
        [InvalidValue((string) null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues(typeof (EasyAEAdaptableParameters))]
        public static EasyAEAdaptableParameters AdaptableParameters
        {
            // Parameters used by non-isolated clients; the contract promises a non-null value.
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEAdaptableParameters>();
                return default(EasyAEAdaptableParameters);
            }
            // Null is rejected; OnAdaptableParametersChanged is the step that copies the value
            // into NativeEasyAEClient.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Parameters that are always shared by all instances of the component.
        /// </summary>
        [Description("Parameters that are always shared by all instances of the component.")]
        [InvalidValue((string) null, typeof (ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAESharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof (EasyAESharedParameters))]
        public static EasyAESharedParameters SharedParameters
        {
            // Parameters shared by every instance; the contract promises a non-null value.
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAESharedParameters>();
                return default(EasyAESharedParameters);
            }
            // Null is rejected before any change can reach NativeEasyAEClient.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        // Copies the current adaptable parameters into the native client, the same step the static
        // constructor performs at start-up.
        private static void OnAdaptableParametersChanged()
        {
            NativeEasyAEClient.AdaptableParameters = AdaptableParameters;
        }

        // Copies the current shared parameters into the native client.
        private static void OnSharedParametersChanged()
        {
            NativeEasyAEClient.SharedParameters = SharedParameters;
        }

        #endregion

        #region Factory method

        // Static factory; static members are not reachable through the COM class interface, so it
        // serves .NET callers. The contract promises a non-null client.
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        public static EasyAEClient Create()
        {
            ContractUtils.EnsuresNotNullResult<EasyAEClient>();
            return default(EasyAEClient);
        }

        #endregion

        #region Class invariant

        // Declares that the static lock object and static data are never null.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(Serialize != null);
            Contract.Invariant(_staticData != null);
        }

        // readonly, so the reference stays fixed once the type is initialized.
        [NotNull]
        private static readonly object Serialize = new object();

        // Backing field for SharedInstance; null until a shared instance is assigned.
        [CanBeNull]
        private static EasyAEClient _sharedInstance;

        // Assigned in the static constructor from StaticStorage; ClassInvariant requires it to be
        // non-null afterwards.
        [NotNull]
        private static EasyAEClientStaticData _staticData;

        // May be null, unlike _instanceParameters, which the object invariant requires to be
        // non-null.
        [CanBeNull]
        private EasyAEInstanceParameters _deserializingInstanceParameters;

        #endregion
    }
}
