namespace BriviNex.EasyOpc.AlarmsAndEvents.Reactive
{
    #region Using Directives

    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
    using BriviNex.EasyOpc.AlarmsAndEvents.Extensions;

    #endregion

    /// <summary>
    /// A reactive notification observable.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This type allows using .NET Reactive Extensions (Rx) to
    /// process notifications from OPC Alarms&amp;Events (AE) servers.
    /// </para>
    /// </remarks>
    // Classes/structs
    [Serializable]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    // Interfaces
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [ComVisible(false)]
    // Base class/interface members
    [TypeConverter(typeof(ExpandableObjectConverter))]
    // Testing
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.Reactive.AENotificationObservableInstances, BriviNex.EasyOpcFactory")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
    // The KnownType attribute is required for the DataContractSerializer to handle polymorphic classes correctly
    [KnownType(typeof(Collection<AEEventsSubscriptionArguments>))]
    public partial class AENotificationObservable: AEReactive, IObservable<EasyAENotificationEventArgs>
    {
        // ------------------- private fields -------------------

        private bool _constructed;

        // ------------------- public constructors -------------------

        /// <summary>
        /// Constructs a default instance.
        /// </summary>
        public AENotificationObservable()
            : this(DefaultClientSelector, Enumerable.Empty<AEEventsSubscriptionArguments>())
        {
        }

        /// <summary>
        /// Constructs a copy of a given instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")] // Contracts
        public AENotificationObservable([NotNull] AENotificationObservable notificationObservable)
            : base(notificationObservable)
        {
            ContractUtils.RequiresNotNull(notificationObservable, "notificationObservable");
            // Each element is copied through its own copy constructor, so the copy and the source
            // never share argument objects and editing one list leaves the other intact. The
            // selector has already been copied by the base constructor.
            Arguments = new Collection<AEEventsSubscriptionArguments>(
                notificationObservable.Arguments.Select(arguments => new AEEventsSubscriptionArguments(arguments)).ToList());
        }

        /// <summary>
        /// Constructs an instance with deserialized data.
        /// </summary>
        /// <param name="info">
        /// A <see cref="SerializationInfo"/>
        /// containing the information required to serialize the <see cref="AENotificationObservable"/>.
        /// </param>
        /// <param name="context">
        /// The source and destination of a given serialized stream.
        /// </param>
        /// <seealso cref="GetObjectData(SerializationInfo,StreamingContext)"/>
        protected AENotificationObservable([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            Arguments = (Collection<AEEventsSubscriptionArguments>)info.GetValue("Arguments", typeof(Collection<AEEventsSubscriptionArguments>));
        }

        // ------------------- public static operators -------------------

        /// <summary>
        /// Tests whether two given instances are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] AENotificationObservable left, [CanBeNull] AENotificationObservable right)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(left, right))
            {
                // Covers both null and the same instance.
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)left == null) || ((object)right == null))
            {
                return false;
            }

