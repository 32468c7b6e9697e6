using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Serialization;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Equality, hashing and both serialization paths cover the server, node and property
    /// descriptors together with the base arguments.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_DAPropertyArguments))]
    [ComVisible(true)]
    [Description("Holds an OPC server, OPC node and OPC property descriptors, as arguments to some operation.")]
    [Designable]
    [Guid("D310A9B5-12AB-4B1C-9D65-801E1336EB8F")]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAPropertyArgumentsInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [KnownType(typeof(DANodeDescriptor))]
    [KnownType(typeof(ServerDescriptor))]
    [KnownType(typeof(DAPropertyDescriptor))]
    [MembersFrom(typeof(_OperationArguments))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DAPropertyArguments : OperationArguments, _DAPropertyArguments, ICloneable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DANodeDescriptor _nodeDescriptor;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ServerDescriptor _serverDescriptor;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAPropertyDescriptor _propertyDescriptor;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// Initializes a new instance of the class.
        /// </remarks>
        public DAPropertyArguments() : this(DefaultServerDescriptor, DefaultNodeDescriptor, DefaultPropertyDescriptor, null)
        {
            // nothing
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverDescriptor">The <see cref="BriviNex.EasyOpc.DataAccess.OperationModel.ServerDescriptor"/> argument for the operation.</param>
        /// <param name="nodeDescriptor">The <see cref="BriviNex.EasyOpc.DataAccess.OperationModel.DANodeDescriptor"/> argument for the operation.</param>
        /// <param name="propertyDescriptor">The <see cref="BriviNex.EasyOpc.DataAccess.OperationModel.DAPropertyDescriptor"/> argument for the operation.</param>
        /// <param name="state">The user-defined operation state.</param>
        /// <remarks>
        /// Initializes a new instance of the <see cref="BriviNex.EasyOpc.DataAccess.OperationModel.DAPropertyArguments"/> class.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAPropertyArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor, [CanBeNull] object state)
            : base(state)
        {
            // These checks establish the object invariant that all three descriptor fields are
            // non-null. Every other constructor funnels through this one, apart from the
            // serialization constructor.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");

            // Assigned through the properties. The setters themselves do not check for null, so
            // the checks above are what keep the invariant on construction.
            ServerDescriptor = serverDescriptor;
            NodeDescriptor = nodeDescriptor;
            PropertyDescriptor = propertyDescriptor;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverDescriptor">The <see cref="BriviNex.EasyOpc.DataAccess.OperationModel.ServerDescriptor"/> argument for the operation.</param>
        /// <param name="nodeDescriptor">The <see cref="BriviNex.EasyOpc.DataAccess.OperationModel.DANodeDescriptor"/> argument for the operation.</param>
        /// <param name="propertyDescriptor">The <see cref="BriviNex.EasyOpc.DataAccess.OperationModel.DAPropertyDescriptor"/> argument for the operation.</param>
        /// <remarks>
        /// Initializes a new instance of the class.
        /// </remarks>
        public DAPropertyArguments([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyDescriptor propertyDescriptor) :
                this(serverDescriptor, nodeDescriptor, propertyDescriptor, (object) null)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(propertyDescriptor, "propertyDescriptor");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="machineName">The name of the machine as a string argument to the operation.</param>
        /// <param name="serverClass">The server class as a string argument to the operation.</param>
        /// <param name="itemId">The OPC item ID as a string argument to the operation.</param>
        /// <param name="propertyId">The OPC property ID as a <see cref="BriviNex.EasyOpc.DataAccess.DAPropertyId"/> argument to the operation.</param> 
        /// <param name="state">The user-defined operation state.</param>
        /// <remarks>
        /// Initializes a new instance of the <see cref="BriviNex.EasyOpc.DataAccess.OperationModel.DAPropertyArguments"/> class.
        /// </remarks>
        public DAPropertyArguments([NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] DAPropertyId propertyId, [CanBeNull] object state) :
                this(new ServerDescriptor(machineName, serverClass), new DANodeDescriptor(itemId),
                    new DAPropertyDescriptor(propertyId), state)
        {
            // The descriptors are built from these strings and the id in the chained call before
            // this body runs.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// Initializes a new instance of the class.
        /// </remarks>
        /// <param name="machineName">The name of the machine as a string argument to the operation.</param>
        /// <param name="serverClass">The server class as a string argument to the operation.</param>
        /// <param name="itemId">The OPC item ID as a string argument to the operation.</param> 
        /// <param name="propertyId">The OPC property as a <see cref="BriviNex.EasyOpc.DataAccess.DAPropertyId"/> argument to the operation.</param> 
        public DAPropertyArguments([NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId, [NotNull] DAPropertyId propertyId) :
                this(machineName, serverClass, itemId, propertyId, null)
        {
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
        }

        /// <summary>
        /// Class constructor, copy.
        /// </summary>
        /// <param name="args">
        /// The <see cref="BriviNex.EasyOpc.DataAccess.OperationModel.DAPropertyArguments"/> instance
        /// to be copied.</param>
        /// <returns>
        /// A new <see cref="BriviNex.EasyOpc.DataAccess.OperationModel.DAPropertyArguments"/> instance
        /// as a copy of the argument.</returns>
        /// <remarks>
        /// Initializes a new instance of the <see cref="BriviNex.EasyOpc.DataAccess.OperationModel.DAPropertyArguments"/> class.
        /// The constructor results in a new instance of the class which is a copy of the argument.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAPropertyArguments([NotNull] DAPropertyArguments args) : this(
            new ServerDescriptor(args.ServerDescriptor), new DANodeDescriptor(args.NodeDescriptor),
            new DAPropertyDescriptor(args.PropertyDescriptor), args.State)
        {
            // These checks run only after the chained constructor has already dereferenced args to
            // build the copies.
            ContractUtils.RequiresNotNull(args, "args");
            Contract.Requires(args.ServerDescriptor != null);
            Contract.Requires(args.PropertyDescriptor != null);
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        /// <remarks>
        /// Initializes a new instance of the <see cref="BriviNex.EasyOpc.DataAccess.OperationModel.DAPropertyArguments"/> class.
        /// This constructor is required for deserialization of the object when it is remoted.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAPropertyArguments([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            // The key names and types must match those written in GetObjectData. A renamed key on
            // either side makes deserialization fail with older streams.
            ServerDescriptor = (ServerDescriptor) info.GetValue("ServerDescriptor", typeof(ServerDescriptor));
            NodeDescriptor = (DANodeDescriptor) info.GetValue("NodeDescriptor", typeof(DANodeDescriptor));
            PropertyDescriptor = (DAPropertyDescriptor) info.GetValue("PropertyDescriptor", typeof(DAPropertyDescriptor));
        }

        /// <summary>
        /// The default value of the <see cref="BriviNex.EasyOpc.DataAccess.DANodeDescriptor"/>
        /// argument of the operation.
        /// </summary>
        /// <remarks>
        /// The value of this property is used to compare the node properties for equality as well
        /// as for the serialization purposes. 
        /// </remarks>
        [NotNull]
        public static DANodeDescriptor DefaultNodeDescriptor
        {
            // A new instance is returned on every call, so callers can modify the result without
            // changing the default seen by others. Because of this, comparisons against the
            // default must go through value equality, never reference identity.
            get
            {
                ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
                return new DANodeDescriptor();
            }
        }

        /// <summary>
        /// The default value of the <see cref="BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor"/>
        /// argument of the operation.
        /// </summary>
        /// <remarks>
        /// The value of this property is used to compare the node properties for equality as well
        /// as for the serialization purposes. 
        /// </remarks>
        [NotNull]
        public static DAPropertyDescriptor DefaultPropertyDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
                return new DAPropertyDescriptor();
            }
        }

        /// <summary>
        /// The default value of the <see cref="BriviNex.EasyOpc.DataAccess.ServerDescriptor"/>
        /// argument of the operation.
        /// </summary>
        /// <remarks>
        /// The value of this property is used to compare the node properties for equality as well
        /// as for the serialization purposes. 
        /// </remarks>
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                return new ServerDescriptor();
            }
        }

        /// <summary>
        /// Comparison operator.
        /// </summary>
        /// <returns>True if the objects are equal</returns>
        public static bool operator ==(
            [CanBeNull] DAPropertyArguments propertyArguments1, [CanBeNull] DAPropertyArguments propertyArguments2)
        {
            // The reference check comes first, so two nulls compare equal and an instance equals
            // itself without calling Equals. The null check that follows keeps Equals from being
            // called on a null left operand.
            if (ReferenceEquals(propertyArguments1, propertyArguments2))
                return true;
            if ((ReferenceEquals(propertyArguments1, null)) || (ReferenceEquals(propertyArguments2, null)))
                return false;

            return propertyArguments1.Equals(propertyArguments2);
        }

        /// <summary>
        /// Comparison operator.
        /// </summary>
        /// <returns>True if the objects are not equal</returns>
        public static bool operator !=(
            [CanBeNull] DAPropertyArguments propertyArguments1, [CanBeNull] DAPropertyArguments propertyArguments2)
        {
            // Defined through == so both operators always agree.
            return !(propertyArguments1 == propertyArguments2);
        }

        /// <summary>
        /// Determines whether the specified object is the same.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>True if the specified object is the same; false otherwise.</returns>
        [ContractVerification(false)]
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(obj, null))
                return false;
            // An exact runtime type match is required, so a derived instance never equals a base
            // instance. This keeps Equals symmetric when subclasses add their own fields.
            if (GetType() != obj.GetType())
                return false;
            DAPropertyArguments other = (DAPropertyArguments) obj;
            return Equals(other);
        }

        /// <summary>
        /// Returns a hash code value for the object.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for the object.
        /// </returns>
        public override int GetHashCode()
        {
            // XOR of the three descriptor hashes, matching the fields compared in the private
            // Equals. State is left out for the same reason it is left out there. XOR is
            // order-insensitive, so swapping hash values between fields would not change the
            // result; equality still tells such instances apart.
            return
                ServerDescriptor.GetHashCode() ^
                NodeDescriptor.GetHashCode() ^
                PropertyDescriptor.GetHashCode() ^
                0;
        }

        /// <summary>
        /// Gets or sets the OPC node descriptor that is an argument to the operation.
        /// </summary>
        /// <value>
        /// An OPC node descriptor that is an argument to the operation.
        /// </value>
        [DataMember]
        [Description("Gets or sets the OPC node descriptor that is an argument to the operation.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DANodeDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(DANodeDescriptor))]
        public DANodeDescriptor NodeDescriptor
        {
            get { return _nodeDescriptor; }
            set { _nodeDescriptor = value; }
        }

        /// <summary>
        /// Gets or sets the OPC server descriptor that is an argument to the operation.
        /// </summary>
        /// <value>
        /// An OPC server descriptor that is an argument to the operation.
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
            set { _serverDescriptor = value; }
        }

        /// <summary>
        /// Gets or sets the OPC property descriptor that is an argument to the operation.
        /// </summary>
        /// <value>
        /// An OPC property descriptor that is an argument to the operation.
        /// </value>
        [DataMember]
        [Description("Gets or sets the OPC property descriptor that is an argument to the operation.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAPropertyDescriptorInstances, BriviNex.EasyOpcClassicFactory, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(DAPropertyDescriptor))]
        public DAPropertyDescriptor PropertyDescriptor
        {
            get { return _propertyDescriptor; }
            set { _propertyDescriptor = value; }
        }

        /// <summary>
        /// Clone.
        /// </summary>
        /// <returns>
        /// The clone of object.
        /// </returns>
        object ICloneable.Clone()
        {
            // The explicit ICloneable member forwards to the typed private Clone, so the
            // shallow-copy semantics apply to it as well.
            return Clone();
        }

        #region ISerializable implementation

        /// <summary>
        /// Serialization method.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> object to populate.</param>
        /// <param name="context">The destination for this serialization.</param>
        /// <remarks>
        /// This method is called by the runtime when this instance is remoted.
        /// </remarks>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Contracts", "CC1035")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            // The keys here must stay identical to those read by the serialization constructor.
            // The base data is added first so base and derived keys sit in one SerializationInfo.
            info.AddValue("ServerDescriptor", ServerDescriptor);
            info.AddValue("NodeDescriptor", NodeDescriptor);
            info.AddValue("PropertyDescriptor", PropertyDescriptor);
        }

        #endregion

        /// <summary>
        /// The COM-facing display text is simply the object's ToString result.
        /// </summary>
        string _DAPropertyArguments.DisplayString
        {
            get { return this.ToString(); }
        }

        /// <summary>
        /// Performs deserialization from XML.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> instance from which to deserialize.</param>
        /// <remarks>
        /// This method makes it easier to override the XML deserialization.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base content is read before this class's elements, mirroring WriteXmlElement.
            // The reader moves forward only, so the read order must equal the write order. Missing
            // elements fall back to the matching default descriptor.
            base.ReadXmlElement(reader);
            ServerDescriptor = reader.DeserializeWithDefault<ServerDescriptor>(
                "ServerDescriptor", XmlNs, DefaultServerDescriptor);
            NodeDescriptor = reader.DeserializeWithDefault<DANodeDescriptor>(
                "NodeDescriptor", XmlNs, DefaultNodeDescriptor);
            PropertyDescriptor = reader.DeserializeWithDefault<DAPropertyDescriptor>(
                "PropertyDescriptor", XmlNs, DefaultPropertyDescriptor);
        }

        /// <summary>
        /// Performs serialization into XML.
        /// </summary>
        /// <param name="writer">The XmlWriter instance to which to serialize.</param>
        /// <remarks>
        /// This method makes it easier to override the XML serialization.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base element is written first, then the descriptors in the same order
            // ReadXmlElement expects: server, node, property.
            base.WriteXmlElement(writer);
            // The default is passed along so the XML helper can compare against it. The reader
            // supplies the same default when the element is absent.
            writer.SerializeWithDefault("ServerDescriptor", XmlNs, ServerDescriptor, DefaultServerDescriptor);
            writer.SerializeWithDefault("NodeDescriptor", XmlNs, NodeDescriptor, DefaultNodeDescriptor);
            writer.SerializeWithDefault("PropertyDescriptor", XmlNs, PropertyDescriptor, DefaultPropertyDescriptor);
        }

        /// <summary>
        /// Resets the value of the <see cref="NodeDescriptor"/> property.
        /// </summary>
        /// <remarks>
        /// For use by the designer support. Do not call directly.
        /// </remarks>
        private void ResetNodeDescriptor()
        {
            // Assigns a fresh default instance, so resetting never leaves this object sharing a
            // descriptor with another one.
            NodeDescriptor = DefaultNodeDescriptor;
        }

        /// <summary>
        /// Determines whether the <see cref="NodeDescriptor"/> property should be persisted.
        /// </summary>
        /// <returns>true, if the property value is different than default value; false otherwise.</returns>
        /// <remarks>
        /// For use by the designer support. Do not call directly.
        /// </remarks>
        private bool ShouldSerializeNodeDescriptor()
        {
            // Relies on the != operator, which uses value equality. Since each
            // DefaultNodeDescriptor call yields a new object, a reference comparison here would
            // always report a difference.
            return NodeDescriptor != DefaultNodeDescriptor;
        }
        
        /// <summary>
        /// Resets the value of the <see cref="PropertyDescriptor"/> property.
        /// </summary>
        /// <remarks>
        /// For use by the designer support. Do not call directly.
        /// </remarks>
        private void ResetPropertyDescriptor()
        {
            PropertyDescriptor = DefaultPropertyDescriptor;
        }

        /// <summary>
        /// Determines whether the <see cref="PropertyDescriptor"/> property should be persisted.
        /// </summary>
        /// <returns>true, if the property value is different than default value; false otherwise.</returns>
        /// <remarks>
        /// For use by the designer support. Do not call directly.
        /// </remarks>
        private bool ShouldSerializePropertyDescriptor()
        {
            // Same value comparison as for the node descriptor. A property descriptor equal to a
            // fresh default is not persisted.
            return PropertyDescriptor != DefaultPropertyDescriptor;
        }

        /// <summary>
        /// Resets the value of the <see cref="ServerDescriptor"/> property.
        /// </summary>
        /// <remarks>
        /// For use by the designer support. Do not call directly.
        /// </remarks>
        private void ResetServerDescriptor()
        {
            ServerDescriptor = DefaultServerDescriptor;
        }

        /// <summary>
        /// Determines whether the <see cref="ServerDescriptor"/> property should be persisted.
        /// </summary>
        /// <returns>true, if the property value is different than default value; false otherwise.</returns>
        /// <remarks>
        /// For use by the designer support. Do not call directly.
        /// </remarks>
        private bool ShouldSerializeServerDescriptor()
        {
            // Same value comparison. A server descriptor equal to a fresh default is not
            // persisted.
            return ServerDescriptor != DefaultServerDescriptor;
        }

        // ReSharper disable UnusedMember.Local

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return "http://schemas.vendor.example/EasyOpcDataAccess/2010/11";
            }
        }

        /// <summary>
        /// The result is never null because MemberwiseClone always returns a new object of the same
        /// runtime type. This makes the cast safe for subclasses too.
        /// </summary>
        [NotNull]
        private DAPropertyArguments Clone()
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyArguments>();
            // This is a shallow copy. The clone shares the same descriptor instances and state
            // with the original, so changing a descriptor's contents through one object is visible
            // through the other. The copy constructor builds new descriptors instead, but it still
            // shares State.
            return (DAPropertyArguments) MemberwiseClone();
        }

        /// <summary>
        /// Value equality covers only the three descriptors, compared through their own ==
        /// operators. State is never compared, so two instances with different caller state but the
        /// same descriptors are equal. Any descriptor added here must also go into GetHashCode, or
        /// equal objects could hash differently.
        /// </summary>
        private bool Equals([NotNull] DAPropertyArguments other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            return
                other.ServerDescriptor == ServerDescriptor &&
                other.NodeDescriptor == NodeDescriptor &&
                other.PropertyDescriptor == PropertyDescriptor &&
                0 == 0;
        }        

        // ReSharper restore UnusedMember.Local

        /// <summary>
        /// Contract method for the invariant.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // All three descriptor fields must be non-null at all times. GetHashCode, Equals and
            // the XML writers dereference them without checking.
            Contract.Invariant(_nodeDescriptor != null);
            Contract.Invariant(_serverDescriptor != null);
            Contract.Invariant(_propertyDescriptor != null);
        }

        /// <summary>
        /// Exposes the runtime type through the COM interface. It forwards to the object's own
        /// GetType.
        /// </summary>
        Type _DAPropertyArguments.GetType()
        {
            return base.GetType();
        }
    }
}
