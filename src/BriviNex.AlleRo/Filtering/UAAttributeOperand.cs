using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Filtering.ComTypes;
using BriviNex.EasyOpc.UA.Navigation;

namespace BriviNex.EasyOpc.UA.Filtering
{
    /// <summary>
    /// An operand consisting of an attribute of a node in a type,
    /// with optional relative path and alias.
    /// </summary>
    /// <remarks>
    /// The selected object can be specified as a node with an optional relative path. In addition, a symbolic name (alias) can be used to identify objects that are not directly addressable (e.g., objects in other servers).
    /// </remarks>
    [Instances("BriviNex.EasyOpcFactory.UA.Filtering.UAAttributeOperandInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Serializable]
    [ComDefaultInterface(typeof(_UAAttributeOperand))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("4C056B9E-A83C-4BBD-AC19-7B9B8722141E")]
    [CLSCompliant(true)]
    [Description("An operand consisting of an attribute of a node in a type, with optional relative path and alias.")]
    [DisplayName("OPC-UA Attribute Operand")]
    [BaseLib.Annotations.Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UAAttributeOperand : UAFilterOperand, _UAAttributeOperand
    {
        // ----------------------------------------------------------------------------------------------
        // Section: Types and constants
        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Default alias name. Defaults to an empty string, which usually means no alias.
        /// </summary>
        public const string DefaultAliasName = "";

        /// <summary>
        /// Default value of the <seealso cref="AttributeId"/> property.
        /// </summary>
        public const UAAttributeId DefaultAttributeId = UAAttributeId.Value;

        /// <summary>
        /// Default index range list, i.e. an empty index range list, specifying no restrictions.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        public static UAIndexRangeList DefaultIndexRangeList => UAIndexRangeList.Empty;

        /// <summary>
        /// Default relative path. Defaults to an empty <seealso cref="UABrowsePathElementCollection"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        public static UABrowsePathElementCollection DefaultRelativePath => new UABrowsePathElementCollection();

        /// <summary>
        /// Default type ID. Defaults to a null node descriptor.
        /// </summary>
        /// <seealso cref="UANodeDescriptor.Null"/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UANodeDescriptor DefaultTypeId => UANodeDescriptor.Null;

        /// <summary>
        /// A null attribute operand, i.e. one that specifies no type ID.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAAttributeOperand Null => new UAAttributeOperand();

        /// <summary>
        /// Standard as-string format.
        /// </summary>
        public const string DefaultAsString = "";

        // ----------------------------------------------------------------------------------------------
        // Section: Variables
        // ----------------------------------------------------------------------------------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [OptionalField]
        private UANodeDescriptor _typeId;
        // Unlike the other fields, this one is not marked OptionalField, so the serialized data is
        // expected to contain an alias.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _aliasName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        [OptionalField]
        private UABrowsePathElementCollection _relativePath;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [OptionalField]
        private UAAttributeId _attributeId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        [NotNull]
        [OptionalField]
        private UAIndexRangeList _indexRangeList;

        // ----------------------------------------------------------------------------------------------
        // Section: Lifecycle
        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeOperand" /> class.
        /// </summary>
        public UAAttributeOperand()
            : this(DefaultTypeId, DefaultRelativePath, DefaultAttributeId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeOperand" /> class.
        /// </summary>
        /// <param name="typeId">The type ID.</param>
        public UAAttributeOperand([NotNull] UANodeDescriptor typeId)
            : this(typeId, DefaultRelativePath, UAAttributeId.NodeId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeOperand"/> class.
        /// </summary>
        /// <param name="typeId">The type ID.</param>
        /// <param name="relativePath">The relative path.</param>
        public UAAttributeOperand([NotNull] UANodeDescriptor typeId,
            [NotNull] [ItemNotNull] UABrowsePathElementCollection relativePath)
            : this(typeId, relativePath, DefaultAttributeId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeOperand"/> class.
        /// </summary>
        /// <param name="typeId">The type ID.</param>
        /// <param name="relativePath">The relative path.</param>
        /// <param name="attributeId">The attribute.</param>
        public UAAttributeOperand([NotNull] UANodeDescriptor typeId,
            [NotNull] [ItemNotNull] UABrowsePathElementCollection relativePath, UAAttributeId attributeId)
            : this(typeId, relativePath, attributeId, DefaultIndexRangeList)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeOperand"/> class.
        /// </summary>
        /// <param name="typeId">The type ID.</param>
        /// <param name="relativePath">The relative path.</param>
        /// <param name="attributeId">The attribute.</param>
        /// <param name="indexRangeList">The index range list.</param>
        public UAAttributeOperand([NotNull] UANodeDescriptor typeId,
            [NotNull] [ItemNotNull] UABrowsePathElementCollection relativePath, UAAttributeId attributeId,
            [NotNull] [ItemNotNull] UAIndexRangeList indexRangeList)
            : this(typeId, DefaultAliasName, relativePath, attributeId, indexRangeList)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeOperand"/> class.
        /// </summary>
        /// <param name="typeId">The type ID.</param>
        /// <param name="aliasName">The alias name.</param>
        /// <param name="relativePath">The relative path.</param>
        /// <param name="attributeId">The attribute.</param>
        /// <param name="indexRangeList">The index range list.</param>
        public UAAttributeOperand([NotNull] UANodeDescriptor typeId, [NotNull] string aliasName,
            [NotNull] [ItemNotNull] UABrowsePathElementCollection relativePath, UAAttributeId attributeId,
            [NotNull] [ItemNotNull] UAIndexRangeList indexRangeList)
        {
            // RequiresAllNotNull rejects a null collection as well as any null element in it.
            // Every later member can therefore assume non-null items.
            Always.RequiresNotNull(typeId, nameof(typeId));
            Always.RequiresNotNull(aliasName, nameof(aliasName));
            Always.RequiresAllNotNull(relativePath, nameof(relativePath));
            Always.RequiresAllNotNull(indexRangeList, nameof(indexRangeList));
            // The arguments are stored by reference, not copied. Changes the caller later makes to
            // the path or range list are seen by this operand. The clone constructor makes its own
            // copies.
            _typeId = typeId;
            _aliasName = aliasName;
            _relativePath = relativePath;
            _attributeId = attributeId;
            _indexRangeList = indexRangeList;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAAttributeOperand"/> class from serialized data.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        private UAAttributeOperand([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Each key is the property name and must match the key written in GetObjectData.
            // Renaming a property changes the key, and streams written before the rename would
            // then no longer read back.
            _typeId = info.GetObjectNotNull<UANodeDescriptor>(nameof(TypeId));
            _aliasName = info.GetStringNotNull(nameof(AliasName));
            _relativePath = info.GetObjectNotNull<UABrowsePathElementCollection>(nameof(RelativePath));
            _attributeId = info.GetObject<UAAttributeId>(nameof(AttributeId));
            _indexRangeList = info.GetObjectNotNull<UAIndexRangeList>(nameof(IndexRangeList));
        }

        /// <summary>
        /// The "clone" constructor.
        /// </summary>
        /// <param name="attributeOperand">The operand to copy from.</param>
        public UAAttributeOperand([NotNull] UAAttributeOperand attributeOperand)
            : this(new UANodeDescriptor(Always.PassThroughNonNull(attributeOperand, "attributeOperand").TypeId),
                Always.PassThroughNonNull(attributeOperand, "attributeOperand").AliasName,
                new UABrowsePathElementCollection(Always.PassThroughNonNull(attributeOperand, "attributeOperand")
                    .RelativePath),
                Always.PassThroughNonNull(attributeOperand, "attributeOperand").AttributeId,
                new UAIndexRangeList(Always.PassThroughNonNull(attributeOperand, "attributeOperand").IndexRangeList))
        {
        }

        // ----------------------------------------------------------------------------------------------
        // Section: ICloneable implementation
        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Returns a deep copy of the instance.
        /// </summary>
        /// <returns>The object produced.</returns>
        /// <implements>ICloneable.Clone</implements>
        [NotNull]
        public override object Clone()
        {
            // Returns a deep copy, so the clone can be changed without affecting this instance.
            return DeepClone();
        }

        // ----------------------------------------------------------------------------------------------
        // Section: Properties
        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Type ID. Gets or sets the node descriptor of a type definition.
        /// </summary>
        [Description("Node ID (descriptor) of a type definition.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Type ID")]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UANodeDescriptor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        public UANodeDescriptor TypeId
        {
            get => _typeId;

            set
            {
                // Null is rejected. Use the null node descriptor to express that no type is
                // specified.
                Always.RequiresNotNull(value, nameof(value));
                _typeId = value;
            }
        }

        /// <summary>
        /// Alias name. Gets or sets the symbolic name that can be used to alias this operand and use it in other locations in the filter structure.
        /// </summary>
        [Description(
            "Symbolic name that can be used to alias this operand and use it in other locations in the filter structure.")]
        [DefaultValue(DefaultAliasName)]
        [DisplayName("Alias Name")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        [DataMember]
        public string AliasName
        {
            get => _aliasName;

            set
            {
                // Null is rejected. An empty string is the default and means no alias.
                Always.RequiresNotNull(value, nameof(value));
                _aliasName = value;
            }
        }

        /// <summary>
        /// Relative path. Gets or sets the relative path to a node.
        /// </summary>
        [Description("A relative path to a node.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Relative Path")]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UABrowsePathElementCollectionInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UABrowsePathElementCollection))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        public UABrowsePathElementCollection RelativePath
        {
            get => _relativePath;

            set
            {
                // The collection and each of its elements must be non-null. The collection is
                // stored by reference, not copied.
                Always.RequiresAllNotNull(value, nameof(value));
                _relativePath = value;
            }
        }

        /// <summary>
        /// Attribute Id. Gets or sets an identifier of an attribute of a node. Corresponds to the AttributeId structure from the OPC UA Specification.
        /// </summary>
        [Category("Object")]
        [Description("Attribute Id. Identifies an attribute of a node.")]
        [DefaultValue(DefaultAttributeId)]
        [DisplayName("Attribute ID")]
        [ValidValues(typeof(UAAttributeId))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        public UAAttributeId AttributeId
        {
            get => _attributeId;
            // Any enum value is accepted here without a range check.
            set => _attributeId = value;
        }

        /// <summary>
        /// Index range list. An index range is typical for an array. There are two types of index ranges. The first is a concrete integer index into an array, while the second index range is typically a range of array entries, based on WHERE clause rules.
        /// </summary>
        [Category("Object")]
        [Description("List of index ranges for individual array dimensions.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Index Range List")]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAIndexRangeListInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAIndexRangeList))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        public UAIndexRangeList IndexRangeList
        {
            get => _indexRangeList;

            set
            {
                // The list and each of its elements must be non-null. An empty list means no
                // restriction.
                Always.RequiresAllNotNull(value, nameof(value));
                _indexRangeList = value;
            }
        }

        /// <summary>
        /// Determines whether the attribute operand is null, i.e. specifies no type ID.
        /// </summary>
        [Category("Classification")]
        [Description("Determines whether the attribute operand is null, i.e. specifies no type ID.")]
        [DefaultValue(true)]
        [DisplayName("Is Null")]
        [XmlIgnore]
        public bool IsNull => TypeId.IsNull;

        /// <summary>
        /// The attribute operand in an argument string.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(DefaultAsString)]
        [Description("The attribute operand in form of an argument string.")]
        [XmlIgnore]
        public string ArgumentString => MakeArgumentString();

        // ----------------------------------------------------------------------------------------------
        // Section: Operators
        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Compares two instances for equality.
        /// </summary>
        /// <param name="left">The instance to the left of the operator.</param>
        /// <param name="right">The instance to the right of the operator.</param>
        /// <returns>
        /// True if the instances are equal, otherwise false.
        /// </returns>
        public static bool operator ==([CanBeNull] UAAttributeOperand left, [CanBeNull] UAAttributeOperand right)
        {
            // The static object.Equals handles null on either side and the case where both are
            // null. It then calls the virtual Equals of the left operand.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two instances for inequality.
        /// </summary>
        /// <param name="left">The instance to the left of the operator.</param>
        /// <param name="right">The instance to the right of the operator.</param>
        /// <returns>
        /// True if the instances are not equal, otherwise false.
        /// </returns>
        public static bool operator !=([CanBeNull] UAAttributeOperand left, [CanBeNull] UAAttributeOperand right)
        {
            return !Equals(left, right);
        }

        // ----------------------------------------------------------------------------------------------
        // Section: Methods
        // ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Determines whether the specified object is equal to the current object. Consistent with IEquatable.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Only an object of exactly the same runtime type can be equal. Together with the
            // reference check above, this keeps equality symmetric.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAAttributeOperand) obj);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>True if the specified object is equal to the current object; otherwise, false.</returns>
        public bool Equals([CanBeNull] UAAttributeOperand other)
        {
            // Null is never equal. The comparison goes through operator ==, which here ends in
            // object.Equals with a null argument and returns false.
            if (other == null)
                return false;
            // The relative path is compared element by element, so two separate collections with
            // equal elements compare equal. GetHashCode hashes the elements for the same reason,
            // and the two must stay consistent.
            return
                TypeId == other.TypeId &&
                AliasName == other.AliasName &&
                RelativePath.SequenceEqual(other.RelativePath) &&
                AttributeId == other.AttributeId &&
                IndexRangeList.Equals(other.IndexRangeList);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Overflow from the multiplications is expected and wraps around. Each step multiplies
            // the running value by 397 and XORs in the next member. For example, a running value
            // of 1 and a member hash of 5 give (1*397)^5 = 392.
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode*397) ^ TypeId.GetHashCode();
                hashCode = (hashCode*397) ^ AliasName.GetHashCode();
                // This hashes the elements rather than the collection reference. Equal paths held
                // in different collection instances therefore get equal hash codes, matching the
                // element-wise comparison in Equals.
                hashCode = (hashCode*397) ^ RelativePath.HashCodeOfElements();
                // The enum is folded in through its underlying integer value.
                hashCode = (hashCode*397) ^ (int) AttributeId;
                hashCode = (hashCode*397) ^ IndexRangeList.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Returns the as-string representation of the instance.
        /// </summary>
        /// <returns>The string that represents the current instance.</returns>
        public override string ToString()
        {
            // The alias and index ranges are left out of this string. Two operands that differ
            // only in those members print the same text.
            return string.Format(
                CultureInfo.InvariantCulture,
                "{0}{1}, {2}",
                TypeId,
                RelativePath,
                AttributeId
                );
        }

        /// <summary>
        /// Adds the data for serialization.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        /// <implements>ISerializable.GetObjectData</implements>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The info argument is checked before the base class writes its own data. Keys added
            // here must match those read in the serialization constructor.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            info.AddValue(nameof(TypeId), TypeId);
            info.AddValue(nameof(AliasName), AliasName);
            info.AddValue(nameof(RelativePath), RelativePath);
            info.AddValue(nameof(AttributeId), AttributeId);
            info.AddValue(nameof(IndexRangeList), IndexRangeList);
        }

        // ----------------------------------------------------------------------------------------------
        // Section: Explicitly implemented members of interfaces
        // ----------------------------------------------------------------------------------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAAttributeOperand.DisplayString => ToString();

        // COM clients get the same deep copy as the public Clone.
        object _UAAttributeOperand.Clone()
        {
            return DeepClone();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAAttributeOperand.AliasName
        {
            get => AliasName;
            // COM callers may pass null, and the property setter would reject it. Null is mapped
            // to the empty default alias instead of throwing.
            set => AliasName = value ?? DefaultAliasName;
        }

        // This gives COM clients the runtime type through the explicit interface member.
        // Object.GetType cannot be reached from there otherwise.
        Type _UAAttributeOperand.GetType()
        {
            return base.GetType();
        }

        // ----------------------------------------------------------------------------------------------
        // Section: Methods (protected)
        // ----------------------------------------------------------------------------------------------

        protected override void ReadXmlElement(XmlReader reader)
        {
            // The elements are read in sequence, so this order must stay the same as the write
            // order in WriteXmlElement. Each value passes through its property setter, so the null
            // checks apply. An absent element yields the given default.
            base.ReadXmlElement(reader);
            TypeId = reader.DeserializeWithDefault(nameof(TypeId), XmlNs, DefaultTypeId);
            AliasName = reader.ReadElementContentAsStringWithDefault(nameof(AliasName), XmlNs, DefaultAliasName);
            RelativePath = reader.DeserializeWithDefault(nameof(RelativePath), XmlNs, DefaultRelativePath);
            AttributeId = reader.ReadElementContentAsEnumWithDefault(nameof(AttributeId), XmlNs, DefaultAttributeId);
            IndexRangeList = reader.DeserializeWithDefault(nameof(IndexRangeList), XmlNs, DefaultIndexRangeList);
        }

        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // Each value is written together with its default, in the same order that
            // ReadXmlElement reads them. Reordering these lines without changing the reader breaks
            // round-tripping.
            writer.SerializeWithDefault(nameof(TypeId), XmlNs, TypeId, DefaultTypeId);
            writer.WriteElementStringWithDefault(nameof(AliasName), XmlNs, AliasName, DefaultAliasName);
            writer.SerializeWithDefault(nameof(RelativePath), XmlNs, RelativePath, DefaultRelativePath);
            writer.WriteElementStringAsEnumWithDefault(nameof(AttributeId), XmlNs, AttributeId, DefaultAttributeId);
            writer.SerializeWithDefault(nameof(IndexRangeList), XmlNs, IndexRangeList, DefaultIndexRangeList);
        }

        // ----------------------------------------------------------------------------------------------
        // Section: Methods (private)
        // ----------------------------------------------------------------------------------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        [NotNull]
        private UAAttributeOperand DeepClone()
        {
            // The copy constructor builds a new descriptor, path collection and range list. The
            // clone therefore shares no mutable members with this instance, and the alias string
            // is immutable.
            return new UAAttributeOperand(this);
        }

        [NotNull]
        private string MakeArgumentString()
        {
            var stringBuilder = new StringBuilder();
            // The alias becomes a prefix only when it is non-empty. For example, alias "A" gives
            // "A:TypeId=..." and an empty alias gives just "TypeId=...".
            if (!AliasName.IsEmpty())
                stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0}:", AliasName);
            stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "TypeId={0}", TypeId);
            // A null operand is written as its TypeId part alone, whatever the other members hold.
            // Otherwise only non-default members are appended.
            if (!IsNull)
            {
                // The doubled braces produce literal braces around the path in the output, as in
                // ",RelativePath={...}".
                if (RelativePath.Count != 0)
                    stringBuilder.AppendFormat(CultureInfo.InvariantCulture, ",RelativePath={{{0}}}", RelativePath);
                // The attribute is appended only when it differs from Value, so the default
                // attribute never appears in the string.
                if (AttributeId != DefaultAttributeId)
                    stringBuilder.AppendFormat(CultureInfo.InvariantCulture, ",AttributeId={0}", AttributeId);
                if (IndexRangeList != DefaultIndexRangeList)
                    stringBuilder.AppendFormat(CultureInfo.InvariantCulture, ",IndexRangeList={0}", IndexRangeList);
            }

            return stringBuilder.ToString();
        }

        // ----------------------------------------------------------------------------------------------
        // Section: Invariants
        // ----------------------------------------------------------------------------------------------

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // ----------------------------------------------------------------------------------------------
        // Section: Serialization
        // ----------------------------------------------------------------------------------------------

        // Called by deserializer before the object constructor.
        [OnDeserializing]
        private void OnDeserializingMethod(StreamingContext context)
        {
            // Runs before any serialized member is applied, so every field holds a non-null
            // default first. Fields marked OptionalField that are absent from an older stream keep
            // these values instead of staying null, which keeps the non-null rule the setters
            // enforce.
            _aliasName = DefaultAliasName;
            _attributeId = DefaultAttributeId;
            _indexRangeList = DefaultIndexRangeList;
            _relativePath = DefaultRelativePath;
            _typeId = DefaultTypeId;
        }

        #region Property-related methods for serializers, type converters, etc.

        // ReSharper disable UnusedMember.Local

        private void ResetRelativePath()
        {
            // Assigns a fresh empty collection, so resetting never shares a collection with
            // another operand.
            RelativePath = DefaultRelativePath;
        }

        // DefaultRelativePath returns a new collection on every call, so a reference comparison
        // would never match. The elements are compared instead, and an empty path is treated as
        // the default.
        private bool ShouldSerializeRelativePath()
        {
            // Optimize to default value
            return !RelativePath.SequenceEqual(DefaultRelativePath);
        }

        private void ResetTypeId()
        {
            TypeId = DefaultTypeId;
        }

        // The type ID is serialized only when it differs from the null descriptor default.
        private bool ShouldSerializeTypeId()
        {
            // Optimize to default value
            return TypeId != DefaultTypeId;
        }

        private void ResetIndexRangeList()
        {
            IndexRangeList = DefaultIndexRangeList;
        }

        // The range list is serialized only when it differs from the empty default list.
        private bool ShouldSerializeIndexRangeList()
        {
            // Optimize to default value
            return IndexRangeList != DefaultIndexRangeList;
        }

        // ReSharper enable UnusedMember.Local

        #endregion
    }
}