            // Return true if the fields match:
            return left.Equals(right);
        }

        /// <summary>
        /// Tests whether two given instances are different.
        /// </summary>
        public static bool operator !=([CanBeNull] AENotificationObservable left, [CanBeNull] AENotificationObservable right)
        {
            return !(left == right);
        }

        // ------------------- public static methods -------------------

        /// <summary>
        /// Constructs an instance with default properties
        /// based on specified subscription arguments.
        /// </summary>
        /// <param name="args">
        /// The <see cref="AEEventsSubscriptionArguments"/> to be observed.
        /// </param>
        /// <returns>
        /// The constructed instance.
        /// </returns>
        [NotNull]
        public static AENotificationObservable Create([NotNull] AEEventsSubscriptionArguments args)
        {
            ContractUtils.RequiresNotNull(args, "args");
            ContractUtils.EnsuresNotNullResult<AENotificationObservable>();

            var notificationObservable = new AENotificationObservable();
            // Starts from the default client selector and an empty list, so the result observes
            // exactly this one argument set.
            notificationObservable.Arguments.Add(args);
            return notificationObservable;
        }

        /// <summary>
        /// Constructs an instance with subscription arguments specified via a parameters object.
        /// </summary>
        /// <param name="serverDescriptor">
        /// Information on the server to connect.
        /// </param>
        /// <param name="subscriptionParameters">
        /// The subscription parameters to be used.
        /// </param>
        /// <param name="refreshWhenActive">
        /// Issue an A&amp;E Refresh to force all the items to be sent to the client on subscription activation/reactivation.
        /// </param>
        /// <param name="state">
        /// The state to be saved on the observable.
        /// </param>
        /// <returns>
        /// The constructed instance.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        public static AENotificationObservable Create(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionParameters subscriptionParameters,
            bool refreshWhenActive = true,
            [CanBeNull] object state = null)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
            ContractUtils.EnsuresNotNullResult<AENotificationObservable>();

            AEEventsSubscriptionArguments args = subscriptionParameters.ConstructAEEventsSubscriptionArguments(serverDescriptor, refreshWhenActive, state);
            // The server descriptor and parameters are used only to build the argument set; they
            // are not kept on the instance.
            return Create(args);
        }

        /// <summary>
        /// Constructs an instance with subscription arguments specified without a client.
        /// </summary>
        /// <param name="machineName">
        /// Remote machine name in network-path format (starting with '\\').
        /// Can also be specified without the '\\'.
        /// Specify empty for the local machine.
        /// </param>
        /// <param name="serverClass">
        /// The CLSID or ProgID of the server.
        /// </param>
        /// <param name="notificationRate">
        /// The <see cref="CreateEventsSubscription"/> method will fail
        /// if the UpdateRate argument requested by the client does not
        /// fall within the range specified by MinNotificationRate
        /// and MaxNotificationRate.
        /// </param>
        /// <param name="filter">
        /// Defines the event condition and/or event severity to be used as a filter.
        /// </param>
        /// <param name="returnedAttributesByCategory">
        /// Identifies event attributes to be returned in event notifications.
        /// </param>
        /// <param name="active">
        /// Indicates whether the subscription is to be activated when created.
        /// </param>
        /// <param name="refreshWhenActive">
        /// Issue an A&amp;E Refresh to force all the items to be sent to the client on subscription activation/reactivation.
        /// </param>
        /// <param name="state">
        /// The state to be saved on the observable.
        /// </param>
        /// <returns>
        /// The constructed instance.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        public static AENotificationObservable Create(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [NotNull] AESubscriptionFilter filter,
            [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active = true, bool refreshWhenActive = true,
            [CanBeNull] object state = null)
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            // Rate is validated before the other null checks, so a bad rate is reported even when
            // later arguments are also null.
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
            ContractUtils.RequiresNotNull(filter, "filter");
            ContractUtils.RequiresNotNull(returnedAttributesByCategory, "returnedAttributesByCategory");
            ContractUtils.EnsuresNotNullResult<AENotificationObservable>();

            var serverDescriptor = new ServerDescriptor(machineName, serverClass);
            var subscriptionParameters = new AESubscriptionParameters(
                notificationRate, filter, returnedAttributesByCategory, active);
            return Create(serverDescriptor, subscriptionParameters, refreshWhenActive, state);
        }

        // ------------------- public instance properties -------------------

        /// <summary>
        /// The OPC events to be observed.
        /// </summary>
        [Description("The OPC events to be observed.")]
        [NotNull]
        public Collection<AEEventsSubscriptionArguments> Arguments { get; private set; }

        // ------------------- public instance methods -------------------

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // Exact type match is required, so a derived instance never equals a base instance
            // with the same data.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
            var notificationObservable = (AENotificationObservable)obj;
            return Equals(notificationObservable);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Uses the element hash rather than the collection reference, matching Equals, which
            // compares Arguments element by element with SequenceEqual.
            return base.GetHashCode() ^ Arguments.HashCodeOfElements();
        }

        // ------------------- IObservable<EasyAENotificationEventArgs> interface implementation -------------------

        /// <inheritdoc />
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        public IDisposable Subscribe(IObserver<EasyAENotificationEventArgs> observer)
        {
            NoContract.RequiresNotNull(observer, "observer");
            // Deferred query: one EasyAEEventsSubscriptionArguments is built per element of
            // Arguments only when ToArray runs below, each wired to this observer. An empty
            // Arguments gives an empty array.
            var easySeveranceReactive = Arguments.Select(args =>
                CreateEventsSubscriptionArguments(observer, args));
            var client = ObtainClient();
            try
            {
                var serverHandles = client.SubscribeMultipleEvents(easySeveranceReactive.ToArray());
                // The returned subscription holds the client, observer and server handles;
                // disposing it is the only shown way this client is released after a successful
                // subscribe.
                return new AEEventsSubscription(this, client, observer, serverHandles);
            }
            catch (Exception)
            {
                // If subscribing fails, the client is handed back and disposed before the
                // exception is rethrown, so a failed Subscribe never leaves a client for the
                // caller to release.
                ReturnClient(client);
                client.Dispose();
                throw;
            }
        }

        // ------------------- ICloneable interface members -------------------

        /// <inheritdoc />
        public override object Clone()
        {
            return DeepClone();
        }

        // ------------------- ISerializable interface members -------------------

        /// <inheritdoc />
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")] // Contracts
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            // Binary saving stores Arguments under "Arguments", and the deserialization
            // constructor reads it back.
            info.AddValue("Arguments", Arguments);
        }

        // ------------------- protected instance methods -------------------

        /// <summary>
        /// Creates the <see cref="EasyAEEventsSubscriptionArguments"/> instance based on specified information.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        protected virtual EasyAEEventsSubscriptionArguments CreateEventsSubscriptionArguments(
            [NotNull] IObserver<EasyAENotificationEventArgs> observer,
            [NotNull] AEEventsSubscriptionArguments eventsSubscriptionArguments)
        {
            ContractUtils.RequiresNotNull(observer, "observer");
            ContractUtils.RequiresNotNull(eventsSubscriptionArguments, "eventsSubscriptionArguments");
            ContractUtils.EnsuresNotNullResult<EasyAEEventsSubscriptionArguments>();

            var easyEventChangesSubscriptionArguments = new EasyAEEventsSubscriptionArguments(eventsSubscriptionArguments);
            // Each notification goes straight to OnNext on the raising thread; OnError and
            // OnCompleted are never called from here, so the stream never completes by itself.
            easyEventChangesSubscriptionArguments.Notify +=
                (sender, e) => observer.OnNext(e);
            return easyEventChangesSubscriptionArguments;
        }

        // ------------------- protected instance members - ISafeEquatable<...> interface members -------------------

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")] // Contracts
        protected bool Equals([NotNull] AENotificationObservable other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Order matters: the same arguments in a different order compare unequal.
            return
                base.Equals(other) &&
                Arguments.SequenceEqual(other.Arguments);
        }

        // ------------------- protected instance methods - implementation of the IXxx interfaces -------------------

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")] // Contracts
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");
            base.ReadXmlElement(reader);
            // Arguments is cleared first so that when the element is absent the collection ends
            // empty rather than keeping old entries. When it is present it is replaced by a new
            // collection, not filled in place.
            Arguments.Clear();
            if (reader.IsStartElement("Arguments", XmlNs))
            {
                Arguments = reader.DeserializeNotNull<Collection<AEEventsSubscriptionArguments>>("Arguments", XmlNs);
            }
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")] // Contracts
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, "writer");
            base.WriteXmlElement(writer);
            // An empty Arguments is not written; on reading, the missing element leaves Arguments
            // empty, so the round trip still matches.
            if (ShouldSerializeArguments())
            {
                writer.Serialize("Arguments", XmlNs, Arguments);
            }
        }

        // ------------------- Private methods -------------------

        private bool ShouldSerializeArguments()
        {
            return Arguments.Count != 0;
        }

        // ------------------- Private properties -------------------

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // The type name serves as the XML namespace, so the derived and base elements live
                // in separate namespaces.
                return typeof(AENotificationObservable).Name;
            }
        }

        [NotNull]
        private AENotificationObservable DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<AENotificationObservable>();
            // Clone always goes through the copy constructor, giving a deep copy of Arguments and
            // of the selector.
            return new AENotificationObservable(this);
        }

        // ------------------- Event Handlers -------------------

        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Set only after binary deserialization; no other shown code assigns it.
            _constructed = true;
        }
    }
}
