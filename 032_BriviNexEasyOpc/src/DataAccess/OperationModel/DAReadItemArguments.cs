using System.Xml;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Xml;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using ComInterfaceType = System.Runtime.InteropServices.ComInterfaceType;
using Description = System.ComponentModel.DescriptionAttribute;
using NonSerializable = BriviNex.BaseLib.Serialization.NonSerializableAttribute;
using System.Runtime.Serialization;
using System.Security;
using TypeConverter = System.ComponentModel.TypeConverterAttribute;
using ExpandableObjectConverter = System.ComponentModel.ExpandableObjectConverter;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Arguments to reading an item.
    /// </summary>
    /// <remarks>
    /// The default constructor of this class initializes properties according to
    /// the defaults defined by this class. Use the non-default constructors to set
    /// initial properties to different values. Use either the default constructor and
    /// set the properties, or use a non-default constructor. Do not mix the two approaches.
    /// A consumer of this class should not depend on any particular default values that
    /// this class might use; if a specific value is needed, use non-default constructor.
    /// </remarks>
    [Description("Holds information necessary to read an OPC item, such OPC server and item descriptor, and read parameters.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAReadItemArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [Serializable]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_DAItemArguments))]
    [KnownType(typeof(DAReadParameters))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAReadItemArguments))]
    [ComVisible(true)]
    [Guid("B5DACA52-2B85-4278-81BD-CA4F3386B4FF")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public sealed class DAReadItemArguments : DAItemArguments, _DAReadItemArguments
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAReadItemArguments"/> class with default properties.
        /// </summary>
        public DAReadItemArguments()
            : this(DefaultServerDescriptor, DefaultItemDescriptor, DefaultReadParameters, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAReadItemArguments"/> class with specified server
        /// and item descriptors and default values for the rest of the properties.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="itemDescriptor">Item descriptor.</param>
        public DAReadItemArguments(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor)
            : this(serverDescriptor, itemDescriptor, DAReadParameters.Default)
        {
            // These checks run only after the chained constructor has returned, because C#
            // evaluates the initializer first. They restate the non-null contract for the contract
            // tools.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAReadItemArguments"/> class with specified server and item descriptors
        /// and read parameters, and default value for the rest of the properties.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="itemDescriptor">Item descriptor.</param>
        /// <param name="readParameters">Read parameters.</param>
        public DAReadItemArguments(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAReadParameters readParameters)
            : this(serverDescriptor, itemDescriptor, readParameters, null)
        {
            // The chained call has already consumed these arguments, so these checks record the
            // contract rather than guard the chained constructor.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            ContractUtils.RequiresNotNull(readParameters, "readParameters");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAReadItemArguments"/> class with specified server
        /// and item descriptors, read parameters and user state, and default value for the rest of the properties.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="itemDescriptor">Item descriptor.</param>
        /// <param name="readParameters">Read parameters.</param>
        /// <param name="state">User state.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAReadItemArguments(
            [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAReadParameters readParameters,
            [CanBeNull] object state)
            : base(serverDescriptor, itemDescriptor, state)
        {
            // The base constructor has already received the descriptors and state by this point.
            // Only the read-parameter requirement is unique to this class.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            ContractUtils.RequiresNotNull(readParameters, "readParameters");
            _readParameters = readParameters;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAReadItemArguments"/> class with specified OPC server,
        /// item ID, data type, and value age. Rest of the properties have default values.
        /// </summary>
        /// <param name="machineName">The machine where the OPC server is located.</param>
        /// <param name="serverClass">The OPC server program ID.</param>
        /// <param name="itemId">The item identifier (OPC item ID).</param>
        /// <param name="dataType">The data type.</param>
        /// <param name="valueAge">The value age, in milliseconds.</param>
        /// <param name="state">The user state.</param>
        public DAReadItemArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [NotNull] VarType dataType,
            int valueAge,
            [CanBeNull] object state)
            : this(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId, dataType),
                new DAReadParameters(valueAge), state)
        {
            // The descriptor and parameter objects in the initializer are built before these
            // checks run. An exception thrown by their constructors therefore surfaces before any
            // of the checks below.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            // Data type and value age are validated separately from the null checks. The value age
            // is in milliseconds.
            DAUtilities.ValidateDataType(dataType, "dataType");
            DAUtilities.ValidateValueAge(valueAge, "valueAge");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAReadItemArguments"/> class with specified OPC server,
        /// item ID, data type, and value age. Rest of the properties have default values.
        /// </summary>
        /// <param name="machineName">The machine where the OPC server is located.</param>
        /// <param name="serverClass">The OPC server program ID.</param>
        /// <param name="itemId">The item identifier (OPC item ID).</param>
        /// <param name="dataType">The data type.</param>
        /// <param name="valueAge">The value age, in milliseconds.</param>
        public DAReadItemArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            [NotNull] VarType dataType,
            int valueAge)
            : this(machineName, serverClass, itemId, dataType, valueAge, null)
        {
            // Delegates with a null state. The checks repeat the contract of the overload it
            // chains to.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            DAUtilities.ValidateDataType(dataType, "dataType");
            DAUtilities.ValidateValueAge(valueAge, "valueAge");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAReadItemArguments"/> class with specified OPC server
        /// and item ID, and value age.  Rest of the properties have default properties.
        /// </summary>
        /// <param name="machineName">The machine where the OPC server is located.</param>
        /// <param name="serverClass">The OPC server program ID.</param>
        /// <param name="itemId">The item identifier (OPC item ID).</param>
        /// <param name="valueAge">The value age, in milliseconds.</param>
        public DAReadItemArguments(
            [NotNull] string machineName,
            [NotNull] string serverClass,
            [NotNull] string itemId,
            int valueAge)
            : this(machineName, serverClass, itemId, VarTypes.Empty, valueAge)
        {
            // The data type passed on is VarTypes.Empty, so only the value age needs validating
            // here.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");

            DAUtilities.ValidateValueAge(valueAge, "valueAge");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAReadItemArguments"/> class by copying from
        /// another instance.
        /// </summary>
        /// <param name="args">Another instance to copy from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAReadItemArguments([NotNull] DAItemArguments args)
            : this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor),
                DAReadParameters.Default, args.State)
        {
            // The read parameters always come from DAReadParameters.Default here, even when args
            // is a DAReadItemArguments at run time. C# picks the overload below only when the
            // static type of the argument is DAReadItemArguments.
            ContractUtils.RequiresNotNull(args, "args");
            Contract.Requires(args.ServerDescriptor != null);
            Contract.Requires(args.ItemDescriptor != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAReadItemArguments"/> class by copying from
        /// another instance.
        /// </summary>
        /// <param name="args">Another instance to copy from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAReadItemArguments([NotNull] DAReadItemArguments args)
            : this(new ServerDescriptor(args.ServerDescriptor), new DAItemDescriptor(args.ItemDescriptor), new DAReadParameters(args.ReadParameters), args.State)
        {
            // Descriptors and read parameters are copied into new objects. State is passed as the
            // same reference, so copies share the user state.
            ContractUtils.RequiresNotNull(args, "args");
            Contract.Requires(args.ServerDescriptor != null);
            Contract.Requires(args.ItemDescriptor != null);
            Contract.Requires(args.ReadParameters != null);
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private DAReadItemArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Inherited property values are restored by the base serialization constructor. This
            // constructor checks info and restores the read parameters.
            ContractUtils.RequiresNotNull(info, "info");
            _readParameters = (DAReadParameters)info.GetValue("ReadParameters", typeof(DAReadParameters));
        }

        /// <summary>
        /// Default value of the <see cref="ReadParameters"/> property.
        /// </summary>
        [NotNull]
        public static DAReadParameters DefaultReadParameters
        {
            get
            {
                // Postcondition for the contract tools: callers may rely on a non-null result.
                ContractUtils.EnsuresNotNullResult<DAReadParameters>();

                return DAReadParameters.Default;
            }
        }

        /// <summary>
        /// Determines whether two specified objects have the same value.
        /// </summary>
        /// <param name="itemArguments1">The first item.</param>
        /// <param name="itemArguments2">The second item.</param>
        /// <returns><c>true</c> if the value of itemArguments1 is the same as the value of itemArguments2; otherwise, <c>false</c>.</returns>
        public static bool operator ==([CanBeNull] DAReadItemArguments itemArguments1, [CanBeNull] DAReadItemArguments itemArguments2)
        {
            // The reference test comes first, so two nulls compare equal and an instance always
            // equals itself without calling Equals.
            if (ReferenceEquals(itemArguments1, itemArguments2))
                return true;
            // Exactly one side is null here, which never counts as equal.
            if (ReferenceEquals(itemArguments1, null) || ReferenceEquals(itemArguments2, null))
                return false;
            return itemArguments1.Equals(itemArguments2);
        }

        /// <summary>
        /// Determines whether two specified objects have different values.
        /// </summary>
        /// <param name="itemArguments1">The first item.</param>
        /// <param name="itemArguments2">The second item.</param>
        /// <returns><c>true</c> unless the value of itemArguments1 is the same as the value of itemArguments2; otherwise, <c>false</c>.</returns>
        public static bool operator !=([CanBeNull] DAReadItemArguments itemArguments1, [CanBeNull] DAReadItemArguments itemArguments2)
        {
            // Defined through == so that the two operators cannot disagree.
            return !(itemArguments1 == itemArguments2);
        }

        /// <summary>
        /// Gets or sets the parameters used by read operations.
        /// </summary>
        [DataMember]
        [Description("Contains parameters for OPC read operations, such as the data source or value age.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAReadParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(DAGroupParameters))]
        public DAReadParameters ReadParameters
        {
            get { return _readParameters; }
            set { _readParameters = value; }
        }

        /// <summary>
        /// Determines whether the current instance and a specified instance represent the same value.
        /// </summary>
        /// <param name="other">Another instance to compare to.</param>
        /// <returns><c>true</c> if <paramref name="other"/> is not <b>null</b> and each of the properties of the current
        /// instance equal to values in the corresponding properties of <paramref name="other"/>; otherwise, <c>false</c>.</returns>
        /// <remarks>The equality of properties is tested by comparing the references (pointers) to them.</remarks>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] DAReadItemArguments other)
        {
            // A null argument is never equal. This is checked before any member of other is read.
            if (ReferenceEquals(other, null))
                return false;
            // The base comparison covers the inherited properties, and ReadParameters is compared
            // on top of it.
            return base.Equals(other) && other.ReadParameters == ReadParameters;
        }

        #region Overrides of Object

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        /// <exclude/>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            // Requires the exact run-time type. A plain DAItemArguments with the same descriptors
            // is therefore never equal to this instance, which keeps equality symmetric.
            if (GetType() != obj.GetType())
                return false;
            var other = (DAReadItemArguments)obj;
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
            // Combines the same parts that Equals compares, so equal instances give equal hash
            // codes. This relies on ReadParameters being non-null, as the object invariant
            // requires.
            return base.GetHashCode() ^ ReadParameters.GetHashCode();
        }

        /// <summary>
        /// Creates a new object that is a deep-copy clone of this instance.
        /// </summary>
        /// <returns>
        /// A deep-copy clone of this instance.
        /// </returns>
        /// <exclude/>
        public override object Clone()
        {
            // Goes through the copy constructor, so descriptors and read parameters are new
            // objects, while State is shared.
            return DeepClone();
        }

        #endregion

        #region ISerializable interface

        /// <exclude/>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, and this class adds only its own entry.
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            // The key "ReadParameters" names the entry in stored binary data. Changing it breaks
            // reading of data that was already stored.
            info.AddValue("ReadParameters", ReadParameters);
        }

        #endregion

        #region _DAReadItemArguments members

        /// <exclude/>
        string _DAReadItemArguments.DisplayString
        {
            // COM clients cannot call ToString directly, so they get its text through this
            // property.
            get { return ToString(); }
        }

        /// <exclude/>
        void _DAReadItemArguments.SetState(object state)
        {
            // Exposes the inherited SetState to COM clients through the default interface.
            base.SetState(state);
        }

        /// <exclude/>
        Type _DAReadItemArguments.GetType()
        {
            // Returns the run-time type of this instance, which COM callers would not otherwise
            // see through this interface.
            return base.GetType();
        }

        #endregion

        #region XML serialization

        /// <exclude />
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base elements are read first, in the same order WriteXmlElement writes them.
            base.ReadXmlElement(reader);
            // When the element is absent, the property receives DefaultReadParameters rather than
            // null, which keeps the object invariant.
            ReadParameters = reader.DeserializeWithDefault("ReadParameters", XmlNs, DefaultReadParameters);
        }

        /// <exclude />
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Pairs with ReadXmlElement: the same element name, namespace and default value must
            // be used on both sides, or a round trip loses the value.
            writer.SerializeWithDefault("ReadParameters", XmlNs, ReadParameters, DefaultReadParameters);
        }

        #endregion

        #region Design-mode methods and support

        #region ReadParameters Design-mode support

        /// <summary>
        /// Found by name through the System.ComponentModel Reset&lt;Property&gt; convention, so the
        /// name must match the property.
        /// </summary>
        private void ResetReadParameters()
        {
            // Restores the same default that the default constructor and XML reading use.
            ReadParameters = DAReadItemArguments.DefaultReadParameters;
        }

        /// <summary>
        /// Found by name through the ShouldSerialize&lt;Property&gt; convention. Design-time code
        /// generation and the ShouldSerialize tester rely on it.
        /// </summary>
        private bool ShouldSerializeReadParameters()
        {
            // Uses the DAReadParameters equality operator to decide whether the value differs from
            // the default.
            return ReadParameters != DAReadItemArguments.DefaultReadParameters;
        }

        #endregion

        #endregion

        /// <returns>XML namespace to be used in serialization methods.</returns>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // The same namespace must be used for both reading and writing.
                return XmlNamespace.DefaultNamespace;
            }
        }

        /// <returns>A deep copy of this instance.</returns>
        [NotNull]
        private DAReadItemArguments DeepClone()
        {
            // Postcondition for the contract tools: the clone is never null.
            ContractUtils.EnsuresNotNullResult<DAReadItemArguments>();
        
            return new DAReadItemArguments(this);
        }

        /// <summary>
        /// Checked by the Code Contracts rewriter after public members run. Any setter or
        /// constructor path must leave _readParameters non-null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_readParameters != null);
        }

        /// <summary>
        /// Hidden in the debugger because the ReadParameters property already shows the same value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAReadParameters _readParameters;
    }
}
