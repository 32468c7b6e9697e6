using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;
using InstancesAttribute = BriviNex.BaseLib.Testing.InstancesAttribute;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Holds all arguments needed to specify a node in an OPC-UA server.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class inherits from <see cref="OperationArguments"/>.
    /// </para>
    /// </remarks>
    [Serializable]
    [ComDefaultInterface(typeof(_UANodeArguments))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4770A502-3F61-4EB1-8C28-312835DA08B0")]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Description("Holds all arguments needed to specify a node in an OPC-UA server.")]
    [Designable]
    [DisplayName("OPC-UA Node Arguments")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UANodeArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UANodeArguments : OperationArguments, _UANodeArguments
    {
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UAEndpointDescriptor DefaultEndpointDescriptor
        {
            [ThrowsNothing]
            get { return new UAEndpointDescriptor(); }
        }

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UANodeDescriptor DefaultNodeDescriptor
        {
            [ThrowsNothing]
            get { return UANodeDescriptor.Null; }
        }

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs
        {
            // The namespace is looked up from this instance, so XML elements of the descriptors
            // are written and read in the same namespace as this object.
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace<UANodeArguments>(this); }
        }

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAEndpointDescriptor _endpointDescriptor;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UANodeDescriptor _nodeDescriptor;

        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UANodeArguments left, [CanBeNull] UANodeArguments right)
        {
            // This delegates to static object.Equals. Two nulls compare equal, one null compares
            // unequal, and otherwise the overridden Equals runs.
            return Equals(left, right);
        }

        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UANodeArguments left, [CanBeNull] UANodeArguments right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeArguments"/> class.
        /// </summary>
        [ThrowsNothing]
        public UANodeArguments()
        {
            // With no arguments, both descriptors start at their defaults, so the fields are never
            // null.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeArguments"/> class.
        /// </summary>
        /// <param name="state">Object representing the state of the client that is associated with this instance.
        /// The state object can be subsequently be retrieved via the <c>State</c> property.
        /// If not needed, can be null.</param>
        /// <param name="discoveryElement">The parent discovery element.</param>
        /// <param name="nodeElement">The child node element.</param>
        /// <exception cref="ArgumentNullException"><paramref name="discoveryElement"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeElement"/> is null.</exception>
        [Throws(typeof(ArgumentNullException))]
        public UANodeArguments([CanBeNull] object state, [NotNull] UADiscoveryElement discoveryElement, [NotNull] IUANodeElement nodeElement)
            : this(state, Always.PassThroughNonNull(discoveryElement, "discoveryElement"), new UANodeDescriptor(Always.PassThroughNonNull(nodeElement, "nodeElement")))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeArguments"/> class.
        /// </summary>
        /// <param name="state">Object representing the state of the client that is associated with this instance.
        /// The state object can be subsequently be retrieved via the <c>State</c> property.
        /// If not needed, can be null.</param>
        /// <param name="endpointDescriptor">The endpoint descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeDescriptor"/> is null.</exception>
        [Throws(typeof(ArgumentNullException))]
        public UANodeArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            : base(state)
        {
            // Both descriptors are checked before either field is assigned, so a null argument
            // leaves no partly built instance.
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            // The passed descriptors are stored as given, without copying. Later changes made by
            // the caller through these objects are seen by this instance.
            _endpointDescriptor = endpointDescriptor;
            _nodeDescriptor = nodeDescriptor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeArguments"/> class.
        /// </summary>
        /// <param name="operationArguments">Preexisting operation arguments object from which to copy to the
        /// base-class part of this instance.</param>
        /// <exception cref="ArgumentNullException"><paramref name="operationArguments"/> is null.</exception>
        [Throws(typeof(ArgumentNullException))]
        public UANodeArguments([NotNull] OperationArguments operationArguments)
            : base(Always.PassThroughNonNull(operationArguments, "operationArguments"))
        {
            // Only the base part is copied from operationArguments. The descriptors start at their
            // defaults.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeArguments"/> class.
        /// </summary>
        /// <param name="operationArguments">Preexisting operation arguments object from which to copy to the
        /// base-class part of this instance.</param>
        /// <param name="endpointDescriptor">The endpoint descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="operationArguments"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeDescriptor"/> is null.</exception>
        [Throws(typeof(ArgumentNullException))]
        public UANodeArguments([NotNull] OperationArguments operationArguments, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            : base(Always.PassThroughNonNull(operationArguments, "operationArguments"))
        {
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            _endpointDescriptor = endpointDescriptor;
            _nodeDescriptor = nodeDescriptor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeArguments"/> class.
        /// </summary>
        /// <param name="discoveryElement">The parent discovery element.</param>
        /// <param name="nodeElement">The child node element.</param>
        /// <exception cref="ArgumentNullException"><paramref name="discoveryElement"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeElement"/> is null.</exception>
        [Throws(typeof(ArgumentNullException))]
        public UANodeArguments([NotNull] UADiscoveryElement discoveryElement, [NotNull] IUANodeElement nodeElement)
            : this(Always.PassThroughNonNull(discoveryElement, "discoveryElement"), new UANodeDescriptor(Always.PassThroughNonNull(nodeElement, "nodeElement")))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeArguments"/> class.
        /// </summary>
        /// <param name="endpointDescriptor">The endpoint descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> is null.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="nodeDescriptor"/> is null.</exception>
        [Throws(typeof(ArgumentNullException))]
        public UANodeArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
        {
            // This overload has no state argument, so the base part is built by its parameterless
            // constructor.
            Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

            _endpointDescriptor = endpointDescriptor;
            _nodeDescriptor = nodeDescriptor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeArguments"/> class.
        /// </summary>
        /// <param name="modelNodeDescriptor">Model node descriptor</param>
        [ThrowsNothing]
        public UANodeArguments([NotNull] UAModelNodeDescriptor modelNodeDescriptor)
            : this(Always.PassThroughNonNull(modelNodeDescriptor, "modelNodeDescriptor").EndpointDescriptor, Always.PassThroughNonNull(modelNodeDescriptor, "modelNodeDescriptor").NodeDescriptor)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeArguments"/> class.
        /// </summary>
        /// <param name="nodeArguments">The <see cref="UANodeArguments"/> object that specifies what this new instance is a clone of.</param>
        /// <exception cref="ArgumentNullException"><paramref name="nodeArguments"/> is null.</exception>
        [Throws(typeof(ArgumentNullException))]
        public UANodeArguments([NotNull] UANodeArguments nodeArguments)
            : base(Always.PassThroughNonNull(nodeArguments, "nodeArguments"))
        {
            // Each descriptor is copied through its own constructor, so the clone does not share
            // descriptor objects with the source. Changing one afterwards leaves the other alone.
            _endpointDescriptor = new UAEndpointDescriptor(nodeArguments.EndpointDescriptor);
            _nodeDescriptor = new UANodeDescriptor(nodeArguments.NodeDescriptor);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UANodeArguments"/> class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data for this instance.</param>
        /// <param name="context">The destination for this serialization.</param>
        /// <exception cref="SerializationException">Error deserializing object.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is null.</exception>
        [Throws(typeof(ArgumentNullException), typeof(SerializationException))]
        protected UANodeArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
        {
            // These keys must match the names written in GetObjectData. A missing or null entry
            // fails deserialization rather than leaving a field null.
            _endpointDescriptor = info.GetObjectNotNull<UAEndpointDescriptor>("EndpointDescriptor");
            _nodeDescriptor = info.GetObjectNotNull<UANodeDescriptor>("NodeDescriptor");
        }

        /// <summary>
        /// Gets or sets the endpoint descriptor.
        /// </summary>
        [Category("Object")]
        [Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Endpoint Descriptor")]
        [InvalidValue(null ,typeof(ArgumentNullException))]
        [ValidValues(typeof(UAEndpointDescriptor))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        public UAEndpointDescriptor EndpointDescriptor
        {
            [Pure]
            [ThrowsNothing]
            get { return _endpointDescriptor; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected so that Equals, GetHashCode and ToString can dereference the
                // field without checks.
                Always.RequiresNotNull(value, "value");
                _endpointDescriptor = value;
            }
        }

        /// <summary>
        /// Gets or sets a descriptor of a node in a server's address space.
        /// </summary>
        [Category("Object")]
        [Description("A descriptor of a node in a server's address space.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Node Descriptor")]
        [InvalidValue(null ,typeof(ArgumentNullException))]
        [ValidValues(typeof(UANodeDescriptor))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [PropertyBehavior(true)]
        public UANodeDescriptor NodeDescriptor
        {
            [Pure]
            [ThrowsNothing]
            get { return _nodeDescriptor; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected for the same reason as for EndpointDescriptor: members
                // dereference this field directly.
                Always.RequiresNotNull(value, "value");
                _nodeDescriptor = value;
            }
        }

        /// <summary>
        /// Gets the display string.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UANodeArguments.DisplayString
        {
            // The COM-visible display string is the same text as ToString.
            get { return ToString(); }
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>.
        /// </summary>
        [ThrowsNothing]
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring the exact runtime type means a derived instance never equals a plain
            // UANodeArguments, even when all fields match. This keeps equality symmetric across
            // the hierarchy.
            if (obj.GetType() != GetType()) return false;
            // The cast cannot fail and the argument cannot be null here, because both were ruled
            // out above.
            return Equals((UANodeArguments) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Multiplying by 397 before each XOR mixes the three hashes so that swapping the
            // endpoint and node hashes changes the result. The arithmetic wraps on overflow in the
            // default unchecked context instead of throwing. For example, with base 1, endpoint 2
            // and node 3: (1*397)^2 = 399, then 399*397 = 158403, and 158403^3 = 158400. It uses
            // the same three parts as Equals, so equal instances hash the same.
            return ((base.GetHashCode()*397) ^ EndpointDescriptor.GetHashCode())*397 ^ NodeDescriptor.GetHashCode();
        }

        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            // Both parts are quoted and comma-separated using invariant culture. For example, an
            // endpoint shown as a and a node shown as b give "a", "b", whatever the current
            // culture is.
            return string.Format(CultureInfo.InvariantCulture, @"""{0}"", ""{1}""", EndpointDescriptor, NodeDescriptor);
        }

        /// <summary>
        /// Creates and returns a new object that is a copy of 'this'.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // Clone is deep because both descriptors are copied, not shared.
            return DeepClone();
        }

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with information about the object.
        /// </summary>
        /// <exception cref="SerializationException">Error serializing object.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is null.</exception>
        [Throws(typeof(ArgumentNullException), typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, "info");

            // The base data is written first, so the base constructor can read its own entries
            // from the same info.
            base.GetObjectData(info, context);

            // The key names here are the binary serialization contract with the deserialization
            // constructor. Renaming either breaks reading data saved earlier.
            info.AddValue("EndpointDescriptor", EndpointDescriptor);
            info.AddValue("NodeDescriptor", NodeDescriptor);
        }

        [NotNull]
        [ThrowsNothing]
        private UANodeArguments DeepClone()
        {
            // Cloning reuses the copy constructor, so the base part and both descriptors are
            // copied in one place.
            return new UANodeArguments(this);
        }

        [ThrowsNothing]
        private void Construct()
        {
            // The resets go through the property setters, which reject null. The defaults are
            // never null, so both fields are always set after construction.
            ResetEndpointDescriptor();
            ResetNodeDescriptor();
        }

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [ThrowsNothing]
        private void ResetEndpointDescriptor()
        {
            EndpointDescriptor = DefaultEndpointDescriptor;
        }

        [ThrowsNothing]
        private bool ShouldSerializeEndpointDescriptor()
        {
            // This tells the designer whether to persist the property: it does so only when the
            // value differs from a freshly built default.
            return EndpointDescriptor != DefaultEndpointDescriptor;
        }

        [ThrowsNothing]
        private void ResetNodeDescriptor()
        {
            NodeDescriptor = DefaultNodeDescriptor;
        }

        [ThrowsNothing]
        private bool ShouldSerializeNodeDescriptor()
        {
            // This tells the designer whether to persist the property: it does so only when the
            // value differs from the default node descriptor.
            return NodeDescriptor != DefaultNodeDescriptor;
        }


        /// <summary>
        /// Populates the object based on what is in the XML reader.
        /// </summary>
        /// <param name="reader">XML reader from which the information may be retrieved.</param>
        /// <exception cref="ArgumentNullException"><paramref name="reader"/> is null.</exception>
        [Throws(typeof(ArgumentNullException), typeof(ArgumentException), typeof(InvalidOperationException), typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, "reader");

            // The order must match WriteXmlElement: base content first, then EndpointDescriptor,
            // then NodeDescriptor. The reader consumes the elements in sequence.
            base.ReadXmlElement(reader);
            // An absent element yields the default descriptor, so XML that omitted a default value
            // restores that default.
            EndpointDescriptor = reader.DeserializeWithDefault<UAEndpointDescriptor>("EndpointDescriptor", XmlNs, DefaultEndpointDescriptor);
            NodeDescriptor = reader.DeserializeWithDefault<UANodeDescriptor>("NodeDescriptor", XmlNs, DefaultNodeDescriptor);
        }

        /// <summary>
        /// Writes this object to the provided XML writer.
        /// </summary>
        /// <param name="writer">XML writer to write to.</param>
        /// <exception cref="ArgumentNullException"><paramref name="writer"/> is null.</exception>
        [Throws(typeof(ArgumentNullException), typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);
            // A value equal to the default may be left out, which is why reading substitutes the
            // same default.
            writer.SerializeWithDefault<UAEndpointDescriptor>("EndpointDescriptor", XmlNs, EndpointDescriptor, DefaultEndpointDescriptor);
            writer.SerializeWithDefault<UANodeDescriptor>("NodeDescriptor", XmlNs, NodeDescriptor, DefaultNodeDescriptor);
        }

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        Type _UANodeArguments.GetType()
        {
            return GetType();
        }

        /// <summary>
        /// Sets state information in an object.
        /// </summary>
        [ThrowsNothing]
        void _UANodeArguments.SetState(object state)
        {
            // This exposes the base SetState through the COM interface.
            base.SetState(state);
        }


        /// <summary>
        /// Determines whether two instances are equivalent.
        /// </summary>
        /// <exception cref="ArgumentNullException"><paramref name="other"/> is null.</exception>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UANodeArguments other)
        {
            // Callers inside the class reach this only after the null and type checks in
            // Equals(object). A direct call with null throws instead of returning false.
            Always.RequiresNotNull(other, "other");

            // Equality covers the base state plus both descriptors. If a descriptor field is
            // added, it must be added here and in GetHashCode together.
            return base.Equals(other) && EndpointDescriptor.Equals(other.EndpointDescriptor) && NodeDescriptor.Equals(other.NodeDescriptor);
        }
    }
}
