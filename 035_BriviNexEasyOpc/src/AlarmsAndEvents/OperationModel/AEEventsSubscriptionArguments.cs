using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using BriviNex.BaseLib.OperationModel;

#region Used Cast Namespaces
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
#endregion
namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel
{
    /// <summary>
    /// Holds an OPC server descriptor and event subscription parameters as arguments to subscription operation.
    /// </summary>
    /// <remarks>
    /// <para>When this object is passed to the <c>AddOPCEventSubscription</c> method of EasyOPC .NET object,
    /// a subscription object is created based on the properties of this object. However, while this object
    /// is passed to all methods of an existing subscription object, it does not change any more - the subscription
    /// object maintains a copy of the object that have been passed to it. If you want to change
    /// a property of a subscription object, you should change it on the subscription object directly.</para>
    /// </remarks>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5C3A4D2E-CFBF-4BEE-8A3D-73D0F22F46BA")]
    [ComDefaultInterface(typeof(_AEEventsSubscriptionArguments))]
    [InstancesAttribute("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.OperationModel.AEEventsSubscriptionArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [KnownType(typeof(ServerDescriptor))]
    [KnownType(typeof(AESubscriptionParameters))]
    [Description("Holds an OPC server descriptor and event subscription parameters as arguments to subscription operation.")]
    [Designable]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public class AEEventsSubscriptionArguments : OperationArguments, _AEEventsSubscriptionArguments, ICloneable
    {
        /// <summary>
        /// Default value for the RefreshWhenActive property
        /// </summary>
        public const bool DefaultRefreshWhenActive = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ServerDescriptor _serverDescriptor;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AESubscriptionParameters _subscriptionParameters;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public AEEventsSubscriptionArguments() : this(DefaultServerDescriptor, DefaultSubscriptionParameters, true, null)
        {
		}

        /// <summary>
        /// A copy constructor.
        /// </summary>
        /// <param name="eventsSubscriptionArguments">
        /// The object to base the new object on. Cannot be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="eventsSubscriptionArguments"/> is <c>null</c>.</para>
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEEventsSubscriptionArguments([NotNull] AEEventsSubscriptionArguments eventsSubscriptionArguments)
            : base((eventsSubscriptionArguments))
        {
            // The base constructor has already received the source before this check runs, so a
            // null source may fail inside the base class first.
            ContractUtils.RequiresNotNull(eventsSubscriptionArguments, "eventsSubscriptionArguments");
            // The source's properties can be null despite the class invariant, because the setters
            // do not check their values. These requirements keep nulls from being copied into the
            // new object.
            Contract.Requires<ArgumentException>(eventsSubscriptionArguments.ServerDescriptor != null, null, "eventsSubscriptionArguments.ServerDescriptor != null");
            Contract.Requires<ArgumentException>(eventsSubscriptionArguments.SubscriptionParameters != null, null, "eventsSubscriptionArguments.SubscriptionParameters != null");

            // The copy gets its own server descriptor and subscription parameters objects, so
            // changing them in the source never touches the copy.
            ServerDescriptor = new ServerDescriptor(eventsSubscriptionArguments.ServerDescriptor);
            SubscriptionParameters = new AESubscriptionParameters(eventsSubscriptionArguments.SubscriptionParameters);
            RefreshWhenActive = eventsSubscriptionArguments.RefreshWhenActive;
        }

        /// <summary>
        /// Constructor from a server descriptor, subscription parameters, refresh flag and state.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="serverDescriptor"/> is <c>null</c>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="subscriptionParameters"/> is <c>null</c>.</para>
        /// </exception>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEEventsSubscriptionArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] AESubscriptionParameters subscriptionParameters,
            bool refreshWhenActive, [CanBeNull] object state) : base(state)
        {
			// These guards are what uphold the non-null invariant at construction. After
			// construction, the property setters accept null without checking.
			ContractUtils.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
			ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));

            ServerDescriptor = serverDescriptor;
            SubscriptionParameters = subscriptionParameters;
            RefreshWhenActive = refreshWhenActive;
		}

        /// <summary>
        /// Full constructor.
        /// </summary>
        /// <param name="machineName">
        /// The name of the remote machine where the OPC server is connected.
        /// If you do not have DCOM Configuration security privileges on this computer, you have to supply
        /// the full name of the target machine, such as <c>MachineName.subd.domain.com</c>.
        /// For the local machine, you can provide either a <c>null</c> string or empty string. Cannot be <c>null</c>.
        /// </param>
        /// <param name="serverClass">
        /// Programmatic name of the OPC server, such as <c>"BriviNex.KitServer.2"</c>. Cannot be <c>null</c>.
        /// </param>
        /// <param name="notificationRate">
        /// The rate (in milliseconds) at which the caller wants the OPC server to send event notifications.
        /// This is an hint only - the OPC server may end up using different value for its own internal needs.
        /// </param>
        /// <param name="state">
        /// Application-defined state object to be passed to the methods of subscription object.
        /// </param>
        /// <param name="filter">
        /// Event filtering parameters in the form of <see cref="AESubscriptionFilter"/> object. Cannot be <c>null</c>.
        /// </param>
        /// <param name="returnedAttributesByCategory">
        /// Event attributes to be returned from each category, in the form of <see cref="AEAttributeSetDictionary"/> object.
        /// Cannot be <c>null</c>.
        /// </param>
        /// <param name="active">
        /// Flag that determines whether the subscription should start in active mode.
        /// </param>
        /// <param name="refreshWhenActive">
        /// When set, the subscription will automatically perform a Refresh after each successful connection to the server.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="machineName"/> is <c>null</c>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="serverClass"/> is <c>null</c>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="filter"/> is <c>null</c>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="returnedAttributesByCategory"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para><paramref name="notificationRate"/> is negative.</para>
        /// </exception>
        public AEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate,
           [CanBeNull] object state, [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
          bool active, bool refreshWhenActive) : this(new ServerDescriptor(machineName, serverClass), new AESubscriptionParameters(active, notificationRate, filter, returnedAttributesByCategory), refreshWhenActive, state)
        {
            // These checks run only after the chained constructor has already built a
            // ServerDescriptor and an AESubscriptionParameters from the same arguments, so any
            // exception thrown by those inner constructors comes first.
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            // A negative notificationRate is rejected with ArgumentOutOfRangeException. A rate of
            // zero passes this check.
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            ContractUtils.RequiresNotNull(filter, nameof(filter));
            ContractUtils.RequiresNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));
		}

        /// <summary>
        /// Constructor with <paramref name="refreshWhenActive"/> defaulted to <c>true</c>.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="machineName"/> is <c>null</c>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="serverClass"/> is <c>null</c>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="filter"/> is <c>null</c>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="returnedAttributesByCategory"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para><paramref name="notificationRate"/> is negative.</para>
        /// </exception>
        public AEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate,
           [CanBeNull] object state, [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory,
          bool active)
            : this(machineName, serverClass, notificationRate, state, filter, returnedAttributesByCategory, active, true)
        {
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            ContractUtils.RequiresNotNull(filter, nameof(filter));
            ContractUtils.RequiresNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));
        }

        /// <summary>
        /// Constructor with <paramref name="active"/> argument defaulted to <c>true</c>.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="machineName"/> is <c>null</c>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="serverClass"/> is <c>null</c>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="filter"/> is <c>null</c>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="returnedAttributesByCategory"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para><paramref name="notificationRate"/> is negative.</para>
        /// </exception>
        public AEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate,
            [CanBeNull] object state, [NotNull] AESubscriptionFilter filter, [NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
            : this(machineName, serverClass, notificationRate, state, filter, returnedAttributesByCategory, true)
        {
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            ContractUtils.RequiresNotNull(filter, nameof(filter));
            ContractUtils.RequiresNotNull(returnedAttributesByCategory, nameof(returnedAttributesByCategory));
        }

        /// <summary>
        /// Constructor with <paramref name="returnedAttributesByCategory"/> argument defaulted to empty instance.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="machineName"/> is <c>null</c>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="serverClass"/> is <c>null</c>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="filter"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para><paramref name="notificationRate"/> is negative.</para>
        /// </exception>
        public AEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate,
            [CanBeNull] object state, [NotNull] AESubscriptionFilter filter)
            : this(machineName, serverClass, notificationRate, state, filter, new AEAttributeSetDictionary())
        {
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            ContractUtils.RequiresNotNull(filter, nameof(filter));
        }

        /// <summary>
        /// Constructor with <paramref name="filter"/> argument defaulted to empty instance.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="machineName"/> is <c>null</c>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="serverClass"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para><paramref name="notificationRate"/> is negative.</para>
        /// </exception>
        public AEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate,
            [CanBeNull] object state)
            : this(machineName, serverClass, notificationRate, state, new AESubscriptionFilter())
        {
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Constructor with <paramref name="state"/> argument defaulted to a <c>null</c> reference.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="machineName"/> is <c>null</c>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="serverClass"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para><paramref name="notificationRate"/> is negative.</para>
        /// </exception>
        public AEEventsSubscriptionArguments([NotNull] string machineName, [NotNull] string serverClass, int notificationRate)
            : this(machineName, serverClass, notificationRate, null)
        {
            ContractUtils.RequiresNotNull(machineName, nameof(machineName));
            ContractUtils.RequiresNotNull(serverClass, nameof(serverClass));
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AEEventsSubscriptionArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));

            // These keys must stay identical to the ones written in GetObjectData. GetValue throws
            // SerializationException when a key is absent, so data saved without these entries
            // cannot be loaded.
            ServerDescriptor = (ServerDescriptor)info.GetValue("ServerDescriptor", typeof(ServerDescriptor));
            SubscriptionParameters = (AESubscriptionParameters)info.GetValue("SubscriptionParameters", typeof(AESubscriptionParameters));
            // GetBoolean has no fallback value here, unlike XML reading, which falls back to true
            // when the element is absent.
            RefreshWhenActive = info.GetBoolean("RefreshWhenActive");
        }

        /// <summary>
        /// Default value of the <see cref="ServerDescriptor"/> property.
        /// </summary>
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();

                // A new instance is created on each read so that no caller can change a shared
                // default. Code that compares against this value must therefore compare by value
                // and never by reference.
                return new ServerDescriptor();
            }
        }

        /// <summary>
        /// Default value of the <see cref="SubscriptionParameters"/> property.
        /// </summary>
        [NotNull]
        public static AESubscriptionParameters DefaultSubscriptionParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AESubscriptionParameters>();

                // A new instance is created on each read for the same reason as
                // DefaultServerDescriptor, so callers must never use reference comparison against
                // it.
                return new AESubscriptionParameters();
            }
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] AEEventsSubscriptionArguments left, [CanBeNull] AEEventsSubscriptionArguments right)
        {
            // Check for reference equality
            if (ReferenceEquals(left, right))
                return true;
            // Check for null
            if (((object)left == null) || ((object)right == null))
                return false;
            // Both sides are known to be non-null here, and the reference-equal case has already
            // returned true, so only a value comparison remains.
            return left.Equals(right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] AEEventsSubscriptionArguments left, [CanBeNull] AEEventsSubscriptionArguments right)
        {
            // This is defined through == so that the two operators can never disagree, including
            // when either side is null.
            return !(left == right);
        }

        /// <summary>
        /// Gets or sets the OPC server descriptor that is an argument to the operation.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValues(typeof(ServerDescriptor))]
        [ValidValues("BriviNex.EasyOpcClassicFactory.ServerDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DataMember]
        [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
        public ServerDescriptor ServerDescriptor
        {
            get
            {
                return _serverDescriptor;
            }
            set
            {
                // The setter stores the value without a null check. A null assigned here violates
                // ObjectInvariant, and later calls to GetHashCode will throw.
                _serverDescriptor = value;
            }
        }

        /// <summary>
        /// Subscription parameters to be used when the subscription is created.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValues(typeof(AESubscriptionParameters))]
        [ValidValues("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.AESubscriptionParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DataMember]
        [Description("Subscription parameters to be used when the subscription is created.")]
        public AESubscriptionParameters SubscriptionParameters
        {
            get
            {
                return _subscriptionParameters;
            }
            set
            {
                // The setter stores the value without a null check. A null assigned here violates
                // ObjectInvariant, and later calls to GetHashCode will throw.
                _subscriptionParameters = value;
            }
        }

        /// <summary>
        /// When set, the subscription will automatically perform a Refresh after each successful connection to the server.
        /// </summary>
        [PropertyBehavior(true)]
        [ValidValue(true)]
        [ValidValue(false)]
        [DataMember]
        [DefaultValue(true)]
        [Description("When set, the subscription will automatically perform a Refresh after each successful connection to the server.")]
        public bool RefreshWhenActive { get; set; }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [ContractVerification(false)]
        public override bool Equals([CanBeNull] object obj)
        {
            //
            // See the full list of guidelines at
            //   http://go.microsoft.com/fwlink/?LinkID=85237  
            // and also the guidance for operator== at
            //   http://go.microsoft.com/fwlink/?LinkId=85238
            // 

            if (obj == null || GetType() != obj.GetType())
            {
                // Exact type equality is required, not merely assignability, so an instance of a
                // derived class never equals an instance of this class. This keeps Equals
                // symmetric across the class hierarchy.
                return false;
            }

            AEEventsSubscriptionArguments other = (AEEventsSubscriptionArguments) obj;
            // This resolves to the protected Equals(AEEventsSubscriptionArguments) overload, not
            // to this method. The cast above guarantees that the argument is non-null and has the
            // exact same runtime type.
            return (Equals(other));
        }

        /// <summary>
        /// <a href="http://msdn2.microsoft.com/en-US/library/system.object.gethashcode.aspx">GetHashCode</a>
        /// override.
        /// </summary>
        public override int GetHashCode()
        {
            // The XOR combination is order-insensitive and the trailing zero does not change the
            // result. Both properties must be non-null, otherwise this throws
            // NullReferenceException. Objects that are equal under Equals get the same hash,
            // because every field that Equals compares is folded in here.
            return (base.GetHashCode() ^ ServerDescriptor.GetHashCode() ^
                SubscriptionParameters.GetHashCode() ^ RefreshWhenActive.GetHashCode() ^ 0);
        }

        object ICloneable.Clone()
        {
            return (Clone());
        }

        /// <summary>
        /// <a href="http://msdn.microsoft.com/en-us/library/system.runtime.serialization.iserializable.getobjectdata.aspx">ISerializable.GetObjectData</a>
        /// override.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Contracts", "CC1035")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull]SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            // The base data is written first, and the key names must match the ones read in the
            // deserialization constructor. Renaming a key breaks the loading of binary data that
            // was saved earlier.
            base.GetObjectData(info, context);
            info.AddValue("ServerDescriptor", ServerDescriptor);
            info.AddValue("SubscriptionParameters", SubscriptionParameters);
            info.AddValue("RefreshWhenActive", RefreshWhenActive);
        }

        /// <summary>
        /// Returns a string representation of the object suitable for human consumption.
        /// </summary>
        string _AEEventsSubscriptionArguments.DisplayString
        {
            get { return (ToString()); }
        }

        // Actual comparer method.
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] AEEventsSubscriptionArguments other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            // If they differ in type or in any contribution of an ancestor...
            if (!(base.Equals(other)))
                return (false);

            // Object.Equals(a, b) is used so that a null on either side compares without throwing.
            // RefreshWhenActive takes part in equality, so two arguments objects that differ only
            // in that flag are not equal.
            return Equals(ServerDescriptor, other.ServerDescriptor) &&
                Equals(SubscriptionParameters, other.SubscriptionParameters) &&
                (RefreshWhenActive == other.RefreshWhenActive);
        }

        /// <summary>
        /// Reads XML data into this object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, nameof(reader));

            // The base class reads its own elements first, and the order of elements below must
            // match the order in WriteXmlElement, because the reader consumes elements
            // sequentially.
            base.ReadXmlElement(reader);
            // When the element is absent, a fresh default descriptor is used. This pairs with the
            // writer, which can leave out values equal to the default.
            ServerDescriptor = reader.DeserializeWithDefault<ServerDescriptor>(
                /*Local name:*/ "ServerDescriptor", XmlNs, DefaultServerDescriptor);
            SubscriptionParameters = reader.DeserializeWithDefault<AESubscriptionParameters>(
                /*Local name:*/ "SubscriptionParameters", XmlNs, DefaultSubscriptionParameters);
            // The fallback of true matches DefaultRefreshWhenActive and the value written as the
            // default in WriteXmlElement. Changing one of them without the others would flip the
            // flag for documents that left it out.
            RefreshWhenActive = reader.ReadElementContentAsBooleanWithDefault(
                /*Local name:*/ "RefreshWhenActive", XmlNs, true);
        }

        /// <summary>
        /// Writes XML data out of this object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            NoContract.RequiresNotNull(writer, nameof(writer));

            // The write order here must mirror ReadXmlElement: first the base class, then
            // ServerDescriptor, then SubscriptionParameters, then RefreshWhenActive.
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault(/*Local name:*/ "ServerDescriptor", XmlNs, ServerDescriptor,
                DefaultServerDescriptor);
            writer.SerializeWithDefault(/*Local name:*/ "SubscriptionParameters", XmlNs, SubscriptionParameters,
                DefaultSubscriptionParameters);
            // The literal true here must stay in step with DefaultRefreshWhenActive and with the
            // fallback used when reading.
            writer.WriteElementStringAsBooleanWithDefault(
                "RefreshWhenActive", XmlNs, RefreshWhenActive, true);
        }
        /// <summary>
        /// The XML namespace that this class uses.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // This namespace identifies the elements of this class in saved XML. Changing it
                // makes previously written documents unreadable by this class.
                return "urn:BriviNex.EasyOpc/AEEventsSubscriptionArguments";
            }
        }

        [NotNull]
        private AEEventsSubscriptionArguments Clone()
        {
            ContractUtils.EnsuresNotNullResult<AEEventsSubscriptionArguments>();

            // MemberwiseClone makes a shallow copy: the clone shares the same ServerDescriptor and
            // AESubscriptionParameters instances as this object, so changing a property inside one
            // of them shows through both copies. Replacing a property on the clone with a new
            // object does not affect the original.
            return ((AEEventsSubscriptionArguments)MemberwiseClone());
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Equals, GetHashCode and XML writing all rely on both fields being non-null.
            Contract.Invariant(_serverDescriptor != null);
            Contract.Invariant(_subscriptionParameters != null);
        }

        /// <summary>
        /// Resetting stores a new default instance instead of a shared one, so the instance in this
        /// object is never aliased with another object's default.
        /// </summary>
        private void ResetServerDescriptor()
        {
            ServerDescriptor = DefaultServerDescriptor;
        }

        private bool ShouldSerializeServerDescriptor()
        {
            // DefaultServerDescriptor returns a new instance on every read, so this test relies on
            // the == operator of ServerDescriptor, which must compare by value. Under reference
            // comparison it would always be true and the property would always be serialized.
            return (ServerDescriptor != DefaultServerDescriptor);
        }

        private void ResetSubscriptionParameters()
        {
            SubscriptionParameters = DefaultSubscriptionParameters;
        }

        private bool ShouldSerializeSubscriptionParameters()
        {
            // DefaultSubscriptionParameters also returns a new instance on each read, so the same
            // dependence on value comparison through the == operator of AESubscriptionParameters
            // applies here.
            return (SubscriptionParameters != DefaultSubscriptionParameters);
        }

        /// <summary>
        /// The COM interface gets the runtime type through base.GetType, so COM clients see the
        /// actual derived type.
        /// </summary>
        Type _AEEventsSubscriptionArguments.GetType()
        {
            return base.GetType();
        }
    }
}
