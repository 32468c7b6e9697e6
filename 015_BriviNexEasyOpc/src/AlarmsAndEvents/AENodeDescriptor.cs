using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains information necessary to identify an OPC Alarms&amp;Events node (area or source), such as
    /// its QualifiedName.
    /// </summary>
    [Description("Contains information necessary to identify an OPC Alarms&Events node (area or source)," +
                 " such as its QualifiedName.")]
    [DisplayName("OPC-A&E Node Descriptor")]
    [Designable]
    [Editor("BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design.AENodeDescriptorEditor, BriviNex.EasyOpcForms, " +
            "Version=5.64.0.5, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, " +
            "PublicKeyToken=b03f5f7f11d50a3a")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.AENodeDescriptorInstances, BriviNex.EasyOpcFactory, " +
               "Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(AENodeDescriptor))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, " +
            "Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [MembersFrom(typeof(EasyOpc.ComTypes._NodeDescriptor))]
    [CLSCompliant(true)]
    [Serializable]
    [Guid("D52FD6BE-64C8-4F81-802C-18F1AE4E3EB7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._AENodeDescriptor))]
    [ComVisible(true)]
    public sealed class AENodeDescriptor : NodeDescriptor, ComTypes._AENodeDescriptor
    {
        #region Constructors and factory methods

        /// <summary>
        /// Initializes a new instance of the <see cref="AENodeDescriptor"/> class, setting the properties to
        /// default values.
        /// </summary>
        [PublicAPI]
        public AENodeDescriptor()
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="AENodeDescriptor"/> class as a copy of another instance.
        /// </summary>
        /// <param name="nodeDescriptor">The instance to be copied. Cannot be <c>null</c>.</param>
        [PublicAPI]
        public AENodeDescriptor([NotNull] AENodeDescriptor nodeDescriptor)
            : base(nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)))
        {
        }


        /// <overloads>
        /// Initializes a new instance of the <see cref="AENodeDescriptor"/> class.
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="AENodeDescriptor"/> class from an instance of
        /// <see cref="BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElement"/>.
        /// </summary>
        /// <param name="nodeElement">The instance of
        /// <see cref="BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElement"/>.</param>
        /// <remarks>
        /// This constructor is for the convenience of the programmer, to allow to not need to copy over
        /// the individual fields.
        /// </remarks>
        [PublicAPI]
        public AENodeDescriptor([NotNull] AENodeElement nodeElement)
            : this(nodeElement.PassThroughNonNull(nameof(nodeElement)).QualifiedName,
                nodeElement.PassThroughNonNull(nameof(nodeElement)).BrowsePath == null ? null :
                new BrowsePath(nodeElement.PassThroughNonNull(nameof(nodeElement)).BrowsePath))
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="AENodeDescriptor"/> class from a value of the
        /// <c>QualifiedName</c> property.
        /// </summary>
        /// <param name="qualifiedName">OPC qualified name.</param>
        [PublicAPI]
        public AENodeDescriptor([NotNull] string qualifiedName)
            : base(qualifiedName.PassThroughNonNull(nameof(qualifiedName)))
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="AENodeDescriptor"/> class.
        /// </summary>
        /// <param name="qualifiedName">OPC qualified name.</param>
        /// <param name="browsePath">Browse path.</param>
        [PublicAPI]
        public AENodeDescriptor([CanBeNull] string qualifiedName, [CanBeNull] BrowsePath browsePath)
            : base(qualifiedName, browsePath)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="AENodeDescriptor"/> class from a serialization
        /// information and streaming context.
        /// </summary>
        /// <param name="info">Serialization information. Cannot be <c>null</c>.</param>
        /// <param name="context">Streaming context.</param>
        [PublicAPI]
        private AENodeDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        #endregion


        #region Static members

        /// <summary>
        /// Gets the null (unspecified) value of the node descriptor.
        /// </summary>
        /// <value>
        /// The null (unspecified) value of the node descriptor.
        /// </value>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static AENodeDescriptor Null
        {
            get
            {
                // Each read creates a fresh instance, so a caller that mutates the returned value
                // never affects later reads of Null.
                return new AENodeDescriptor();
            }
        }


        /// <summary>
        /// The <c>QualifiedName</c> property default value. (Typically corresponds to null reference).
        /// </summary>
        public const string DefaultQualifiedName = null;

        /// <summary>Gets the root of the browse tree.</summary>
        /// <value>The root of the browse tree.</value>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static AENodeDescriptor Root
        {
            get
            {
                // A new instance is built on each read for the same reason as Null. The root is
                // identified by an empty qualified name together with the root browse path, which
                // distinguishes it from Null, whose qualified name is a null reference.
                return new AENodeDescriptor
                {
                    QualifiedName = RootQualifiedName,
                    BrowsePath = BrowsePath.Root,
                };
            }
        }

        /// <summary>
        /// The <c>QualifiedName</c> property value corresponding to the root area.
        /// </summary>
        public const string RootQualifiedName = "";

        /// <summary>
        /// Determines whether the left instance is equal to the right instance.
        /// </summary>
        /// <param name="left">The left instance.</param>
        /// <param name="right">The right instance.</param>
        /// <returns><c>true</c> if the objects are equal, <c>false</c> otherwise.</returns>
        public static bool operator ==([CanBeNull] AENodeDescriptor left, [CanBeNull] AENodeDescriptor right)
        {
            // Object.Equals(left, right) returns true when both are null, false when exactly one
            // is null, and otherwise calls the overridden Equals(object). For example, two
            // descriptors built from "Area1" compare equal even though they are distinct
            // instances.
            return Equals(left, right);
        }


        /// <summary>
        /// Determines whether the left instance is not equal to the right instance.
        /// </summary>
        /// <param name="left">The left instance.</param>
        /// <param name="right">The right instance.</param>
        /// <returns><c>true</c> if the objects are not equal, <c>false</c> otherwise.</returns>
        public static bool operator !=([CanBeNull] AENodeDescriptor left, [CanBeNull] AENodeDescriptor right)
        {
            // This is the exact negation of the equality operator, so the two operators can never
            // disagree.
            return !Equals(left, right);
        }


        /// <summary>
        /// Converts an instance of
        /// <see cref="BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElement">AENodeElement</see> to an
        /// instance of BriviNex.EasyOpc.AlarmsAndEvents.AENodeDescriptor.
        /// </summary>
        /// <param name="nodeElement">
        /// Instance of <see cref="BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElement">AENodeElement</see>.
        /// </param>
        /// <returns>
        /// Converted value.
        /// </returns>
        /// <remarks>
        /// This operator is for the convenience of the programmer, to allow to not need to copy over
        /// the individual fields.
        /// </remarks>
        [CanBeNull, PublicAPI]
        public static implicit operator AENodeDescriptor([CanBeNull] AENodeElement nodeElement)
        {
            // The conversion is implicit so that an AENodeElement obtained from browsing can be
            // passed directly wherever a descriptor is expected.
            return FromAENodeElement(nodeElement);
        }


        /// <summary>
        /// Converts a value of type <c>string</c> to an instance of BriviNex.EasyOpc.AlarmsAndEvents.AENodeDescriptor.
        /// </summary>
        /// <param name="qualifiedName">Node name.</param>
        /// <returns>Converted value.</returns>
        /// <remarks>
        /// This operator allows simplified syntax of method calls, when a name string is used.
        /// </remarks>
        [CanBeNull, PublicAPI]
        public static implicit operator AENodeDescriptor([CanBeNull] string qualifiedName)
        {
            // Implicit conversion lets a plain qualified-name string stand in for a descriptor in
            // method calls.
            return FromString(qualifiedName);
        }


        /// <summary>
        /// Creates an BriviNex.EasyOpc.AlarmsAndEvents.AENodeDescriptor from an instance of
        /// <see cref="BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElement">AENodeElement</see>.
        /// </summary>
        /// <param name="nodeElement">
        /// <see cref="BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElement">AENodeElement</see> instance.
        /// The value can be null (this does not mean a null value of BriviNex.EasyOpc.AlarmsAndEvents.AENodeDescriptor).
        /// </param>
        /// <returns>Created BriviNex.EasyOpc.AlarmsAndEvents.AENodeDescriptor instance.</returns>
        [PublicAPI]
        [CanBeNull]
        public static AENodeDescriptor FromAENodeElement([CanBeNull] AENodeElement nodeElement)
        {
            if (nodeElement != null)
                return new AENodeDescriptor(nodeElement);
            // A null element gives a null reference, not the Null descriptor; the implicit
            // conversion from AENodeElement passes that null through unchanged.
            return default;
        }


        /// <summary>
        /// Creates an BriviNex.EasyOpc.AlarmsAndEvents.AENodeDescriptor from a value of the <c>QualifiedName</c> property.
        /// </summary>
        /// <param name="qualifiedName">Node name. The value can be null (this does not mean a null value
        /// of BriviNex.EasyOpc.AlarmsAndEvents.AENodeDescriptor).</param>
        /// <returns>Created BriviNex.EasyOpc.AlarmsAndEvents.AENodeDescriptor instance.</returns>
        [PublicAPI]
        [CanBeNull]
        public static AENodeDescriptor FromString([CanBeNull] string qualifiedName)
        {
            if (qualifiedName != null)
                return new AENodeDescriptor(qualifiedName);
            // A null string gives a null reference, not a descriptor with a null qualified name.
            // An empty string, by contrast, produces a descriptor whose qualified name is the
            // root's.
            return default;
        }

        #endregion


        #region Instance members

        /// <summary>
        /// Gets or sets the browse path starting node descriptor. It contains all data
        /// outside of the <see cref="NodeDescriptor.BrowsePath">BrowsePath</see> and
        /// <see cref="NodeDescriptor.BrowsePathStartingNodeDescriptor">BrowsePathStartingNodeDescriptor</see>
        /// properties.
        /// </summary>
        /// <value>
        /// The browse path starting node descriptor.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [PropertyBehavior(value: true)]
        public new AENodeDescriptor BrowsePathStartingNodeDescriptor
        {
            get
            {
                // The cast assumes that the base class stores only an AENodeDescriptor here; any
                // other NodeDescriptor subclass would make this getter throw an
                // InvalidCastException.
                return (AENodeDescriptor) base.BrowsePathStartingNodeDescriptor;
            }
            set
            {
                // Any NodeDescriptor can be assigned through the base property, but only
                // AENodeDescriptor can be assigned through this one, which keeps the getter's cast
                // valid.
                base.BrowsePathStartingNodeDescriptor = value;
            }
        }


        /// <summary>
        /// Gets or sets OPC qualified name (empty string for the root, null reference if unknown).
        /// </summary>
        [DefaultValue(DefaultQualifiedName)]
        [Description("Contains OPC qualified name (empty string for the root, null reference if unknown).")]
        [DisplayName("Qualified Name")]
        [PropertyBehavior(value: true)]
        [RefreshProperties(RefreshProperties.All)]
        public string QualifiedName
        {
            // The qualified name is stored as the base NodeId, so QualifiedName and NodeId are
            // always the same value.
            get { return this.NodeId; }
            set { this.NodeId = value; }
        }


        /// <summary>
        /// Indicates whether this instance is equal to another instance.
        /// </summary>
        /// <param name="other">Another instance to compare to.</param>
        /// <returns><c>true</c> if the objects are equal, <c>false</c> otherwise.</returns>
        [ContractAnnotation("other:null => false")]
        public bool Equals([CanBeNull] AENodeDescriptor other)
        {
            // Because "==" on this type routes back to the static Equals, this null test does not
            // recurse into this method: the static Equals handles the null case without calling
            // the instance overload again.
            if (other == null)
                return false;
            // Equality of qualified name and browse path is decided entirely by the base class;
            // GetHashCode below also defers to the base class, so the two stay consistent.
            return base.Equals(other);
        }


        /// <summary>Indicates whether this instance and a specified object are equal.</summary>
        /// <param name="obj">The object to compare with the current instance.</param>
        /// <returns>
        /// <c>true</c> if <paramref name="obj" /> and this instance are the same type and represent the same value; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object? obj)
        {
            // A null argument is rejected before the type check, because calling GetType on null
            // would throw.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type comparison is used instead of an "is" test, so a descriptor of another
            // NodeDescriptor subclass is never equal to this one, even when its qualified name and
            // browse path match. This keeps equality symmetric across the node descriptor types.
            if (obj.GetType() != GetType())
                return false;
            return Equals((AENodeDescriptor) obj);
        }


        /// <summary>
        /// Computes an equivalent node descriptor that is flattened.
        /// </summary>
        /// <returns>
        /// An equivalent node descriptor that is flattened.
        /// </returns>
        [Description("Computes an equivalent node descriptor that is flattened.")]
        public AENodeDescriptor Flatten()
        {
            // Uses the generic base implementation, specialized for this type so that the result
            // comes back as an AENodeDescriptor.
            return Flatten<AENodeDescriptor>();
        }


        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // Overridden only alongside Equals; hashing is left to the base class so that equal
            // descriptors keep equal hash codes.
            return base.GetHashCode();
        }

        #endregion


        #region ICloneable interface implementation

        /// <summary>
        /// Creates a new object that is a copy of the current instance ("deep clone").
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        private AENodeDescriptor DeepClone()
        {
            // Copying goes through the copy constructor, so the base class decides how deep the
            // copy is.
            return new AENodeDescriptor(this);
        }


        /// <summary>
        /// Creates a new object that is a copy of the current instance ("deep clone").
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion


        #region AENodeDescriptor interface implementation

        /// <summary>
        /// The COM interface's Clone returns the typed descriptor rather than object, so it is
        /// implemented explicitly and shares DeepClone with the public Clone override; both
        /// therefore always produce a new instance through the copy constructor.
        /// </summary>
        AENodeDescriptor ComTypes._AENodeDescriptor.Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// The display string for COM clients is exactly the ToString result, so any change to
        /// ToString also changes what COM clients see here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._AENodeDescriptor.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// COM callers pass the other descriptor as a plain object, so it is checked for null first
        /// and then cast; an argument that is not an AENodeDescriptor fails at the cast with an
        /// InvalidCastException instead of returning false.
        /// </summary>
        bool ComTypes._AENodeDescriptor.Match(object other)
        {
            Always.RequiresNotNull(other, nameof(other));
            return Match((AENodeDescriptor) other);
        }

        /// <summary>
        /// Exposes the runtime type to COM clients, which cannot reach Object.GetType through the
        /// class interface because the class declares no class interface of its own.
        /// </summary>
        Type ComTypes._AENodeDescriptor.GetType()
        {
            return base.GetType();
        }

        #endregion


        #region Overrides of NodeDescriptor

        /// <summary>
        /// Gets the node ID argument name.
        /// </summary>
        /// <returns>The node ID argument name.</returns>
        protected override string GetNodeIdArgumentName()
        {
            // The returned name is the public property name, so argument errors reported by the
            // base class refer to QualifiedName rather than NodeId.
            return nameof(QualifiedName);
        }


        /// <summary>
        /// Serializes the specified instance for XML to the specified XML Writer, if the instance is not
        /// <c>null</c>, using the specified element name and a namespace.
        /// </summary>
        /// <param name="xmlWriter">The target XML Writer.</param>
        /// <param name="elementName">Element name.</param>
        /// <param name="defaultNamespace">The default namespace; <c>null</c> if unknown.</param>
        /// <param name="nodeDescriptor">The instance that is serialized, if not <c>null</c>.</param>
        protected override void SerializeNodeDescriptorIfNotNull(XmlWriter xmlWriter, string elementName,
            string? defaultNamespace, NodeDescriptor? nodeDescriptor)
        {
            // The cast fixes the generic serializer to this type. The base class must pass only
            // AENodeDescriptor or null here; any other subclass throws an InvalidCastException.
            xmlWriter.SerializeIfNotNull(elementName, defaultNamespace, (AENodeDescriptor?) nodeDescriptor);
        }


        /// <summary>
        /// Deserializes an instance of the class for XML from an XML Reader, if such instance is present,
        /// using the specified element name in a namespace.
        /// </summary>
        /// <param name="xmlReader">System.Xml.XmlReader being used as a source.</param>
        /// <param name="elementName">Element name.</param>
        /// <param name="defaultNamespace">The default namespace; <c>null</c> if unknown.</param>
        /// <returns>An instance of the object if such is present, <c>null</c> otherwise.</returns>
        protected override NodeDescriptor? DeserializeNodeDescriptorIfPresent(XmlReader xmlReader,
            string elementName, string? defaultNamespace)
        {
            // Deserialization always produces an AENodeDescriptor, which keeps the cast in
            // BrowsePathStartingNodeDescriptor valid for deserialized data.
            return xmlReader.DeserializeIfPresent<AENodeDescriptor>(elementName, defaultNamespace);
        }

        #endregion
    }
}
