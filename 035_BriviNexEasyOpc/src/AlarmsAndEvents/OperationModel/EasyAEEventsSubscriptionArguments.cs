using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using BriviNex.BaseLib.Annotations;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.AlarmsAndEvents.DataModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    /// <summary>
    /// Holds an OPC server descriptor, event subscription parameters, and possibly a callback method, as arguments to subscription operation.
    /// </summary>
    [Serializable]
    [ComDefaultInterface(typeof(_EasyAEEventsSubscriptionArguments))]
    [Guid("5F7F0F43-DD9F-4F74-A0F7-90057400D531")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]

    [Description("Holds an OPC server descriptor, event subscription parameters, and possibly a callback method, as arguments to subscription operation.")]

    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.OperationModel.EasyAEEventsSubscriptionArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyAEEventsSubscriptionArguments))]

    [MembersFrom(typeof(_AEEventsSubscriptionArguments))]

    [CLSCompliant(true)]
    [Designable]

    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public class EasyAEEventsSubscriptionArguments : AEEventsSubscriptionArguments, _EasyAEEventsSubscriptionArguments, ICloneable
    {
        #region Constructors

        /// <summary>
        /// Constructs a new instance with null/default parameters.
        /// </summary>
        public EasyAEEventsSubscriptionArguments()
            : this(ServerDescriptor.Null, AESubscriptionParameters.Default, true, (EasyAENotificationEventHandler)null, (object)null)
        {
        }

        /// <summary>
        /// Copy constructor. Constructs a new instance equal to the specified instance.
        /// </summary>
        /// <param name="eventsSubscriptionArguments">The instance to initialize the new instance to.</param>
        /// <param name="callback">The callback method.</param>
        /// <exception cref="ArgumentNullException">The
        /// <paramref name="eventsSubscriptionArguments"/>
        /// argument is null.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAEEventsSubscriptionArguments([NotNull] AEEventsSubscriptionArguments eventsSubscriptionArguments,
            [CanBeNull] EasyAENotificationEventHandler callback)
            : base(eventsSubscriptionArguments)
        {
            // The base constructor has already run with this argument by the time this check
            // executes, so a null argument may fail inside the base before this check is reached;
            // the check still states the precondition for Code Contracts.
            ContractUtils.RequiresNotNull(eventsSubscriptionArguments, "eventsSubscriptionArguments");
            // Only the callback is taken from the parameter; the server descriptor, subscription
            // parameters, refresh flag and state all come from the base copy constructor.
            Callback = callback;
        }

        /// <summary>
        /// Copy constructor. Constructs a new instance equal to the specified instance.
        /// </summary>
        /// <param name="eventsSubscriptionArguments">The instance to initialize the new instance to.</param>
        /// <exception cref="ArgumentNullException">The
        /// <paramref name="eventsSubscriptionArguments"/>
        /// argument is null.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyAEEventsSubscriptionArguments([NotNull] EasyAEEventsSubscriptionArguments eventsSubscriptionArguments)
            : this((AEEventsSubscriptionArguments)eventsSubscriptionArguments, eventsSubscriptionArguments.Callback)
        {
            // The chained call dereferences the argument to read its Callback before this body
            // runs, so a null argument throws a NullReferenceException there rather than an
            // ArgumentNullException here; this line keeps the contract visible to the static
            // checker.
            ContractUtils.RequiresNotNull(eventsSubscriptionArguments, "eventsSubscriptionArguments");
        }

        /// <summary>
        /// Constructs a new instance with the specified parameters.
        /// </summary>
        /// <param name="serverDescriptor">OPC server description.</param>
        /// <param name="subscriptionParameters">Parameters for the event subscription operation.</param>
        /// <param name="refreshWhenActive"><c>true</c> if a refresh operation is to be requested even
        /// if the subscription is already active, as a separate operation.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">User-defined state to be associated with the subscription..</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="serverDescriptor"/> is <c>null</c>, or
        /// <paramref name="subscriptionParameters"/> is <c>null</c>.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyAEEventsSubscriptionArguments(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionParameters subscriptionParameters,
            bool refreshWhenActive,
            [CanBeNull] EasyAENotificationEventHandler callback,
            [CanBeNull] object state)
            : base(serverDescriptor, subscriptionParameters, refreshWhenActive, state)
        {
            // These checks run after the base constructor has stored both values, so they document
            // the precondition rather than guard the base from seeing null.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
            // Set after the base constructor, which does not know about callbacks; a null callback
            // is allowed and means no per-instance handler.
            Callback = callback;
        }

        /// <summary>
        /// Constructs a new instance with the specified parameters.
        /// </summary>
        /// <param name="serverDescriptor">OPC server description.</param>
        /// <param name="subscriptionParameters">Parameters for the event subscription operation.</param>
        /// <param name="refreshWhenActive"><c>true</c> if a refresh operation is to be requested even
        /// if the subscription is already active, as a separate operation.</param>
        /// <param name="state">User-defined state to be associated with the subscription..</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="serverDescriptor"/> is <c>null</c>, or
        /// <paramref name="subscriptionParameters"/> is <c>null</c>.</exception>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionParameters subscriptionParameters,
            bool refreshWhenActive,
            [CanBeNull] object state)
            : this(serverDescriptor, subscriptionParameters, refreshWhenActive, (EasyAENotificationEventHandler)null, state)
        {
            // Repeated from the chained constructor so each public overload carries its own
            // precondition for Code Contracts.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
        }

        /// <summary>
        /// Constructs a new instance with the specified parameters.
        /// </summary>
        /// <param name="machineName">The name of the machine on which OPC server runs. Can be "" for local computer.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="notificationRate">OPC server's update rate for notifying event changes, in milliseconds.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">User-defined state to be associated with the subscription..</param>
        /// <param name="filter">The event subscription filter.</param>
        /// <param name="returnedAttributesByCategory">The dictionary of lists of attributes to return for each event category.</param>
        /// <param name="active"><c>true</c> if subscription is to be activated, i.e. event delivery will commence immediatelly. If <c>false</c>, event
        /// delivery can be activated at a later time, e.g. by using the <see cref="IEasyAEEventsSubscription.SetActive"/> method.</param>
        /// <param name="refreshWhenActive"><c>true</c> if a refresh operation is to be requested even
        /// if the subscription is already active, as a separate operation.</param>
        /// <remarks>
        /// Use this constructor if serviced by an OPC COM server, else use the next constructor.
        /// </remarks>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] EasyAENotificationEventHandler callback,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter,
            [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active,
            bool refreshWhenActive)
            : this(new ServerDescriptor(machineName, serverClass),
                new AESubscriptionParameters(active, notificationRate, filter, returnedAttributesByCategory), refreshWhenActive, callback, state)
        {
            // The server descriptor and subscription parameters are built in the chained call
            // before this body runs, so invalid values reach those constructors first; these lines
            // restate the preconditions for the contract checker.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            // The notification rate is validated by the shared utility rather than a null check,
            // because it is a value type with its own allowed range.
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            ContractUtils.RequiresNotNull(filter, "filter");
            ContractUtils.RequiresNotNull(returnedAttributesByCategory, "returnedAttributesByCategory");
        }

        /// <summary>
        /// Constructs a new instance with the specified parameters.
        /// </summary>
        /// <param name="machineName">The name of the machine on which OPC server runs. Can be "" for local computer.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="notificationRate">OPC server's update rate for notifying event changes, in milliseconds.</param>
        /// <param name="state">User-defined state to be associated with the subscription..</param>
        /// <param name="filter">The event subscription filter.</param>
        /// <param name="returnedAttributesByCategory">The dictionary of lists of attributes to return for each event category.</param>
        /// <param name="active"><c>true</c> if subscription is to be activated, i.e. event delivery will commence immediatelly. If <c>false</c>, event
        /// delivery can be activated at a later time, e.g. by using the <see cref="IEasyAEEventsSubscription.SetActive"/> method.</param>
        /// <param name="refreshWhenActive"><c>true</c> if a refresh operation is to be requested even
        /// if the subscription is already active, as a separate operation.</param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter,
            [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active,
            bool refreshWhenActive)
            : this(new ServerDescriptor(machineName, serverClass),
                new AESubscriptionParameters(active, notificationRate, filter, returnedAttributesByCategory), refreshWhenActive, (EasyAENotificationEventHandler)null, state)
        {
            // Same preconditions as the overload with a callback; only the callback differs, being
            // always null here.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            ContractUtils.RequiresNotNull(filter, "filter");
            ContractUtils.RequiresNotNull(returnedAttributesByCategory, "returnedAttributesByCategory");
        }

        /// <summary>
        /// Constructs a new instance with the specified parameters.
        /// </summary>
        /// <param name="machineName">The name of the machine on which OPC server runs. Can be "" for local computer.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="notificationRate">OPC server's update rate for notifying event changes, in milliseconds.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">User-defined state to be associated with the subscription..</param>
        /// <param name="filter">The event subscription filter.</param>
        /// <param name="returnedAttributesByCategory">The dictionary of lists of attributes to return for each event category.</param>
        /// <param name="active"><c>true</c> if subscription is to be activated, i.e. event delivery will commence immediatelly. If <c>false</c>, event
        /// delivery can be activated at a later time, e.g. by using the <see cref="IEasyAEEventsSubscription.SetActive"/> method.</param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] EasyAENotificationEventHandler callback,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter,
            [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active)
            : this(machineName, serverClass, notificationRate, callback, state, filter, returnedAttributesByCategory, active, true)
        {
            // This overload always passes true for refreshWhenActive, so callers who omit it get a
            // refresh requested even on an already active subscription.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            ContractUtils.RequiresNotNull(filter, "filter");
            ContractUtils.RequiresNotNull(returnedAttributesByCategory, "returnedAttributesByCategory");
        }

        /// <summary>
        /// Constructs a new instance with the specified parameters.
        /// </summary>
        /// <param name="machineName">The name of the machine on which OPC server runs. Can be "" for local computer.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="notificationRate">OPC server's update rate for notifying event changes, in milliseconds.</param>
        /// <param name="state">User-defined state to be associated with the subscription..</param>
        /// <param name="filter">The event subscription filter.</param>
        /// <param name="returnedAttributesByCategory">The dictionary of lists of attributes to return for each event category.</param>
        /// <param name="active"><c>true</c> if subscription is to be activated, i.e. event delivery will commence immediatelly. If <c>false</c>, event
        /// delivery can be activated at a later time, e.g. by using the <see cref="IEasyAEEventsSubscription.SetActive"/> method.</param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter,
            [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active)
            : this(machineName, serverClass, notificationRate, (EasyAENotificationEventHandler)null, state, filter, returnedAttributesByCategory, active, true)
        {
            // As above, refreshWhenActive defaults to true and the callback to null.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            ContractUtils.RequiresNotNull(filter, "filter");
            ContractUtils.RequiresNotNull(returnedAttributesByCategory, "returnedAttributesByCategory");
        }

        /// <summary>
        /// Constructs a new instance with the specified parameters.
        /// </summary>
        /// <param name="machineName">The name of the machine on which OPC server runs. Can be "" for local computer.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="notificationRate">OPC server's update rate for notifying event changes, in milliseconds.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">User-defined state to be associated with the subscription..</param>
        /// <param name="filter">The event subscription filter.</param>
        /// <param name="returnedAttributesByCategory">The dictionary of lists of attributes to return for each event category.</param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] EasyAENotificationEventHandler callback,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter,
            [NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
            : this(machineName, serverClass, notificationRate, callback, state, filter, returnedAttributesByCategory, true)
        {
            // This overload always passes true for active, so event delivery starts as soon as the
            // subscription is made.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            ContractUtils.RequiresNotNull(filter, "filter");
            ContractUtils.RequiresNotNull(returnedAttributesByCategory, "returnedAttributesByCategory");
        }

        /// <summary>
        /// Constructs a new instance with the specified parameters.
        /// </summary>
        /// <param name="machineName">The name of the machine on which OPC server runs. Can be "" for local computer.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="notificationRate">OPC server's update rate for notifying event changes, in milliseconds.</param>
        /// <param name="state">User-defined state to be associated with the subscription..</param>
        /// <param name="filter">The event subscription filter.</param>
        /// <param name="returnedAttributesByCategory">The dictionary of lists of attributes to return for each event category.</param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter,
            [NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
            : this(machineName, serverClass, notificationRate, (EasyAENotificationEventHandler)null, state, filter, returnedAttributesByCategory, true)
        {
            // Same defaults as the overload above, active and refreshWhenActive both true, with no
            // callback.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            ContractUtils.RequiresNotNull(filter, "filter");
            ContractUtils.RequiresNotNull(returnedAttributesByCategory, "returnedAttributesByCategory");
        }

        /// <summary>
        /// Constructs a new instance with the specified parameters.
        /// </summary>
        /// <param name="machineName">The name of the machine on which OPC server runs. Can be "" for local computer.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="notificationRate">OPC server's update rate for notifying event changes, in milliseconds.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="state">User-defined state to be associated with the subscription..</param>
        /// <param name="filter">The event subscription filter.</param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] EasyAENotificationEventHandler callback,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter)
            : this(machineName, serverClass, notificationRate, callback, state,
                filter, new AEAttributeSetDictionary())
        {
            // A new, empty attribute dictionary is supplied for each instance, so no attributes
            // are requested for any category and instances never share one dictionary.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            ContractUtils.RequiresNotNull(filter, "filter");
        }

        /// <summary>
        /// Constructs a new instance with the specified parameters.
        /// </summary>
        /// <param name="machineName">The name of the machine on which OPC server runs. Can be "" for local computer.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="notificationRate">OPC server's update rate for notifying event changes, in milliseconds.</param>
        /// <param name="state">User-defined state to be associated with the subscription..</param>
        /// <param name="filter">The event subscription filter.</param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter)
            : this(machineName, serverClass, notificationRate, (EasyAENotificationEventHandler)null, state,
                filter, new AEAttributeSetDictionary())
        {
            // Same defaults as above with a null callback; returnedAttributesByCategory is not a
            // parameter here, so it is not checked.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            ContractUtils.RequiresNotNull(filter, "filter");
        }

        /// <summary>
        /// Constructs a new instance with the specified parameters.
        /// </summary>
        /// <param name="machineName">The name of the machine on which OPC server runs. Can be "" for local computer.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="notificationRate">OPC server's update rate for notifying event changes, in milliseconds.</param>
        /// <param name="callback">The callback.</param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] EasyAENotificationEventHandler callback)
            : this(machineName, serverClass, notificationRate, callback, (object)null,
                new AESubscriptionFilter())
        {
            // A fresh default filter is created per instance; state is null, active and
            // refreshWhenActive are true, and the attribute dictionary is empty.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
        }

        /// <summary>
        /// Constructs a new instance with the specified parameters.
        /// </summary>
        /// <param name="machineName">The name of the machine on which OPC server runs. Can be "" for local computer.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="notificationRate">OPC server's update rate for notifying event changes, in milliseconds.</param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            int notificationRate)
            : this(machineName, serverClass, notificationRate, (EasyAENotificationEventHandler)null, (object)null,
                new AESubscriptionFilter())
        {
            // Only the server identity and rate are supplied; every other setting takes the
            // defaults of the overloads it chains through.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
        }


        /// <summary>
        /// Constructs a new instance with the specified parameters.
        /// </summary>
        /// <param name="machineName">The name of the machine on which OPC server runs. Can be "" for local computer.</param>
        /// <param name="serverClass">The programmatic identifier (ProgID) of the OPC server.</param>
        /// <param name="notificationRate">OPC server's update rate for notifying event changes, in milliseconds.</param>
        /// <param name="state">The user-defined state to be associated with the subscription.</param>
        public EasyAEEventsSubscriptionArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state)
            : this(machineName, serverClass, notificationRate, (EasyAENotificationEventHandler)null, state,
                new AESubscriptionFilter())
        {
            // Like the overload above but keeps the caller's state object.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
        }


        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        protected EasyAEEventsSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The callback is not restored here, since it is excluded from serialization, so a
            // deserialized instance always has a null Callback.
            ContractUtils.RequiresNotNull(info, "info");
        }

        #endregion

        #region Overloaded Operators

        /// <summary>
        /// Returns an indication whether two instances of <see cref="EasyAEEventsSubscriptionArguments"/> are equal.
        /// </summary>
        /// <param name="left">The instance on the left of the operator.</param>
        /// <param name="right">The instance on the right of the operator.</param>
        /// <returns><c>True</c> if the instances are equal, <c>false</c> otherwise.</returns>
        public static bool operator ==([CanBeNull] EasyAEEventsSubscriptionArguments left, [CanBeNull] EasyAEEventsSubscriptionArguments right)
        {
            // Covers both operands being null, and the same instance compared with itself, without
            // calling Equals.
            if (ReferenceEquals(left, right))
                return true;
            // Exactly one side is null at this point, so the instances cannot be equal.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Returns an indication whether two instances of <see cref="EasyAEEventsSubscriptionArguments"/> are not equal.
        /// </summary>
        /// <param name="left">The instance on the left of the operator.</param>
        /// <param name="right">The instance on the right of the operator.</param>
        /// <returns><c>True</c> if the instances are not equal, <c>false</c> otherwise.</returns>
        public static bool operator !=([CanBeNull] EasyAEEventsSubscriptionArguments left, [CanBeNull] EasyAEEventsSubscriptionArguments right)
        {
            // Defined through == so the two operators can never disagree.
            return !(left == right);
        }

        #endregion

        #region Default

        /// <summary>
        /// Returns an instance with all property values being default values.
        /// </summary>
        [NotNull]
        public static EasyAEEventsSubscriptionArguments Default
        {
            // Each read returns a new instance, so callers may change the result without affecting
            // later reads of Default.
            get
            {
                // Satisfy the Code Contracts - removes the "never null" warning
                ContractUtils.EnsuresNotNullResult<EasyAEEventsSubscriptionArguments>();

                // The parameterless constructor supplies ServerDescriptor.Null, default
                // subscription parameters, refreshWhenActive true, and no callback or state.
                return new EasyAEEventsSubscriptionArguments();
            }
        }

        #endregion

        #region Public, Instance (Non-static) Properties

        /// <summary>
        /// Callback to be called when an event notification is received.
        /// </summary>
        [CanBeNull]
        [XmlIgnore]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [Description("A callback method to be invoked for each significant monitored item change.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public EasyAENotificationEventHandler Callback { get; set; }

        #endregion

        #region Object overrides

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns><c>true</c> if <paramref name="obj">obj</paramref> and this instance are the same type and represent the same value; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            // Exact type comparison rather than an is-check keeps Equals symmetric between this
            // class and its base or derived types.
            if (obj == null || GetType() != obj.GetType())
                return false;

            EasyAEEventsSubscriptionArguments other = (EasyAEEventsSubscriptionArguments)obj;
            // Calls the protected typed overload, which compares the base-class state and the
            // Callback.
            return Equals(other);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Callback is part of equality, so it is mixed into the hash as well.
            return base.GetHashCode() ^ ObjectUtilities.GetHashCode(Callback);
        }

        #endregion

        #region ICloneable Members

        // Explicit so the public surface has no untyped Clone; the typed copy is made by the
        // private Clone below.
        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        #region ISerializable Members

        // Marked security-critical to match the override of the serialization method in the base
        // class.
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Uses NoContract rather than ContractUtils so that the override adds no precondition
            // beyond those the overridden method declares.
            NoContract.RequiresNotNull(info, "info");

            // Nothing extra is written: Callback is a delegate marked XmlIgnore and is not kept in
            // the serialized state.
            base.GetObjectData(info, context);
        }

        #endregion

        #region _EasyAEEventsSubscriptionArguments members

        // Exposes ToString to COM clients, which cannot call it directly through this interface.
        string _EasyAEEventsSubscriptionArguments.DisplayString
        {
            get { return ToString(); }
        }

        // Implemented explicitly so COM clients can get the runtime type through the default
        // interface.
        Type _EasyAEEventsSubscriptionArguments.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region Miscellaneous Private and Protected Members

        // Takes the derived type on purpose so equality stays tied to this class, as the
        // suppressed analyzer warning notes.
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyAEEventsSubscriptionArguments other)
        {
            // Callers reach this only after a null and exact type check in Equals(object), so null
            // is a contract breach rather than an expected input.
            ContractUtils.RequiresNotNull(other, "other");
            return base.Equals(other) && other.Callback == Callback;
        }

        // The copy keeps the same Callback delegate reference and goes through the copy
        // constructor for all other state.
        [NotNull]
        private EasyAEEventsSubscriptionArguments Clone()
        {
            // Satisfy the Code Contracts - removes the "never null" warning
            ContractUtils.EnsuresNotNullResult<EasyAEEventsSubscriptionArguments>();

            return new EasyAEEventsSubscriptionArguments(this);
        }

        #endregion

        #region Contractual Object Invariant

        // Empty because this class adds no state beyond Callback, which may be null; the
        // invariants of the base class still apply.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
