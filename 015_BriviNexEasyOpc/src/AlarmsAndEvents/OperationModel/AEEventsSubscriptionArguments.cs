using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes;


namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    /// <summary>
    /// Holds an OPC server descriptor and event subscription parameters as arguments to subscription operation.
    /// </summary>
    [PublicAPI]
    [DesignableAttribute]
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_AEEventsSubscriptionArguments))]
    [Guid("5C3A4D2E-CFBF-4BEE-8A3D-73D0F22F46BA")]
    [CLSCompliant(true)]
    [Description("Holds an OPC server descriptor and event subscription parameters as arguments to subscription operation.")]
    [DisplayName("OPC-A&E Events Subscription Arguments")]
    [Serializable]
    [KnownType(typeof(ServerDescriptor))]
    [KnownType(typeof(AESubscriptionParameters))]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.OperationModel.AEEventsSubscriptionArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class AEEventsSubscriptionArguments : OperationArguments, _AEEventsSubscriptionArguments
    {
        /// <summary>
        /// Default value of the <see cref="ServerDescriptor" /> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor => ServerDescriptor.Null;

        /// <summary>
        /// Default value of the <see cref="SubscriptionParameters" /> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static AESubscriptionParameters DefaultSubscriptionParameters => AESubscriptionParameters.Default;

        /// <summary>
        /// Default value of the <see cref="RefreshWhenActive" /> property.
        /// </summary>
        public const bool DefaultRefreshWhenActive = true;

        /// <summary>
        /// Value of the OPC server descriptor that is an argument to the operation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ServerDescriptor _serverDescriptor;

        /// <summary>
        /// Subscription parameters to be used when the subscription is created.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AESubscriptionParameters _subscriptionParameters;

        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        public AEEventsSubscriptionArguments() :
            this(DefaultServerDescriptor,
                DefaultSubscriptionParameters,
                DefaultRefreshWhenActive,
                null)
        {
        }

        /// <summary>
        /// Initializes the object by cloning another instance.
        /// </summary>
        /// <param name="eventsSubscriptionArguments">Source argument object.</param>
        public AEEventsSubscriptionArguments([NotNull] AEEventsSubscriptionArguments eventsSubscriptionArguments) :
            base(Always.PassThroughNonNull(eventsSubscriptionArguments, nameof(eventsSubscriptionArguments)))
        {
            // Values go through the property setters, so the non-null rule holds for the copy as
            // well. The descriptor and the parameters are cloned, so the copy does not share them
            // with the source.
            ServerDescriptor = (ServerDescriptor)eventsSubscriptionArguments.ServerDescriptor.Clone();
            SubscriptionParameters = (AESubscriptionParameters)eventsSubscriptionArguments.SubscriptionParameters.Clone();
            RefreshWhenActive = eventsSubscriptionArguments.RefreshWhenActive;
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="serverDescriptor">OPC server to subscribe to.
        /// Established from either a PROGID, a CLSID or both.</param>
        /// <param name="sourceDescriptor">Node in OPC server hierarchy whose source objects will produce filtered events.</param>
        /// <param name="notificationRate">Requested notification rate, in milliseconds.</param>
        /// <param name="state">Any object to be passed to the event handler.</param>
        public AEEventsSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor,
            int notificationRate,
            [CanBeNull] object state) :
            this(
            Always.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)),
            new AESubscriptionParameters(true,
                notificationRate,
                new AESubscriptionFilter(Always.PassThroughNonNull(sourceDescriptor, nameof(sourceDescriptor)))
            ),
            DefaultRefreshWhenActive,
            state
            )
        {
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="serverDescriptor">OPC server to subscribe to.
        /// Established from either a PROGID, a CLSID or both.</param>
        /// <param name="subscriptionParameters">Subscription parameters to be used when the subscription is created.</param>
        /// <param name="refreshWhenActive">When set, the subscription will automatically perform a Refresh after each
        /// successful connection to the server.</param>
        /// <param name="state">Any object to be passed to the event handler.</param>
        public AEEventsSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionParameters subscriptionParameters,
            bool refreshWhenActive,
            [CanBeNull] object state) :
            base(state)
        {
            // The ServerDescriptor and SubscriptionParameters properties do not work with nulls, hence the actual arguments must not be null.
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            // Both checks run before any property is assigned, so a null argument throws before
            // the object is partly set up.
            Always.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

            // The setters repeat the null check; assigning through them keeps the fields' non-null
            // rule in one place.
            ServerDescriptor = serverDescriptor;
            SubscriptionParameters = subscriptionParameters;
            RefreshWhenActive = refreshWhenActive;
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="machineName">Machine name on which the OPC server resides.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server, or textual representation of its CLSID.</param>
        /// <param name="notificationRate">Requested notification rate, in milliseconds.</param>
        /// <param name="state">Any object to be passed to the event handler.</param>
        /// <param name="filter">OPC event filter object with filter conditions.</param>
        /// <param name="returnedAttributesByCategory">Dictionary of EventTypeId keys and the arrays of optional attribute identifiers as the values.</param>
        /// <param name="active">
        /// true = OPC server immediately starts producing events;
        /// false = events are temporarily suspended.
        /// </param>
        /// <param name="refreshWhenActive">
        /// true = upon successful activation (connect), the subscription performs a Refresh;
        /// false = no Refresh is performed.
        /// </param>
        [PublicAPI]
        public AEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter,
            [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active,
            bool refreshWhenActive) :
            this(new ServerDescriptor(Always.PassThroughNonNull(machineName, nameof(machineName)), Always.PassThroughNonNull(serverClass, nameof(serverClass))),
                new AESubscriptionParameters(active, notificationRate, Always.PassThroughNonNull(filter, nameof(filter)),
                    Always.PassThroughAllNonNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory))),
                refreshWhenActive,
                state)
        {
            // The rate is checked only after the chained constructors have already built the
            // parameters object, so an invalid rate fails here after that object exists. Each
            // shorter overload repeats the same check after delegating to this one, so a single
            // call may validate the same rate several times.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="machineName">Machine name on which the OPC server resides.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server, or textual representation of its CLSID.</param>
        /// <param name="notificationRate">Requested notification rate, in milliseconds.</param>
        /// <param name="state">Any object to be passed to the event handler.</param>
        /// <param name="filter">OPC event filter object with filter conditions.</param>
        /// <param name="returnedAttributesByCategory">Dictionary of EventTypeId keys and the arrays of optional attribute identifiers as the values.</param>
        /// <param name="active">
        /// true = OPC server immediately starts producing events;
        /// false = events are temporarily suspended.
        /// </param>
        [PublicAPI]
        public AEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter,
            [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active) :
            this(Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                notificationRate,
                state,
                Always.PassThroughNonNull(filter, nameof(filter)),
                Always.PassThroughAllNonNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory)),
                active,
                DefaultRefreshWhenActive)
        {
            // This is the same rate check as in the eight-argument overload, run again after that
            // overload returns.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="machineName">Machine name on which the OPC server resides.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server, or textual representation of its CLSID.</param>
        /// <param name="notificationRate">Requested notification rate, in milliseconds.</param>
        /// <param name="state">Any object to be passed to the event handler.</param>
        /// <param name="filter">OPC event filter object with filter conditions.</param>
        /// <param name="returnedAttributesByCategory">Dictionary of EventTypeId keys and the arrays of optional attribute identifiers as the values.</param>
        [PublicAPI]
        public AEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter,
            [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory) :
            this(Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                notificationRate,
                state,
                Always.PassThroughNonNull(filter, nameof(filter)),
                Always.PassThroughAllNonNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory)),
                true)
        {
            // This is the same rate check, run again after the chained overload returns.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="machineName">Machine name on which the OPC server resides.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server, or textual representation of its CLSID.</param>
        /// <param name="notificationRate">Requested notification rate, in milliseconds.</param>
        /// <param name="state">Any object to be passed to the event handler.</param>
        /// <param name="filter">OPC event filter object with filter conditions.</param>
        [PublicAPI]
        public AEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter) :
            this(Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                notificationRate,
                state,
                Always.PassThroughNonNull(filter, nameof(filter)),
                new AEAttributeSetDictionary())
        {
            // An empty attribute dictionary is passed above, so by default no optional attributes
            // are requested for any category. The rate is checked again after the chained overload
            // returns.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="machineName">Machine name on which the OPC server resides.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server, or textual representation of its CLSID.</param>
        /// <param name="notificationRate">Requested notification rate, in milliseconds.</param>
        [PublicAPI]
        public AEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate) :
            this(Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                notificationRate,
                null)
        {
            // A null state is passed above, and the four-argument overload then supplies a default
            // filter. The rate is checked again here.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="machineName">Machine name on which the OPC server resides.</param>
        /// <param name="serverClass">Programmatic identifier (ProgID) of the OPC server, or textual representation of its CLSID.</param>
        /// <param name="notificationRate">Requested notification rate, in milliseconds.</param>
        /// <param name="state">Any object to be passed to the event handler.</param>
        [PublicAPI]
        public AEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state) :
            this(Always.PassThroughNonNull(machineName, nameof(machineName)),
                Always.PassThroughNonNull(serverClass, nameof(serverClass)),
                notificationRate,
                state,
                new AESubscriptionFilter())
        {
            // A default filter is passed above. The rate is checked again after the chained
            // overload returns.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Initializes the object from serialized data during deserialization.
        /// </summary>
        /// <param name="info">Serialization information that holds the value of the object.</param>
        /// <param name="context">Serialization stream context.</param>
        protected AEEventsSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context) : base(
            Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The check is repeated here after the base constructor has already received the same
            // argument.
            Always.RequiresNotNull(info, nameof(info));

            // The names read here must match the names written in GetObjectData, or
            // deserialization of stored data fails.
            ServerDescriptor = info.GetObjectNotNull<ServerDescriptor>("ServerDescriptor");
            SubscriptionParameters = info.GetObjectNotNull<AESubscriptionParameters>("SubscriptionParameters");
            // A missing "RefreshWhenActive" entry throws rather than falling back to the default
            // of true.
            RefreshWhenActive = info.GetBoolean("RefreshWhenActive");
        }

        /// <summary>
        /// Gets or sets the OPC server descriptor that is an argument to the operation.
        /// </summary>
        [DataMember]
        [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
        [DisplayName("Server Descriptor")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.ServerDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(ServerDescriptor))]
        [PropertyBehavior(true)]
        public ServerDescriptor ServerDescriptor
        {
            get => _serverDescriptor;
            set
            {
                // Rejecting null keeps the field always non-null, which GetHashCode, Equals and
                // XML writing rely on because they use the value without a check.
                Always.RequiresNotNull(value, nameof(value));
                _serverDescriptor = value;
            }
        }

        /// <summary>
        /// Gets or sets the subscription parameters.
        /// </summary>
        [DataMember]
        [Description("Subscription parameters to be used when the subscription is created.")]
        [DisplayName("Subscription Parameters")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AESubscriptionParametersInstances, BriviNex.EasyOpcFactory, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(AESubscriptionParameters))]
        [PropertyBehavior(true)]
        public AESubscriptionParameters SubscriptionParameters
        {
            get => _subscriptionParameters;
            set
            {
                // Rejecting null keeps the field always non-null, which GetHashCode, Equals and
                // XML writing rely on because they use the value without a check.
                Always.RequiresNotNull(value, nameof(value));
                _subscriptionParameters = value;
            }
        }

        /// <summary>
        /// When set, the subscription will automatically perform a Refresh after each
        /// successful connection to the server.
        /// </summary>
        [DataMember]
        [Description("When set, the subscription will automatically perform a Refresh after each successful connection to the server.")]
        [DefaultValue(true)]
        [DisplayName("Refresh When Active")]
        [ValidValue(false)]
        [ValidValue(true)]
        [PropertyBehavior(true)]
        public bool RefreshWhenActive { get; set; }


        // --- System.Object ---

        /// <summary>
        /// Determines if the specified object is either the same object as this
        /// or contains the same values as this.
        /// </summary>
        /// <param name="obj">Object to compare with.</param>
        /// <returns>true if the specified object is either the same object as this
        /// or contains the same values as this; false otherwise.</returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // The exact-type check makes an instance unequal to any instance of a derived type,
            // even when every value shown here matches, so equality stays symmetric across a class
            // hierarchy.
            if (obj == null || GetType() != obj.GetType())
                return false;
            var objectOfSameType = (AEEventsSubscriptionArguments) obj;
            return Equals(objectOfSameType);
        }

        /// <summary>
        /// Returns a hash code for the object.
        /// </summary>
        /// <returns>Integer value usable in a hash table for the object.</returns>
        public override int GetHashCode()
        {
            // Every field compared in the protected Equals contributes here, so two equal
            // instances give the same hash code; a new field added to Equals must also be added
            // here. The trailing "^ 0" leaves the result unchanged.
            return base.GetHashCode() ^ ServerDescriptor.GetHashCode() ^ SubscriptionParameters.GetHashCode() ^
                RefreshWhenActive.GetHashCode() ^ 0;
        }

        // --- System.ICloneable ---

        /// <summary>
        /// Creates a copy of the object.
        /// </summary>
        /// <returns>Copy of the object.</returns>
        public override object Clone()
        {
            // Clone delegates to the copy constructor, which copies the base values and clones the
            // descriptor and parameter objects.
            return DeepClone();
        }


        // --- System.Runtime.Serialization.ISerializable ---

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the object.
        /// </summary>
        /// <param name="info">Serialization information that holds the value of the object.</param>
        /// <param name="context">Serialization stream context.</param>
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The base data is written first, and the deserialization constructor reads it back
            // through the base constructor before reading these entries.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // These names are the binary serialization contract and must stay equal to the names
            // read in the deserialization constructor.
            info.AddValue("ServerDescriptor", ServerDescriptor);
            info.AddValue("SubscriptionParameters", SubscriptionParameters);
            info.AddValue("RefreshWhenActive", RefreshWhenActive);
        }


        // --- System.Runtime.InteropServices._Object ---


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _AEEventsSubscriptionArguments.DisplayString => ToString();


        /// <remarks>
        /// Provided since System.Object is not guaranteed to be imported from the mscorlib type library.
        /// </remarks>
        /// <returns>System.Type object representing the <see cref="AEEventsSubscriptionArguments" /> class.</returns>
        Type _AEEventsSubscriptionArguments.GetType()
        {
            // This forwards to the managed GetType, so COM callers receive the actual runtime
            // type, which may be a derived class.
            return GetType();
        }


        // --- Other ---

        /// <summary>
        /// Sets the state of the event subscription.
        /// </summary>
        /// <param name="state">Any object to be passed to the event handler.</param>
        void _AEEventsSubscriptionArguments.SetState(object state)
        {
            // This forwards to the base class SetState, which lets COM clients change the state
            // object after construction.
            SetState(state);
        }


        /// <summary>
        /// The base comparison runs first, so instances whose inherited values, such as the state
        /// object, differ are unequal even when the three properties here match. Descriptors and
        /// parameters are compared with "==".
        /// </summary>
        protected bool Equals([NotNull] AEEventsSubscriptionArguments other)
        {
            Always.RequiresNotNull(other, nameof(other));
            return
                base.Equals(other) &&
                other.ServerDescriptor == ServerDescriptor &&
                other.SubscriptionParameters == SubscriptionParameters &&
                other.RefreshWhenActive == RefreshWhenActive;
        }


        // --- Serialization helpers ---

        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // Elements are read in the same order in which WriteXmlElement writes them: base
            // elements first, then the three properties.
            base.ReadXmlElement(reader);
            // An absent element falls back to the default value, so an element left out by
            // WriteXmlElement because it matched the default reads back to that same default.
            ServerDescriptor = reader.DeserializeWithDefault<ServerDescriptor>(nameof(ServerDescriptor), XmlNs, DefaultServerDescriptor);
            SubscriptionParameters = reader.DeserializeWithDefault<AESubscriptionParameters>(nameof(SubscriptionParameters), XmlNs, DefaultSubscriptionParameters);
            RefreshWhenActive = reader.ReadElementContentAsBooleanWithDefault(nameof(RefreshWhenActive), XmlNs, DefaultRefreshWhenActive);
        }

        /// <summary>
        /// The element order here must match the order of reads in ReadXmlElement.
        /// </summary>
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);
            // Values equal to their defaults may be left out, and the reader restores those
            // defaults, so the text stays short and still round-trips.
            writer.SerializeWithDefault(nameof(ServerDescriptor), XmlNs, ServerDescriptor, DefaultServerDescriptor);
            writer.SerializeWithDefault(nameof(SubscriptionParameters), XmlNs, SubscriptionParameters, DefaultSubscriptionParameters);
            writer.WriteElementStringAsBooleanWithDefault(nameof(RefreshWhenActive), XmlNs, RefreshWhenActive, DefaultRefreshWhenActive);
        }

        /// <summary>
        /// The namespace comes from the data contract of this class, which keeps the XML elements
        /// consistent with the data contract namespace of the type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<AEEventsSubscriptionArguments>(this);


        // --- Private helpers ---


        /// <summary>
        /// Creates a deep copy of the object
        /// </summary>
        [NotNull]
        private AEEventsSubscriptionArguments DeepClone()
        {
            // The copy constructor copies through the property setters, so the copy keeps the same
            // non-null rules.
            return new AEEventsSubscriptionArguments(this);
        }


        // --- Special members ---


        /// <summary>
        /// Declares object invariants that must be maintained by all public methods of the class.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// This sets the property back to the same value the parameterless constructor uses.
        /// </summary>
        private void ResetServerDescriptor()
        {
            ServerDescriptor = DefaultServerDescriptor;
        }

        /// <summary>
        /// This returns false exactly when the value equals the default, using the "!=" operator of
        /// the descriptor type. It matches the rule under which the XML writer may leave the
        /// element out.
        /// </summary>
        private bool ShouldSerializeServerDescriptor()
        {
            return ServerDescriptor != DefaultServerDescriptor;
        }

        private void ResetSubscriptionParameters()
        {
            SubscriptionParameters = DefaultSubscriptionParameters;
        }

        /// <summary>
        /// This returns false exactly when the value equals the default, using the "!=" operator of
        /// the parameters type.
        /// </summary>
        private bool ShouldSerializeSubscriptionParameters()
        {
            return SubscriptionParameters != DefaultSubscriptionParameters;
        }


        /// <summary>
        /// Determines whether the two specified objects are equal.
        /// </summary>
        /// <param name="left">The left object to compare.</param>
        /// <param name="right">The right object to compare.</param>
        /// <returns>True if the two specified objects are equal; otherwise, false.</returns>
        public static bool operator ==(
            [CanBeNull] AEEventsSubscriptionArguments left,
            [CanBeNull] AEEventsSubscriptionArguments right)
        {
            // The reference check comes first so that two nulls, or an instance compared with
            // itself, are equal without calling Equals.
            if (ReferenceEquals(left, right))
                return true;
            // Exactly one side is null at this point, so the result is false and Equals is never
            // called with a null argument.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            // This calls the protected Equals overload taking this class, which compares the base
            // values and then each property of this class.
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether the two specified objects are different.
        /// </summary>
        /// <param name="left">The left object to compare.</param>
        /// <param name="right">The right object to compare.</param>
        /// <returns>True if the two specified objects are different; otherwise, false.</returns>
        public static bool operator !=([CanBeNull] AEEventsSubscriptionArguments left, [CanBeNull] AEEventsSubscriptionArguments right)
        {
            // Defined through "==" so that both operators always give opposite answers, including
            // for null operands.
            return !(left == right);
        }

    }
}
