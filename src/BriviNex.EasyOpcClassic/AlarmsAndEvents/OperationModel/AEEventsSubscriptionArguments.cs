using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using ComTypes = BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    /// <summary>
    /// Holds an OPC server descriptor and subscription parameters as arguments to subscription operation.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("5C3A4D2E-CFBF-4BEE-8A3D-73D0F22F46BA")]
    [ComDefaultInterface(typeof(BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes._AEEventsSubscriptionArguments))]
    [Description("Holds an OPC server descriptor and event subscription parameters " +
        "as arguments to subscription operation.")]
    [Designable]
    [DisplayName("OPC-A&E Events Subscription Arguments")]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.OperationModel." +
        "AEEventsSubscriptionArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [KnownType(typeof(ServerDescriptor))]
    [KnownType(typeof(AESubscriptionParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class AEEventsSubscriptionArguments : OperationArguments, ComTypes._AEEventsSubscriptionArguments
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public AEEventsSubscriptionArguments()
            : this(DefaultServerDescriptor, DefaultSubscriptionParameters, true, null)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="eventsSubscriptionArguments">Object to copy.</param>
        public AEEventsSubscriptionArguments([NotNull] AEEventsSubscriptionArguments eventsSubscriptionArguments)
            : base(Always.PassThroughNonNull(eventsSubscriptionArguments, "eventsSubscriptionArguments"))
        {
            // The copy gets its own server descriptor and subscription parameters objects, so
            // changing them on the copy never touches the source; Clone relies on this.
            ServerDescriptor = new ServerDescriptor(eventsSubscriptionArguments.ServerDescriptor);
            SubscriptionParameters = new AESubscriptionParameters(eventsSubscriptionArguments.SubscriptionParameters);
            RefreshWhenActive = eventsSubscriptionArguments.RefreshWhenActive;
        }

        /// <summary>
        /// Full constructor.
        /// </summary>
        /// <param name="refreshWhenActive">
        /// When set, the subscription will automatically perform a Refresh after each successful
        /// connection to the server.
        /// </param>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="state">State.</param>
        /// <param name="subscriptionParameters">Subscription parameters.</param>
        public AEEventsSubscriptionArguments(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AESubscriptionParameters subscriptionParameters,
            bool refreshWhenActive,
            [CanBeNull] object state)
            : base(state)
        {
            // Checked explicitly because the property setters throw with the parameter name
            // "value"; checking here reports the constructor parameter name instead.
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
            ServerDescriptor = serverDescriptor;
            SubscriptionParameters = subscriptionParameters;
            RefreshWhenActive = refreshWhenActive;
        }

        /// <summary>
        /// Simplified constructor.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="sourceDescriptor">Source node descriptor.</param>
        /// <param name="notificationRate">Desired notification rate.</param>
        /// <param name="state">State.</param>
        public AEEventsSubscriptionArguments(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] AENodeDescriptor sourceDescriptor,
            int notificationRate,
            [CanBeNull] object state)
            : this(
                Always.PassThroughNonNull(serverDescriptor, "serverDescriptor"),
                new AESubscriptionParameters(true, notificationRate,
                    new AESubscriptionFilter(Always.PassThroughNonNull(sourceDescriptor, "sourceDescriptor"))),
                true,
                state)
        {
        }

        /// <summary>
        /// Constructor from machine name and server class, with all subscription parameters.
        /// </summary>
        /// <param name="machineName">Machine name.</param>
        /// <param name="serverClass">OPC AE server class.</param>
        /// <param name="notificationRate">Desired notification rate.</param>
        /// <param name="state">State.</param>
        /// <param name="filter">Filter.</param>
        /// <param name="returnedAttributesByCategory">
        /// Attributes to be returned from the server, categorized by the particular category ID.
        /// </param>
        /// <param name="active"><c>true</c> to create a subscription that is active.</param>
        /// <param name="refreshWhenActive">
        /// When set, the subscription will automatically perform a Refresh after each successful
        /// connection to the server.
        /// </param>
        public AEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter,
            [NotNull][ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active,
            bool refreshWhenActive)
            : this(
                new ServerDescriptor(
                    Always.PassThroughNonNull(machineName, "machineName"),
                    Always.PassThroughNonNull(serverClass, "serverClass")),
                new AESubscriptionParameters(
                    active,
                    notificationRate,
                    Always.PassThroughNonNull(filter, "filter"),
                    Always.PassThroughAllNonNull(returnedAttributesByCategory, "returnedAttributesByCategory")),
                refreshWhenActive,
                state)
        {
            // The rate is validated only after the chained constructors have already built the
            // parameters object, so an invalid rate is rejected only once construction of the
            // inner objects has succeeded. The overloads chaining here repeat this check on the
            // same value.
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
        }

        /// <summary>
        /// Full constructor (without <c>RefreshWhenActive</c>).
        /// </summary>
        /// <param name="machineName">Machine name.</param>
        /// <param name="serverClass">OPC AE server class.</param>
        /// <param name="notificationRate">Desired notification rate.</param>
        /// <param name="state">State.</param>
        /// <param name="filter">Filter.</param>
        /// <param name="returnedAttributesByCategory">
        /// Attributes to be returned from the server, categorized by the particular category ID.
        /// </param>
        /// <param name="active"><c>true</c> to create a subscription that is active.</param>
        public AEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter,
            [NotNull][ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool active)
            : this(
                Always.PassThroughNonNull(machineName, "machineName"),
                Always.PassThroughNonNull(serverClass, "serverClass"),
                notificationRate,
                state,
                Always.PassThroughNonNull(filter, "filter"),
                Always.PassThroughAllNonNull(returnedAttributesByCategory, "returnedAttributesByCategory"),
                active,
                true)
        {
            // Repeats the check made by the chained constructor; the result is the same, only the
            // work is duplicated.
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
        }

        /// <summary>
        /// Constructor without <c>refreshWhenActive</c>.
        /// </summary>
        /// <param name="machineName">Machine name.</param>
        /// <param name="serverClass">OPC AE server class.</param>
        /// <param name="notificationRate">Desired notification rate.</param>
        /// <param name="state">State.</param>
        /// <param name="filter">Filter.</param>
        /// <param name="returnedAttributesByCategory">
        /// Attributes to be returned from the server, categorized by the particular category ID.
        /// </param>
        public AEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter,
            [NotNull][ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory)
            : this(
                Always.PassThroughNonNull(machineName, "machineName"),
                Always.PassThroughNonNull(serverClass, "serverClass"),
                notificationRate,
                state,
                Always.PassThroughNonNull(filter, "filter"),
                Always.PassThroughAllNonNull(returnedAttributesByCategory, "returnedAttributesByCategory"),
                true)
        {
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
        }

        /// <summary>
        /// Constructor without <c>returnedAttributesByCategory</c>.
        /// </summary>
        /// <param name="machineName">Machine name.</param>
        /// <param name="serverClass">OPC AE server class.</param>
        /// <param name="notificationRate">Desired notification rate.</param>
        /// <param name="state">State.</param>
        /// <param name="filter">Filter.</param>
        public AEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state,
            [NotNull] AESubscriptionFilter filter)
            : this(
                Always.PassThroughNonNull(machineName, "machineName"),
                Always.PassThroughNonNull(serverClass, "serverClass"),
                notificationRate,
                state,
                Always.PassThroughNonNull(filter, "filter"),
                new AEAttributeSetDictionary())
        {
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
        }

        /// <summary>
        /// Simplified constructor, without <c>state</c> or <c>filter</c>.
        /// </summary>
        /// <param name="machineName">Machine name.</param>
        /// <param name="serverClass">OPC AE server class.</param>
        /// <param name="notificationRate">Desired notification rate.</param>
        public AEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate)
            : this(
                Always.PassThroughNonNull(machineName, "machineName"),
                Always.PassThroughNonNull(serverClass, "serverClass"),
                notificationRate,
                null)
        {
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
        }

        /// <summary>
        /// Simplified constructor, without <c>filter</c>.
        /// </summary>
        /// <param name="machineName">Machine name.</param>
        /// <param name="serverClass">OPC AE server class.</param>
        /// <param name="notificationRate">Desired notification rate.</param>
        /// <param name="state">State.</param>
        public AEEventsSubscriptionArguments(
            [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
            [NotNull] string serverClass,
            int notificationRate,
            [CanBeNull] object state)
            : this(
                Always.PassThroughNonNull(machineName, "machineName"),
                Always.PassThroughNonNull(serverClass, "serverClass"),
                notificationRate,
                state,
                new AESubscriptionFilter())
        {
            AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
        }
        #endregion

        #region Constructors - Serialization
        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        protected AEEventsSubscriptionArguments(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            Always.RequiresNotNull(info, "info");
            // Values are read under the same names GetObjectData writes; renaming a key on one
            // side breaks loading of data saved by the other.
            ServerDescriptor = info.GetObjectNotNull<ServerDescriptor>("ServerDescriptor");
            SubscriptionParameters = info.GetObjectNotNull<AESubscriptionParameters>("SubscriptionParameters");
            // The boolean is read with GetBoolean, so the entry must be present; data written
            // without "RefreshWhenActive" cannot be loaded here.
            RefreshWhenActive = info.GetBoolean("RefreshWhenActive");
        }
        #endregion

        #region Public defaults
        /// <summary>
        /// The default RefreshWhenActive.
        /// </summary>
        public const bool DefaultRefreshWhenActive = true;

        /// <summary>
        /// The default server descriptor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor
        {
            // Returns whatever ServerDescriptor.Null yields on each call; the default constructor,
            // Reset and ShouldSerialize all compare against this value.
            get { return ServerDescriptor.Null; }
        }

        /// <summary>
        /// The default subscription parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static AESubscriptionParameters DefaultSubscriptionParameters
        {
            get { return AESubscriptionParameters.Default; }
        }
        #endregion

        #region Overloaded operators

        /// <summary>
        /// Implements the operator == (equality).
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>
        /// true if left is equal to right; otherwise,false.
        /// </returns>
        public static bool operator ==([CanBeNull] AEEventsSubscriptionArguments left,
            [CanBeNull] AEEventsSubscriptionArguments right)
        {
            // The reference check also makes two nulls equal; the following check keeps Equals
            // from being called on a null left operand and from rejecting a null right one with an
            // exception.
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Implements the operator != (inequality).
        /// </summary>
        /// <param name="left">The left-hand operand.</param>
        /// <param name="right">The right-hand operand.</param>
        /// <returns>
        /// true if left is not equal to right; otherwise,false.
        /// </returns>
        public static bool operator !=([CanBeNull] AEEventsSubscriptionArguments left,
            [CanBeNull] AEEventsSubscriptionArguments right)
        {
            // Defined through == so that the two operators can never disagree.
            return !(left == right);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets the instance of <see cref="BriviNex.EasyOpc.ServerDescriptor"/> that is an argument to the operation.
        /// </summary>
        [DataMember]
        [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
        [DisplayName("Server Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.ServerDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(ServerDescriptor))]
        public ServerDescriptor ServerDescriptor
        {
            get { return _serverDescriptor; }
            set
            {
                // Null is rejected, so both reference properties are never null after
                // construction, which Equals, GetHashCode and serialization depend on.
                Always.RequiresNotNull(value, "value");
                _serverDescriptor = value;
            }
        }
        /// <summary>
        /// Gets the OPC AE subscription parameters.
        /// </summary>
        [DataMember]
        [Description("Subscription parameters to be used when the subscription is created.")]
        [DisplayName("Subscription Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.AESubscriptionParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(AESubscriptionParameters))]
        public AESubscriptionParameters SubscriptionParameters
        {
            get { return _subscriptionParameters; }
            set
            {
                Always.RequiresNotNull(value, "value");
                _subscriptionParameters = value;
            }
        }

        /// <summary>
        /// Gets the <c>RefreshWhenActive</c> parameter.
        /// </summary>
        [DataMember]
        [DefaultValue(true)]
        [Description("When set, the subscription will automatically perform a Refresh after each successful " +
            "connection to the server.")]
        [DisplayName("Refresh When Active")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RefreshWhenActive { get; set; }
        #endregion

        #region Public methods

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Requiring the exact runtime type keeps equality symmetric between this class and any
            // subclass, since a subclass instance is never equal to a base instance.
            if (obj == null || GetType() != obj.GetType())
                return false;
            AEEventsSubscriptionArguments other = (AEEventsSubscriptionArguments)obj;
            return Equals(other);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Combines the same members that Equals compares, so equal instances hash equally. XOR
            // is order-insensitive and two equal member hashes cancel out; the trailing zero does
            // not change the result.
            return base.GetHashCode() ^
                ServerDescriptor.GetHashCode() ^
                SubscriptionParameters.GetHashCode() ^
                RefreshWhenActive.GetHashCode() ^
                0;
        }

        /// <summary>
        /// Clones the object.
        /// </summary>
        public override object Clone()
        {
            // Clone goes through the copy constructor, so the clone has its own descriptor and
            // parameters objects.
            return DeepClone();
        }
        #endregion

        #region Implementation of ISerializable
        /// <summary>
        /// Provides an overridable serialization mechanism.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Serialization context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);

            info.AddValue("ServerDescriptor", ServerDescriptor);
            info.AddValue("SubscriptionParameters", SubscriptionParameters);
            info.AddValue("RefreshWhenActive", RefreshWhenActive);
        }
        #endregion

        #region Private properties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._AEEventsSubscriptionArguments.DisplayString
        {
            // COM clients get the ToString text because they cannot call the managed override.
            get { return ToString(); }
        }
        /// <summary>
        /// Exposes the base SetState to COM clients, which cannot reach the protected or base
        /// member directly.
        /// </summary>
        void ComTypes._AEEventsSubscriptionArguments.SetState(object state)
        {
            base.SetState(state);
        }
        #endregion Private properties

        #region Private methods

        /// <summary>
        /// Mechanism for the strongly-typed Equals method.
        /// </summary>
        /// <param name="other">The object to compare with this instance.</param>
        /// <returns><c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.</returns>
        protected bool Equals([NotNull] AEEventsSubscriptionArguments other)
        {
            Always.RequiresNotNull(other, "other");
            // Members are compared with ==, so equality depends on how ServerDescriptor and
            // AESubscriptionParameters define that operator; the base comparison covers the state
            // held by the base class.
            return (base.Equals(other)) &&
                other.ServerDescriptor == ServerDescriptor &&
                other.SubscriptionParameters == SubscriptionParameters &&
                other.RefreshWhenActive == RefreshWhenActive;
        }

        /// <summary>
        /// Reads from an XML reader.
        /// </summary>
        /// <param name="reader">The reader to read from.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            base.ReadXmlElement(reader);
            // Each element falls back to its default when absent, which pairs with WriteXmlElement
            // omitting values equal to the default; the two methods must keep the same element
            // names, namespace and defaults or a round trip changes the object.
            ServerDescriptor = reader.DeserializeWithDefault<ServerDescriptor>("ServerDescriptor", XmlNs, DefaultServerDescriptor);
            SubscriptionParameters = reader.DeserializeWithDefault<AESubscriptionParameters>("SubscriptionParameters", XmlNs, DefaultSubscriptionParameters);
            // The fallback literal true must stay equal to DefaultRefreshWhenActive and to the
            // literal used in WriteXmlElement, otherwise an omitted element reads back as a
            // different value.
            RefreshWhenActive = reader.ReadElementContentAsBooleanWithDefault("RefreshWhenActive", XmlNs, true);
        }

        /// <summary>
        /// Writes to an XML writer.
        /// </summary>
        /// <param name="writer">The writer to write to.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            // The base part is written first and read first in ReadXmlElement; the element order
            // here must match the read order because the reader consumes elements in sequence.
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault("ServerDescriptor", XmlNs, ServerDescriptor, DefaultServerDescriptor);
            writer.SerializeWithDefault("SubscriptionParameters", XmlNs, SubscriptionParameters, DefaultSubscriptionParameters);
            // Omitted when true, so a stored document only carries this element when the value is
            // false.
            writer.WriteElementStringAsBooleanWithDefault("RefreshWhenActive", XmlNs, RefreshWhenActive, true);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The XML namespace comes from the data contract of this runtime type, so a subclass
            // may read and write its elements under a different namespace.
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        [NotNull]
        private AEEventsSubscriptionArguments DeepClone()
        {
            return new AEEventsSubscriptionArguments(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion Private methods

        #region private Reset / ShouldSerialize methods for properties
        // ReSharper disable UnusedMember.Local
        private void ResetServerDescriptor()
        {
            // Designer reset hook; restores the value the parameterless constructor uses.
            ServerDescriptor = DefaultServerDescriptor;
        }
        /// <summary>
        /// Designer hook found by name: the server descriptor is persisted only when it differs
        /// from ServerDescriptor.Null by the descriptor's != operator.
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
        /// Same rule for the subscription parameters against AESubscriptionParameters.Default.
        /// </summary>
        private bool ShouldSerializeSubscriptionParameters()
        {
            return SubscriptionParameters != DefaultSubscriptionParameters;
        }
        // ReSharper restore UnusedMember.Local
        #endregion

        #region private COM-binding instance methods
        Type ComTypes._AEEventsSubscriptionArguments.GetType()
        {
            // Gives COM clients the runtime type through the interface, since object.GetType is
            // not reachable from there.
            return base.GetType();
        }
        #endregion

        #region Private instance fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private ServerDescriptor _serverDescriptor;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private AESubscriptionParameters _subscriptionParameters;
        #endregion
    }
}
