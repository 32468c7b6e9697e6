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
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;

    using JetBrains.Annotations;

    #endregion

    /// <summary>
    /// Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    // Class interface is given an explicit GUID.
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_DAItemGroupArguments))]
    [Guid("9942854B-9730-4367-85F8-FA53300A4216")]
    [Description("Holds an OPC server and item descriptor, and OPC group parameters, as arguments to some operation.")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [KnownType(typeof(DAGroupParameters))]
    [MembersFrom(typeof(_DAItemArguments))]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAItemGroupArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DAItemGroupArguments : DAItemArguments, _DAItemGroupArguments, ICloneable
        // @consistent Members: Clone, operator ==, operator !=
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public DAItemGroupArguments()
            : this(DefaultServerDescriptor, DefaultItemDescriptor, DefaultGroupParameters, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverDescriptor"><see cref="ServerDescriptor">Server descriptor</see>.</param>
        /// <param name="itemDescriptor"><see cref="DAItemDescriptor">Item descriptor</see>.</param>
        /// <param name="groupParameters"><see cref="DAGroupParameters">OPC group parameters</see>.</param>
        /// <param name="state">State to be stored for subsequent use.</param>
        /// <exception cref="ArgumentNullException">One or more arguments is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemGroupArguments([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAGroupParameters groupParameters, [CanBeNull] object state)
            : base(serverDescriptor, itemDescriptor, state)
        {
            // base(...) has already checked and stored the server and item descriptors; only the
            // group parameters are new to this constructor.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            ContractUtils.RequiresNotNull(groupParameters, "groupParameters");
            // Stored by reference with no copy, as with the descriptors in the base.
            GroupParameters = groupParameters;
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
        /// <param name="dataType"><see cref="DAItemDescriptor.DataType">DataType</see> part of the item
        /// descriptor.</param>
        /// <param name="requestedUpdateRate"><see cref="DAGroupParameters.RequestedUpdateRate">Requested Update Rate</see>
        /// of the OPC group parameters.</param>
        /// <param name="percentDeadband"><see cref="DAGroupParameters.PercentDeadband">Percent Deadband</see>
        /// of the OPC group parameters.</param>
        /// <param name="state">State to be stored for subsequent use.</param>
        /// <exception cref="ArgumentNullException">One or more arguments is <b>null</b>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">One or more arguments is outside the valid range of
        /// values.</exception>
        public DAItemGroupArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, int requestedUpdateRate, float percentDeadband, [CanBeNull] object state)
            :
            this(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId, dataType),
                new DAGroupParameters(requestedUpdateRate, percentDeadband), state)
        {
            // These checks execute after all three component objects have been constructed in the
            // initializer, so invalid values are met first by those constructors.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            // An update rate or deadband outside the accepted range surfaces as
            // ArgumentOutOfRangeException.
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
            DAUtilities.ValidatePercentDeadband(percentDeadband, "percentDeadband");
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
        /// <param name="dataType"><see cref="DAItemDescriptor.DataType">DataType</see> part of the item
        /// descriptor.</param>
        /// <param name="requestedUpdateRate"><see cref="DAGroupParameters.RequestedUpdateRate">Requested Update Rate</see>
        /// of the OPC group parameters.</param>
        /// <param name="state">State to be stored for subsequent use.</param>
        /// <exception cref="ArgumentNullException">One or more arguments is <b>null</b>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">One or more arguments is outside the valid range of
        /// values.</exception>
        public DAItemGroupArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            [NotNull] VarType dataType, int requestedUpdateRate, [CanBeNull] object state)
            : this(machineName, serverClass, itemId, dataType, requestedUpdateRate, 0.0F, state)
        {
            // A deadband of 0.0F is supplied on the caller's behalf, so this constructor only
            // revalidates what it received.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            DAUtilities.ValidateDataType(dataType, "dataType");
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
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
        /// <param name="requestedUpdateRate"><see cref="DAGroupParameters.RequestedUpdateRate">Requested Update Rate</see>
        /// of the OPC group parameters.</param>
        /// <param name="state">State to be stored for subsequent use.</param>
        /// <exception cref="ArgumentNullException">One or more arguments is <b>null</b>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">One or more arguments is outside the valid range of
        /// values.</exception>
        public DAItemGroupArguments([NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId,
            int requestedUpdateRate, [CanBeNull] object state)
            : this(machineName, serverClass, itemId, VarTypes.Empty, requestedUpdateRate, state)
        {
            // VarTypes.Empty stands in for the data type when none is given, and must pass
            // ValidateDataType in the chained constructor.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            DAUtilities.ValidateUpdateRate(requestedUpdateRate, "requestedUpdateRate");
        }

        /// <summary>
        /// Copy constructor from base.
        /// </summary>
        /// <param name="args">An object to be copied.</param>
        /// <exception cref="ArgumentNullException"><paramref name="args"/> is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemGroupArguments([NotNull] DAItemArguments args)
            : this(
                new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor),
                DAGroupParameters.Default, args.State)
        {
            // The initializer dereferences args before this check runs. The group parameters come
            // from DAGroupParameters.Default rather than from args, since a DAItemArguments
            // carries none.
            ContractUtils.RequiresNotNull(args, "args");
            Contract.Requires(args.ServerDescriptor != null);
            Contract.Requires(args.ItemDescriptor != null);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="args">An object to be copied.</param>
        /// <exception cref="ArgumentNullException"><paramref name="args"/> is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAItemGroupArguments([NotNull] DAItemGroupArguments args)
            : this(new ServerDescriptor(args.ServerDescriptor),
                new DAItemDescriptor(args.ItemDescriptor),
                new DAGroupParameters(args.GroupParameters),
                args.State)
        {
            // All three components are copied into new objects, while State remains a shared
            // reference. A null args fails in the initializer before this line is reached.
            ContractUtils.RequiresNotNull(args, "args");
            Contract.Requires(args.ServerDescriptor != null);
            Contract.Requires(args.ItemDescriptor != null);
        }

        /// <summary>
        /// Deserialization constructor.  Binary serialization is for .NET Remoting and XML Web Services.
        /// Object XML serialization uses higher-level, default or explicit methods, not this one.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAItemGroupArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base reads its own entries from info; the "GroupParameters" entry written by
            // GetObjectData is read back here.
            ContractUtils.RequiresNotNull(info, "info");
            GroupParameters = (DAGroupParameters) info.GetValue("GroupParameters", typeof(DAGroupParameters));
        }

        #endregion

        #region Public Class Methods

        /// <summary>
        /// Determines whether the specified instances are equal.
        /// </summary>
        /// <param name="left">The first <see cref="DAItemGroupArguments"/> instance.</param>
        /// <param name="right">The second <see cref="DAItemGroupArguments"/> instance.</param>
        /// <returns><b>True</b> if <paramref name="left" /> is equal to
        /// <paramref name="right"/>; otherwise, <b>false</b>.</returns>
        public static bool operator ==([CanBeNull] DAItemGroupArguments left, [CanBeNull] DAItemGroupArguments right)
        {
            // Covers both operands being null, and the same instance compared with itself.
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            // Binds to the protected Equals(DAItemGroupArguments), which compares the base members
            // and then the group parameters.
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether the specified instances are not equal.
        /// </summary>
        /// <param name="left">The first <see cref="DAItemGroupArguments"/> instance.</param>
        /// <param name="right">The second <see cref="DAItemGroupArguments"/> instance.</param>
        /// <returns><b>True</b> if <paramref name="left" /> is not equal to
        /// <paramref name="right"/>; otherwise, <b>false</b>.</returns>
        public static bool operator !=([CanBeNull] DAItemGroupArguments left, [CanBeNull] DAItemGroupArguments right)
        {
            // Defined through == so the two operators stay consistent.
            return !(left == right);
        }

        #endregion

        #region Public Class Properties

        /// <summary>
        /// Gets the default value for the <see cref="GroupParameters"/> property.
        /// </summary>
        /// <value>The default value for the <see cref="GroupParameters"/> property.</value>
        [NotNull]
        public static DAGroupParameters DefaultGroupParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAGroupParameters>();
                // A new instance is returned on every get, so mutating the result never alters the
                // default seen elsewhere.
                return new DAGroupParameters();
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the OPC group parameters that are an argument to the operation.
        /// </summary>
        /// <value>
        /// The OPC group parameters that are an argument to the operation.
        /// </value>
        [DataMember]
        [Description("Gets or sets the OPC group parameters that are an argument to the operation.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAGroupParametersInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(DAGroupParameters))]
        public DAGroupParameters GroupParameters
        {
            get { return _groupParameters; }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                // Stored as given, with no copy.
                _groupParameters = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to the current
        /// <see cref="DAItemGroupArguments"/>.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with the current
        /// <see cref="DAItemGroupArguments"/>.</param>
        /// <returns><b>True</b> if the specified <see cref="System.Object" /> is equal to the current
        /// <see cref="DAItemGroupArguments"/>; otherwise, <b>false</b>.</returns>
        public override bool Equals(object obj)
        {
            // Requires the exact run-time type, so this instance never equals a plain
            // DAItemArguments, even when the server and item descriptors match.
            if (ReferenceEquals(obj, null) || (GetType() != obj.GetType()))
                return false;
            var other = (DAItemGroupArguments) obj;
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
                // Extends the base hash by XOR, so equal group and base hashes cancel out. Equal
                // instances still hash equally, because every component also takes part in Equals.
                return
                    base.GetHashCode()
                    ^ GroupParameters.GetHashCode();
            }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <remarks>
        /// This method is implemented explicitly, i.e. it is accessible only via the <see cref="ICloneable"/>
        /// interface, not directly from the <see cref="DAItemGroupArguments"/> class. Call <see cref="Clone()"/>
        /// if you need access from this class.
        /// </remarks>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Mirrors the base attributes on the override so the serialization entry point keeps the
        /// same security level.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // The base entries come first; "GroupParameters" is the stored key name and must not
            // change while existing serialized data must stay readable.
            base.GetObjectData(info, context);
            info.AddValue("GroupParameters", GroupParameters);
        }

        #endregion

        #region Explicitly Implemented Interface Methods

        string _DAItemGroupArguments.DisplayString
        {
            // Gives COM clients a property that returns the ToString text.
            get { return ToString(); }
        }

        Type _DAItemGroupArguments.GetType()
        {
            return GetType();
        }

        #endregion

        #region Protected Instance Methods

        /// <summary>
        /// Determines whether the specified <see cref="DAItemGroupArguments"/> is equal to the current
        /// <see cref="DAItemGroupArguments"/>.
        /// </summary>
        /// <param name="other">The <see cref="DAItemGroupArguments"/> to compare with the current
        /// <see cref="DAItemGroupArguments"/>.</param>
        /// <returns><b>True</b> if the specified <see cref="DAItemGroupArguments"/> is equal to the current
        /// <see cref="DAItemGroupArguments"/>; otherwise, <b>false</b>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="other"/> is <b>null</b>.</exception>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAItemGroupArguments other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Both the base members and the group parameters must be equal, with the group
            // parameters compared by their own == operator.
            return (base.Equals(other))
                && (GroupParameters == other.GroupParameters);
        }

        /// <summary>
        /// Reads from a given <see cref="XmlReader" /> an object in XML serialization.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader" /> stream from which the object is deserialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base elements, including the server and item descriptors, come first, matching the
            // order used in WriteXmlElement.
            base.ReadXmlElement(reader);
            GroupParameters = reader.DeserializeWithDefault("GroupParameters", XmlNs, DefaultGroupParameters);
        }

        /// <summary>
        /// Writes to the given <see cref="XmlWriter"/> an XML serialized form of the object.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter" /> stream to which the object is serialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Must be written after the base elements so the order matches ReadXmlElement.
            writer.SerializeWithDefault("GroupParameters", XmlNs, GroupParameters, DefaultGroupParameters);
        }

        #endregion

        #region Private Instance Methods

        private void ResetGroupParameters()
        {
            // Called through the designer's Reset<Property> naming convention.
            GroupParameters = DefaultGroupParameters;
        }

        private bool ShouldSerializeGroupParameters()
        {
            // Compared against a freshly built default, so this relies on value equality of
            // DAGroupParameters.
            return GroupParameters != DefaultGroupParameters;
        }

        #endregion

        #region Private Instance Properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // This is the same namespace the base uses, so all elements of one object share
                // it.
                return OperationModelUtilities.XmlNs;
            }
        }

        #endregion

        #region Private Instance Methods

        [NotNull]
        private DAItemGroupArguments Clone()
        {
            ContractUtils.EnsuresNotNullResult<DAItemGroupArguments>();
            // Goes through the copy constructor, so the copy gets new server, item and group
            // objects while State stays shared.
            return new DAItemGroupArguments(this);
        }

        #endregion

        #region Invariants

        [ContractInvariantMethod]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            // Only the field added here is checked; the base invariant covers the two descriptors.
            Contract.Invariant(_groupParameters != null);
        }

        #endregion

        #region Private Instance Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAGroupParameters _groupParameters;

        #endregion
    }
}
