namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.ComInterop;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.OperationModel;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;

    using JetBrains.Annotations;

    #endregion

    /// <summary>
    /// Holds an OPC server and item descriptor, as arguments to some operation.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    // Class interface is given an explicit GUID.
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_DAItemArguments))]
    [Guid("248DDD9E-AAF6-4C38-9554-A5CD1B9CF8BE")]
    [Description("Holds an OPC server and item descriptor, as arguments to some operation.")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [KnownType(typeof(ServerDescriptor))]
    [KnownType(typeof(DAItemDescriptor))]
    [MembersFrom(typeof(_OperationArguments))]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAItemArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DAItemArguments : OperationArguments, _DAItemArguments, ICloneable
        // @consistent Members: Clone, operator ==, operator !=
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public DAItemArguments()
            : this(DefaultServerDescriptor, DefaultItemDescriptor, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverDescriptor"><see cref="ServerDescriptor">Server descriptor</see>.</param>
        /// <param name="itemDescriptor"><see cref="DAItemDescriptor">Item descriptor</see>.</param>
        /// <param name="state">State to be stored for subsequent use.</param>
        /// <exception cref="ArgumentNullException">One or more arguments is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [CanBeNull] object state)
            : base(state)
        {
            // These checks run only after base(state) has stored the state, so a null descriptor
            // is rejected before either property is assigned and the invariant below never sees a
            // null field from this path.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            // The descriptors are stored by reference, not copied; a caller that keeps and mutates
            // the descriptor it passed in also changes this instance. Only the copy constructor
            // makes fresh copies.
            ServerDescriptor = serverDescriptor;
            ItemDescriptor = itemDescriptor;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverDescriptor"><see cref="ServerDescriptor">Server descriptor</see>.</param>
        /// <param name="itemDescriptor"><see cref="DAItemDescriptor">Item descriptor</see>.</param>
        /// <exception cref="ArgumentNullException">One or more arguments is <b>null</b>.</exception>
        public DAItemArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor)
            : this(serverDescriptor, itemDescriptor, null)
        {
            // The chained constructor has already run and checked the same arguments by the time
            // these lines execute, so they never reject anything the chained call accepted.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="machineName"><see cref="ServerDescriptor.MachineName">Computer name</see> part of the server
        /// descriptor.</param>
        /// <param name="serverClass"><see cref="ServerDescriptor.ServerClass">OPC server class</see> part of the server
        /// descriptor.</param>
        /// <param name="itemId"><see cref="DAItemDescriptor.ItemId">OPC item ID</see> part of the item
        /// descriptor.</param>
        /// <param name="dataType"><see cref="DAItemDescriptor.DataType">Data type</see> part of the item
        /// descriptor.</param>
        /// <param name="state">State to be stored for subsequent use.</param>
        /// <exception cref="ArgumentNullException">One or more arguments is <b>null</b>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">One or more arguments is outside the valid range of
        /// values.</exception>
        public DAItemArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, [CanBeNull] object state)
            :
            this(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId, dataType), state)
        {
            // These checks run after both descriptors have been built in the initializer, so a
            // null or invalid argument is rejected by whatever those descriptor constructors or
            // the chained constructor do first; these lines only restate the contract.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            // A data type rejected here surfaces as the ArgumentOutOfRangeException listed in the
            // documentation.
            DAUtilities.ValidateDataType(dataType, "dataType");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="machineName"><see cref="ServerDescriptor.MachineName">Computer name</see> part of the server
        /// descriptor.</param>
        /// <param name="serverClass"><see cref="ServerDescriptor.ServerClass">OPC server class</see> part of the server
        /// descriptor.</param>
        /// <param name="itemId"><see cref="DAItemDescriptor.ItemId">OPC item ID</see> part of the item
        /// descriptor.</param>
        /// <param name="dataType"><see cref="DAItemDescriptor.DataType">Data type</see> part of the item
        /// descriptor.</param>
        /// <exception cref="ArgumentNullException">One or more arguments is <b>null</b>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">One or more arguments is outside the valid range of
        /// values.</exception>
        public DAItemArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType)
            : this(machineName, serverClass, itemId, dataType, null)
        {
            // The five-argument constructor has already validated and stored everything; these
            // repeats never reach a different outcome.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            DAUtilities.ValidateDataType(dataType, "dataType");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="machineName"><see cref="ServerDescriptor.MachineName">Computer name</see> part of the server
        /// descriptor.</param>
        /// <param name="serverClass"><see cref="ServerDescriptor.ServerClass">OPC server class</see> part of the server
        /// descriptor.</param>
        /// <param name="itemId"><see cref="DAItemDescriptor.ItemId">OPC item ID</see> part of the item
        /// descriptor.</param>
        /// <exception cref="ArgumentNullException">One or more arguments is <b>null</b>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">One or more arguments is outside the valid range of
        /// values.</exception>
        public DAItemArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId)
            : this(machineName, serverClass, itemId, VarTypes.Empty)
        {
            // VarTypes.Empty is passed as the data type when the caller gives none, so it must be
            // a value that DAUtilities.ValidateDataType accepts.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="args">An object to be copied.</param>
        /// <exception cref="ArgumentNullException"><paramref name="args"/> is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemArguments([NotNull] DAItemArguments args)
            : this(new ServerDescriptor(args.ServerDescriptor),
                new DAItemDescriptor(args.ItemDescriptor),
                args.State)
        {
            // The initializer reads args.ServerDescriptor before this line runs, so a null args
            // fails there rather than here.
            ContractUtils.RequiresNotNull(args, "args");
            // The server and item descriptors are deep-copied into new objects, but State is
            // passed as the same reference, so the copy and the original share the state object.
            Contract.Requires(args.ServerDescriptor != null);
            Contract.Requires(args.ItemDescriptor != null);
        }

        /// <summary>
        /// Deserialization constructor.  Binary serialization is for .NET Remoting and XML Web Services.
        /// Object XML serialization uses higher-level, default or explicit methods, not this one.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAItemArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base reads its own entries from info; the descriptors written under "ServerDescriptor"
            // and "ItemDescriptor" in GetObjectData are read back below.
            ContractUtils.RequiresNotNull(info, "info");
            ServerDescriptor = (ServerDescriptor) info.GetValue("ServerDescriptor", typeof(ServerDescriptor));
            ItemDescriptor = (DAItemDescriptor) info.GetValue("ItemDescriptor", typeof(DAItemDescriptor));
        }

        #endregion

        #region Public Class Properties

        /// <summary>
        /// Gets the default value for the <see cref="ItemDescriptor"/> property.
        /// </summary>
        /// <value>The default value for the <see cref="ItemDescriptor"/> property.</value>
        [NotNull]
        public static DAItemDescriptor DefaultItemDescriptor
        {
            get
            {
                // A new descriptor is built on every call, so callers can mutate the returned
                // default without affecting other instances or later defaults.
                ContractUtils.EnsuresNotNullResult<DAItemDescriptor>();
                return new DAItemDescriptor();
            }
        }

        /// <summary>
        /// Gets the default value for the <see cref="ServerDescriptor"/> property.
        /// </summary>
        /// <value>The default value for the <see cref="ServerDescriptor"/> property.</value>
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor
        {
            get
            {
                // A new instance is returned on every get, so two reads are never the same
                // reference; comparisons against the default depend on value equality, not
                // identity.
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                return new ServerDescriptor();
            }
        }

        #endregion

        #region Public Class Methods

        /// <summary>
        /// Determines whether the specified instances are equal.
        /// </summary>
        /// <param name="itemArguments1">The first <see cref="DAItemArguments"/> instance.</param>
        /// <param name="itemArguments2">The second <see cref="DAItemArguments"/> instance.</param>
        /// <returns><b>True</b> if <paramref name="itemArguments1" /> is equal to
        /// <paramref name="itemArguments2"/>; otherwise, <b>false</b>.</returns>
        public static bool operator ==([CanBeNull] DAItemArguments itemArguments1,
            [CanBeNull] DAItemArguments itemArguments2)
        {
            // Covers both operands being null, and the same instance compared with itself.
            if (ReferenceEquals(itemArguments1, itemArguments2))
                return true;
            // Exactly one operand is null at this point, since the both-null case returned above.
            if (ReferenceEquals(itemArguments1, null) || ReferenceEquals(itemArguments2, null))
                return false;
            // Inside this class the call binds to the protected Equals(DAItemArguments) overload,
            // not the virtual Equals(object), so no exact run-time type check is made here. A
            // DAItemGroupArguments compared through DAItemArguments-typed references is compared
            // on base state, server and item only, and its group parameters are ignored.
            return itemArguments1.Equals(itemArguments2);
        }

        /// <summary>
        /// Determines whether the specified instances are not equal.
        /// </summary>
        /// <param name="itemArguments1">The first <see cref="DAItemArguments"/> instance.</param>
        /// <param name="itemArguments2">The second <see cref="DAItemArguments"/> instance.</param>
        /// <returns><b>True</b> if <paramref name="itemArguments1" /> is not equal to
        /// <paramref name="itemArguments2"/>; otherwise, <b>false</b>.</returns>
        public static bool operator !=([CanBeNull] DAItemArguments itemArguments1,
            [CanBeNull] DAItemArguments itemArguments2)
        {
            // Defined through == so the two operators can never disagree.
            return !(itemArguments1 == itemArguments2);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the OPC server descriptor that is an argument to the operation.
        /// </summary>
        /// <value>
        /// The OPC server descriptor that is an argument to the operation.
        /// </value>
        [DataMember]
        [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.ServerDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(ServerDescriptor))]
        public ServerDescriptor ServerDescriptor
        {
            get { return _serverDescriptor; }
            set
            {
                // The value is stored as given with no copy.
                _serverDescriptor = value;
            }
        }

        /// <summary>
        /// Gets or sets the OPC item descriptor that is an argument to the operation.
        /// </summary>
        /// <value>
        /// The OPC item descriptor that is an argument to the operation.
        /// </value>
        [DataMember]
        [Description("Gets or sets the OPC item descriptor that is an argument to the operation.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAItemDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(DAItemDescriptor))]
        public DAItemDescriptor ItemDescriptor
        {
            get { return _itemDescriptor; }
            set
            {
                // The value is stored as given with no copy; the descriptor object stays shared
                // with whoever supplied it.
                _itemDescriptor = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to the current
        /// <see cref="DAItemArguments"/>.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with the current <see cref="DAItemArguments"/>.</param>
        /// <returns><b>True</b> if the specified <see cref="System.Object" /> is equal to the current
        /// <see cref="DAItemArguments"/>; otherwise, <b>false</b>.</returns>
        [ContractVerification(false)]
        public override bool Equals([CanBeNull] object obj)
        {
            // Requires the exact same run-time type, so a DAItemArguments and a
            // DAItemGroupArguments with identical server and item descriptors are never equal
            // through this method.
            if (ReferenceEquals(obj, null) || (GetType() != obj.GetType()))
                return false;
            var other = (DAItemArguments) obj;
            // The cast above makes this bind to the typed protected overload, which compares base
            // state, server and item descriptors.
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
            unchecked
            {
                // XOR is order-insensitive and cancels equal parts. For example, if the server and
                // item hashes are both 0x5A, they cancel and the result equals base.GetHashCode().
                // unchecked has no effect on XOR, since XOR cannot overflow.
                return
                    base.GetHashCode()
                    ^ ServerDescriptor.GetHashCode()
                    ^ ItemDescriptor.GetHashCode();
            }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <remarks>
        /// This method is implemented explicitly, i.e. it is accessible only via the <see cref="ICloneable"/>
        /// interface, not directly from the <see cref="DAItemArguments"/> class. Call <see cref="Clone()"/>
        /// if you need access from this class.
        /// </remarks>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        object ICloneable.Clone()
        {
            // Returns the private typed Clone, which is a deep copy of the descriptors with State
            // shared.
            return Clone();
        }

        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Contracts", "CC1035")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base writes its own entries first; the key names used here are part of the
            // binary format, so renaming them breaks previously serialized data.
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            info.AddValue("ServerDescriptor", ServerDescriptor);
            info.AddValue("ItemDescriptor", ItemDescriptor);
        }

        #endregion

        #region Explicitly Implemented Interface Methods

        string _DAItemArguments.DisplayString
        {
            // Gives COM clients, which cannot call ToString directly, a property that shows the
            // same text.
            get { return ToString(); }
        }

        Type _DAItemArguments.GetType()
        {
            // Exposes the run-time type through the COM interface, so a derived instance reports
            // its own type.
            return GetType();
        }

        #endregion

        #region Protected Instance Methods

        /// <summary>
        /// Determines whether the specified <see cref="DAItemArguments"/> is equal to the current
        /// <see cref="DAItemArguments"/>.
        /// </summary>
        /// <param name="other">The <see cref="DAItemArguments"/> to compare with the current
        /// <see cref="DAItemArguments"/>.</param>
        /// <returns><b>True</b> if the specified <see cref="DAItemArguments"/> is equal to the current
        /// <see cref="DAItemArguments"/>; otherwise, <b>false</b>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="other"/> is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAItemArguments other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // The base comparison runs first, so a difference in base state (such as State) makes
            // two instances unequal regardless of their descriptors. The descriptors are compared
            // with their own == operators.
            return (base.Equals(other))
                && (ServerDescriptor == other.ServerDescriptor)
                && (ItemDescriptor == other.ItemDescriptor);
        }

        /// <summary>
        /// Reads from a given <see cref="XmlReader" /> an object in XML serialization.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader" /> stream from which the object is deserialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base content must be read first, and the two elements are read in the same order
            // WriteXmlElement writes them; reordering either side breaks round-tripping.
            base.ReadXmlElement(reader);
            ServerDescriptor = reader.DeserializeWithDefault("ServerDescriptor", XmlNs, DefaultServerDescriptor);
            ItemDescriptor = reader.DeserializeWithDefault("ItemDescriptor", XmlNs, DefaultItemDescriptor);
        }

        /// <summary>
        /// Writes to the given <see cref="XmlWriter"/> an XML serialized form of the object.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter" /> stream to which the object is serialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The default is passed alongside the value; elements must stay in this order to match
            // ReadXmlElement.
            writer.SerializeWithDefault("ServerDescriptor", XmlNs, ServerDescriptor, DefaultServerDescriptor);
            writer.SerializeWithDefault("ItemDescriptor", XmlNs, ItemDescriptor, DefaultItemDescriptor);
        }

        #endregion

        #region Private Instance Methods

        private void ResetItemDescriptor()
        {
            // Called by name by the designer and property grid through the Reset<Property>
            // convention, which is why it appears unused.
            ItemDescriptor = DefaultItemDescriptor;
        }

        private bool ShouldSerializeItemDescriptor()
        {
            // Compared against a freshly built default, so the result depends on the value
            // equality of DAItemDescriptor.
            return ItemDescriptor != DefaultItemDescriptor;
        }

        private void ResetServerDescriptor()
        {
            // Used by the designer's Reset<Property> convention, so it has no direct callers.
            ServerDescriptor = DefaultServerDescriptor;
        }

        private bool ShouldSerializeServerDescriptor()
        {
            // Used by the designer's ShouldSerialize<Property> convention. It is true whenever the
            // server descriptor differs by value from a new default.
            return ServerDescriptor != DefaultServerDescriptor;
        }

        #endregion

        #region Private Instance Properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Both the reader and the writer use this namespace, so the serialized elements
                // are tied to OperationModelUtilities.XmlNs.
                return OperationModelUtilities.XmlNs;
            }
        }

        #endregion

        #region Private Instance Methods

        [NotNull]
        private DAItemArguments Clone()
        {
            // Always produces a DAItemArguments; a derived class that provides no Clone of its own
            // gets a base-typed copy that omits its extra members.
            ContractUtils.EnsuresNotNullResult<DAItemArguments>();
            return new DAItemArguments(this);
        }

        #endregion

        #region Invariants

        [ContractInvariantMethod]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            // Both fields must be non-null after construction. The constructors enforce this, but
            // the property setters shown do not check the value they assign.
            Contract.Invariant(_serverDescriptor != null);
            Contract.Invariant(_itemDescriptor != null);
        }

        #endregion

        #region Private Instance Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
// ReSharper disable once NotNullMemberIsNotInitialized
        private ServerDescriptor _serverDescriptor;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
// ReSharper disable once NotNullMemberIsNotInitialized
        private DAItemDescriptor _itemDescriptor;

        #endregion
    }
}
