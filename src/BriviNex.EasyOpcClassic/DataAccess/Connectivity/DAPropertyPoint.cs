using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.Connectivity.Implementation;
using ObjectExtension = BriviNex.BaseLib.Extensions.Internal.ObjectExtension;
using ServerDescriptor = BriviNex.EasyOpc.ServerDescriptor;
using XmlReaderExtension = BriviNex.BaseLib.Xml.Extensions.XmlReaderExtension;
using XmlWriterExtension = BriviNex.BaseLib.Xml.Extensions.XmlWriterExtension;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>
    /// A connectivity point that represents an OPC Data Access (OPC-DA) property.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("A connectivity point that represents an OPC Data Access (OPC-DA) property.")]
    [DisplayName("OPC-DA Property Point")]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAPropertyPointInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [KnownType(typeof(DANodeDescriptor))]
    [KnownType(typeof(DAPropertyDescriptor))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxBitmap(typeof(DAPropertyPoint))]
    [TypeConverter(typeof(DAPropertyPointTypeConverter))]
    public sealed class DAPropertyPoint : DAPoint, IFormattable
    {
        #region Constructors and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyPoint"/> class.
        /// </summary>
        public DAPropertyPoint()
            : this(ServerDescriptor.Null, DANodeDescriptor.Null, DAPropertyDescriptor.Null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyPoint"/> class.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="propertyDescriptor">The property descriptor.</param>
        /// <exception cref="ArgumentNullException">Some argument is <see langword="null" />.</exception>
        public DAPropertyPoint([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor, [NotNull] DAPropertyDescriptor propertyDescriptor)
            : base(serverDescriptor.PassThroughNonNull(nameof(serverDescriptor)))
        {
            // The server descriptor has already been checked by PassThroughNonNull before the base
            // constructor ran. All three arguments are therefore checked before any field is
            // assigned.
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresNotNull(propertyDescriptor, nameof(propertyDescriptor));
            _nodeDescriptor = nodeDescriptor;
            _propertyDescriptor = propertyDescriptor;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="propertyPoint"> An object of the same type to copy the data from.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="propertyPoint"/> is a null reference.
        /// </exception>
        public DAPropertyPoint([NotNull] DAPropertyPoint propertyPoint)
            : base(propertyPoint.PassThroughNonNull(nameof(propertyPoint)))
        {
            // Each descriptor goes through TypedClone instead of being assigned from the source.
            _nodeDescriptor = ObjectExtension.TypedClone(propertyPoint.NodeDescriptor);
            _propertyDescriptor = ObjectExtension.TypedClone(propertyPoint.PropertyDescriptor);
        }

        /// <summary>
        /// Constructor used for serialization.
        /// </summary>
        /// <param name="info">
        /// <para> A <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data.</para>
        /// <para> This object is supplied by the serialization formatter.</para>
        /// </param>
        /// <param name="context">
        /// A <see cref="T:System.Runtime.Serialization.StreamingContext"/> for the serialized stream.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="info"/> is a null reference.
        /// </exception>
        private DAPropertyPoint([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // These keys must match the names written in GetObjectData. The base part is restored
            // first by the base constructor.
            NodeDescriptor = info.GetObjectNotNull<DANodeDescriptor>("NodeDescriptor");
            PropertyDescriptor = info.GetObjectNotNull<DAPropertyDescriptor>("PropertyDescriptor");
        }

        #endregion

        #region Public and internal members

        /// <summary>
        /// Default non-null value for the <see cref="NodeDescriptor"/> property.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DANodeDescriptor DefaultNodeDescriptor
        {
            get { return DANodeDescriptor.Null; }
        }

        /// <summary>
        /// Default non-null value for the <see cref="PropertyDescriptor"/> property.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        [NotNull]
        public static DAPropertyDescriptor DefaultPropertyDescriptor
        {
            get { return DAPropertyDescriptor.Null; }
        }

        /// <summary>
        /// Determines whether two DA references are equal.
        /// </summary>
        /// <param name="first">The first descriptor.</param>
        /// <param name="second">The second descriptor.</param>
        public static bool operator ==([CanBeNull] DAPropertyPoint first, [CanBeNull] DAPropertyPoint second)
        {
            // Same rules as the DAPoint operator. Two nulls compare equal, and exactly one null
            // compares unequal.
            if (ReferenceEquals(first, second)) return true;
            if (ReferenceEquals(first, null) || ReferenceEquals(second, null)) return false;
            return first.Equals(second);
        }

        /// <summary>
        /// Determines whether two DA references are not equal.
        /// </summary>
        /// <param name="first">The first descriptor.</param>
        /// <param name="second">The second descriptor.</param>
        public static bool operator !=([CanBeNull] DAPropertyPoint first, [CanBeNull] DAPropertyPoint second)
        {
            return !(first == second);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Specifies whether values extracted at the consumer side are writable using the
        /// read/modify/write algorithm. When disabled, the extracted point will be always read-only.
        /// </summary>
        [Browsable(false)]
        [Category("[Advanced]")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Specifies whether values extracted at the consumer side are writable using the read/modify/write algorithm. When disabled, the extracted point will be always read-only.")]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = false, Order = 1007, ShortName = "Allow Read/Modify/Write")]
        [DisplayName("Allow Read/Modify/Write")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(bool))]
        public new bool AllowReadModifyAndWrite
        {
            // The new declaration only changes attributes, hiding the property from browsers and
            // designer serialization. The value is still stored by the base.
            get { return base.AllowReadModifyAndWrite; }
            set { base.AllowReadModifyAndWrite = value; }
        }

        /// <summary>
        /// Gets or sets the OPC node descriptor.
        /// </summary>
        [DataMember]
        [Description(@"Gets or sets the OPC node descriptor.")]
        [Display(AutoGenerateField = true, Order = 1003, ShortName = "Node Descriptor")]
        [DisplayName("Node Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(DANodeDescriptor))]
        public DANodeDescriptor NodeDescriptor
        {
            get { return _nodeDescriptor; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _nodeDescriptor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the OPC property descriptor.
        /// </summary>
        [DataMember]
        [Description(@"Gets or sets the OPC property descriptor.")]
        [Display(AutoGenerateField = true, Order = 1004, ShortName = "Property Descriptor")]
        [DisplayName("Property Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAPropertyDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(DAPropertyDescriptor))]
        public DAPropertyDescriptor PropertyDescriptor
        {
            get { return _propertyDescriptor; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _propertyDescriptor = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region IEquatable<DAPropertyPoint> Members

        /// <summary>
        /// Determines whether the specified <see cref="DAPropertyPoint"/> instance is considered equal to another specified
        /// <see cref="DAPropertyPoint"/> instance.
        /// </summary>
        /// <param name="other">
        /// The <see cref="DAPropertyPoint"/> instance to compare with this instance.
        /// </param>
        public bool Equals([CanBeNull] DAPropertyPoint other)
        {
            // After the base comparison of the server descriptor and base state, the node and
            // property descriptors must also match.
            if (ReferenceEquals(other, null)) return false;
            return
                base.Equals(other) &&
                (other.NodeDescriptor == NodeDescriptor) &&
                (other.PropertyDescriptor == PropertyDescriptor);
        }

        #endregion

        #region Overridden members

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with this instance.
        /// </param>
        public override bool Equals(object obj)
        {
            // Because the class is sealed, the type check only admits other DAPropertyPoint
            // instances.
            if ((obj == null) || (GetType() != obj.GetType())) return false;
            return Equals((DAPropertyPoint) obj);
        }

        /// <summary>
        /// Returns the hash code of this descriptor.
        /// </summary>
        public override int GetHashCode()
        {
            // The base hash is combined with both descriptor hashes. With XOR, swapping two equal
            // hashes gives the same result, so this only affects collisions, not correctness.
            return
                base.GetHashCode() ^
                NodeDescriptor.GetHashCode() ^
                PropertyDescriptor.GetHashCode() ^
                0;
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents this instance.
        /// </summary>
        public override string ToString()
        {
            return ToString(null, null);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public override object Clone()
        {
            // Goes through the copy constructor, so the clone is always of the exact type
            // DAPropertyPoint.
            return DeepClone();
        }

        #endregion

        #region IFormattable Members

        /// <summary>
        /// Converts this instance to a <see cref="string"/> using the specified format and format provider.
        /// </summary>
        /// <param name="format">
        /// A <see cref="string" /> that specifies the format.
        /// </param>
        /// <param name="formatProvider">
        /// An <see cref="IFormatProvider" /> to use to format the value.
        /// </param>
        public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
        {
            // Built up front because both the short form and the full form use it.
            string arguments = PropertyDescriptor.MakeArgumentString(true);
            // "S" gives only the property arguments. Any other format, including null, gives
            // "server, node, arguments"; for example the server's short URL, then the node text,
            // then the argument string, joined by ", ".
            if (format == "S")
                return arguments;

            return string.Format(formatProvider, "{0}, {1}, {2}", base.ToString(null, formatProvider), NodeDescriptor, arguments);
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to
        /// serialize the target object.
        /// </summary>
        /// <param name="info">
        /// The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.
        /// </param>
        /// <param name="context">
        /// The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // The order and names match the serialization constructor, which reads NodeDescriptor
            // and then PropertyDescriptor.
            info.AddValue("NodeDescriptor", NodeDescriptor);
            info.AddValue("PropertyDescriptor", PropertyDescriptor);
        }

        #endregion

        #region String list representation

        /// <summary>
        /// Populates the instance from a list of strings.
        /// </summary>
        /// <param name="stringList">A list of strings.</param>
        public override void ReadStringList(IList<string> stringList)
        {
            Always.RequiresAllNotNull(stringList, nameof(stringList));
            base.ReadStringList(stringList);
            // Each part is read only while entries remain. A list that runs out after the server
            // entry leaves the node and property descriptors unchanged.
            if (stringList.Count == 0) return;
            NodeDescriptor.ReadStringList(stringList);
            if (stringList.Count == 0) return;
            PropertyDescriptor.ReadStringList(stringList);
        }

        /// <summary>
        /// Creates a list of strings from the instance.
        /// </summary>
        /// <param name="stringList">A list of strings to add strings to.</param>
        /// <param name="isLast">Whether this object is the last one of a sequence.</param>
        public override void WriteStringList(IList<string> stringList, bool isLast)
        {
            Always.RequiresAllNotNull(stringList, nameof(stringList));
            base.WriteStringList(stringList, isLast);
            // The node must be written whenever a later property will follow, even if the node is
            // at its default, or the property would move into the node's place. It is marked as
            // last only when the property will be skipped. For example, with isLast true, a
            // default node and a set property, the node is written with isLast false and the
            // property follows.
            if (!isLast || (NodeDescriptor != DefaultNodeDescriptor) || (PropertyDescriptor != DefaultPropertyDescriptor))
                NodeDescriptor.WriteStringList(stringList, isLast && (PropertyDescriptor == DefaultPropertyDescriptor));
            // With isLast true and a default property, nothing more is appended, so a default tail
            // is dropped.
            if (!isLast || (PropertyDescriptor != DefaultPropertyDescriptor))
                PropertyDescriptor.WriteStringList(stringList, isLast);
        }

        #endregion

        #region XML serialization

        /// <summary>
        /// Reads an XML element.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Reads the base, then the node, then the property, the same order WriteXmlElement
            // uses.
            base.ReadXmlElement(reader);
            NodeDescriptor = reader.DeserializeWithDefault<DANodeDescriptor>("NodeDescriptor", XmlNs, DefaultNodeDescriptor);
            PropertyDescriptor = reader.DeserializeWithDefault<DAPropertyDescriptor>("PropertyDescriptor", XmlNs, DefaultPropertyDescriptor);
        }

        /// <summary>
        /// Writes an XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Each descriptor is paired with its default so the writer is given the value to omit.
            // ReadXmlElement must use the same defaults.
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault("NodeDescriptor", XmlNs, NodeDescriptor, DefaultNodeDescriptor);
            writer.SerializeWithDefault("PropertyDescriptor", XmlNs, PropertyDescriptor, DefaultPropertyDescriptor);
        }

        #endregion

        #region Private members

        /// <summary>
        /// Found by the designer by name, like ResetServerDescriptor in the base.
        /// </summary>
        private void ResetNodeDescriptor()
        {
            NodeDescriptor = DefaultNodeDescriptor;
        }

        /// <summary>
        /// A false result marks the node descriptor as default, so it is not persisted.
        /// </summary>
        private bool ShouldSerializeNodeDescriptor()
        {
            return (NodeDescriptor != DefaultNodeDescriptor);
        }

        private void ResetPropertyDescriptor()
        {
            PropertyDescriptor = DefaultPropertyDescriptor;
        }

        /// <summary>
        /// Used by the same name-based lookup as ShouldSerializeNodeDescriptor.
        /// </summary>
        private bool ShouldSerializePropertyDescriptor()
        {
            return (PropertyDescriptor != DefaultPropertyDescriptor);
        }

        [NotNull]
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private DANodeDescriptor _nodeDescriptor;

        [NotNull]
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private DAPropertyDescriptor _propertyDescriptor;

        /// <summary>
        /// This computes the namespace the same way as the private member of the base, which this
        /// class cannot see.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        [NotNull]
        private DAPropertyPoint DeepClone()
        {
            return new DAPropertyPoint(this);
        }

        /// <summary>
        /// Holds no checks. The non-null fields are guarded by the constructors and setters.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
