/*
 * Represents a filter operand that selects one attribute of a node reached from a type definition,
 * optionally via a chain of qualified names, with index ranges for array dimensions. The four
 * values live in private fields guarded by null checks in the main constructor and the setters,
 * and the other public constructors all chain into that main constructor. Equality, hashing,
 * ToString and the argument string are all derived from those same four values. Binary, data
 * contract and XML serialization each carry them under the keys TypeId, QualifiedNames,
 * AttributeId and IndexRangeList, and deserialization seeds the defaults (Value,
 * UANodeDescriptor.Null, empty collections) before reading.
 */
using System;
using System.Collections.Generic;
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
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.InteropServices.Extensions;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Xml.Serialization;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Extensions;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Filtering
{
    /// <summary>
    /// An operand consisting of an attribute of a node in a type, with optional simple relative path,
    /// and no alias.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    [Serializable]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6759FEE2-9F5D-4B48-B0C8-B863BACDBFDF")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ComTypes._UASimpleAttributeOperand))]
    // Universal Attributes
    [Description("An operand consisting of an attribute of a node in a type, with optional simple relative path, and no alias.")]
    [Designable]
    [DisplayName("OPC-UA Simple Attribute Operand")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    // Testing
    [Instances("BriviNex.EasyOpcFactory.UA.Filtering.UASimpleAttributeOperandInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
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
    public sealed class UASimpleAttributeOperand : UAFilterOperand, ComTypes._UASimpleAttributeOperand
    {
        #region Public and Internal (i.e. accessible in C++/CLI as "public") Protocol

        #region Constants

        /// <summary>
        /// The default value of the <see cref="ArgumentString"/> property.
        /// </summary>
        public const string DefaultAsString = "";

        /// <summary>
        /// The default value of the <see cref="AttributeId"/> property.
        /// </summary>
        public const UAAttributeId DefaultAttributeId = UAAttributeId.Value;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the class with default values.
        /// </summary>
        public UASimpleAttributeOperand()
            : this(DefaultTypeId, DefaultQualifiedNames, DefaultAttributeId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class that selects the node ID attribute of the given type.
        /// </summary>
        /// <param name="typeId">The type ID.</param>
        public UASimpleAttributeOperand([NotNull] UANodeDescriptor typeId)
            : this(Always.PassThroughNonNull(typeId, "typeId"), DefaultQualifiedNames, UAAttributeId.NodeId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with the given type ID and qualified names.
        /// </summary>
        /// <param name="typeId">The type ID.</param>
        /// <param name="qualifiedNames">The collection of qualified names.</param>
        public UASimpleAttributeOperand(
            [NotNull] UANodeDescriptor typeId,
            [ItemNotNull, NotNull] UAQualifiedNameCollection qualifiedNames)
            : this(
                Always.PassThroughNonNull(typeId, "typeId"),
                Always.PassThroughAllNonNull(qualifiedNames, "qualifiedNames"),
                DefaultAttributeId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with the given type ID, qualified names and attribute ID.
        /// </summary>
        /// <param name="typeId">The type ID.</param>
        /// <param name="qualifiedNames">The collection of qualified names.</param>
        /// <param name="attributeId">The attribute ID.</param>
        public UASimpleAttributeOperand(
            [NotNull] UANodeDescriptor typeId,
            [ItemNotNull, NotNull] UAQualifiedNameCollection qualifiedNames,
            UAAttributeId attributeId)
            : this(
                Always.PassThroughNonNull(typeId, "typeId"),
                Always.PassThroughAllNonNull(qualifiedNames, "qualifiedNames"),
                attributeId,
                DefaultIndexRangeList)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with all values given.
        /// </summary>
        /// <param name="typeId">The type ID.</param>
        /// <param name="qualifiedNames">The collection of qualified names.</param>
        /// <param name="attributeId">The attribute ID.</param>
        /// <param name="indexRangeList">The list of index ranges.</param>
        public UASimpleAttributeOperand(
            [NotNull] UANodeDescriptor typeId,
            [ItemNotNull, NotNull] UAQualifiedNameCollection qualifiedNames,
            UAAttributeId attributeId,
            [ItemNotNull, NotNull] UAIndexRangeList indexRangeList)
        {
            // The chained constructors check their arguments with PassThrough calls before
            // reaching here, so these checks mainly guard direct callers of this overload.
            Always.RequiresNotNull(typeId, "typeId");
            Always.RequiresAllNotNull(qualifiedNames, "qualifiedNames");
            Always.RequiresAllNotNull(indexRangeList, "indexRangeList");

            // The passed objects are stored as they are, not copied, so a caller that later
            // changes its collections also changes this operand; the copy constructor is the way
            // to get independent collections.
            _typeId = typeId;
            _qualifiedNames = qualifiedNames;
            _attributeId = attributeId;
            _indexRangeList = indexRangeList;
        }

        /// <summary>
        /// Initializes a new instance of the class as a deep copy of another instance.
        /// </summary>
        /// <param name="simpleAttributeOperand">The object to copy from.</param>
        public UASimpleAttributeOperand([NotNull] UASimpleAttributeOperand simpleAttributeOperand)
            : this(
                new UANodeDescriptor(
                    Always.PassThroughNonNull(simpleAttributeOperand, "simpleAttributeOperand").TypeId),
                new UAQualifiedNameCollection(
                    Always.PassThroughNonNull(simpleAttributeOperand, "simpleAttributeOperand").QualifiedNames),
                Always.PassThroughNonNull(simpleAttributeOperand, "simpleAttributeOperand").AttributeId,
                new UAIndexRangeList(
                    Always.PassThroughNonNull(simpleAttributeOperand, "simpleAttributeOperand").IndexRangeList))
        {
        }

        // Used by binary serialization; the base call checks info for null before any field is
        // read from it.
        private UASimpleAttributeOperand([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, "info"), context)
        {
            // Key names must match those written in GetObjectData exactly, or the lookups fail.
            _typeId = info.GetObjectNotNull<UANodeDescriptor>("TypeId");
            _qualifiedNames = info.GetObjectNotNull<UAQualifiedNameCollection>("QualifiedNames");
            // AttributeId is an enum value, so it is read with GetObject instead of the not-null
            // variant used for the three reference members.
            _attributeId = info.GetObject<UAAttributeId>("AttributeId");
            _indexRangeList = info.GetObjectNotNull<UAIndexRangeList>("IndexRangeList");
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// The default value of the <see cref="IndexRangeList"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull, NotNull]
        public static UAIndexRangeList DefaultIndexRangeList => UAIndexRangeList.Empty;

        /// <summary>
        /// The default value of the <see cref="QualifiedNames"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull, NotNull]
        public static UAQualifiedNameCollection DefaultQualifiedNames => new UAQualifiedNameCollection();

        /// <summary>
        /// The default value of the <see cref="TypeId"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UANodeDescriptor DefaultTypeId => UANodeDescriptor.Null;

        /// <summary>
        /// A null simple attribute operand.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UASimpleAttributeOperand Null => new UASimpleAttributeOperand();

        #endregion

        #region Operators

        /// <summary>
        /// Determines whether two operands are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UASimpleAttributeOperand left, [CanBeNull] UASimpleAttributeOperand right)
        {
            // object.Equals(left, right) returns true for two nulls, false when only one is null,
            // and otherwise calls the instance Equals below.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two operands are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] UASimpleAttributeOperand left, [CanBeNull] UASimpleAttributeOperand right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The simple attribute operand in form of an argument string.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(DefaultAsString)]
        [Description("The simple attribute operand in form of an argument string.")]
        [XmlIgnore]
        public string ArgumentString => MakeArgumentString();

        /// <summary>
        /// The numeric identifier of the attribute of a node.
        /// </summary>
        [Category("Object")]
        [DataMember]
        [DefaultValue(DefaultAttributeId)]
        [Description("Attribute Id. Identifies an attribute of a node.")]
        [DisplayName("Attribute ID")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(UAAttributeId))]
        public UAAttributeId AttributeId
        {
            // No validation: any UAAttributeId value, including one outside the defined members,
            // is accepted.
            get { return _attributeId; }
            set { _attributeId = value; }
        }

        /// <summary>
        /// The list of index ranges for individual array dimensions.
        /// </summary>
        [Category("Object")]
        [DataMember]
        [Description("List of index ranges for individual array dimensions.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Index Range List")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAIndexRangeListInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAIndexRangeList))]
        public UAIndexRangeList IndexRangeList
        {
            get { return _indexRangeList; }
            set
            {
                // Rejects null, matching the ArgumentNullException declared in the InvalidValue
                // attribute above.
                Always.RequiresAllNotNull(value, "value");
                _indexRangeList = value;
            }
        }

        /// <summary>
        /// Determines whether the simple attribute operand is null, i.e. specifies no type ID.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the simple attribute operand is null, i.e. specifies no type ID.")]
        [DisplayName("Is Null")]
        [XmlIgnore]
        public bool IsNull => TypeId.IsNull;

        /// <summary>
        /// The collection of qualified names forming a simple relative path to a node.
        /// </summary>
        [DataMember]
        [Description("A simple relative path to a node.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Qualified Names")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UAQualifiedNameCollectionInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAQualifiedNameCollection))]
        public UAQualifiedNameCollection QualifiedNames
        {
            get { return _qualifiedNames; }
            set
            {
                // Same null rule as the constructors, so QualifiedNames can be read without a null
                // check anywhere in this class.
                Always.RequiresAllNotNull(value, "value");
                _qualifiedNames = value;
            }
        }

        /// <summary>
        /// The node ID (descriptor) of a type definition.
        /// </summary>
        [DataMember]
        [Description("Node ID (descriptor) of a type definition.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Type ID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UANodeDescriptor))]
        public UANodeDescriptor TypeId
        {
            get { return _typeId; }
            set
            {
                // Keeps the invariant that TypeId is never null, which IsNull, ToString and the
                // argument string rely on.
                Always.RequiresNotNull(value, "value");
                _typeId = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Determines whether the specified object is equal to this object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // These guard steps run before the typed overload, which is reached only with a
            // non-null object of exactly this class.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Compares exact runtime types; since the class is sealed, only another
            // UASimpleAttributeOperand can be equal.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UASimpleAttributeOperand)obj);
        }

        /// <summary>
        /// Determines whether the specified operand is equal to this operand.
        /// </summary>
        public bool Equals([CanBeNull] UASimpleAttributeOperand other)
        {
            // Returning false on null here keeps the == operator correct when the right side is
            // null.
            if (ReferenceEquals(other, null))
                return false;
            // Uses the != operator of UANodeDescriptor, so the result follows that type's own
            // equality.
            if (TypeId != other.TypeId)
                return false;
            // Qualified names are compared element by element in order, so two separate
            // collections with the same names in the same order are equal.
            if (!QualifiedNames.SequenceEqual(other.QualifiedNames))
                return false;
            if (AttributeId != other.AttributeId)
                return false;
            // The four members are compared in the same order they are hashed in GetHashCode.
            if (!IndexRangeList.Equals(other.IndexRangeList))
                return false;
            return true;
        }

        /// <summary>
        /// Returns the hash code for this object.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap on overflow instead of throwing in a checked
            // build.
            unchecked
            {
                int hashCode = 0;
                // Starting from 0, the first step gives just the TypeId hash h; the next gives (h
                // * 397) ^ q, and so on for each member.
                hashCode = (hashCode * 397) ^ TypeId.GetHashCode();
                // QualifiedNames is hashed over its elements, paired with the SequenceEqual
                // comparison in Equals.
                hashCode = (hashCode * 397) ^ QualifiedNames.HashCodeOfElements();
                // The enum's numeric value is folded in directly.
                hashCode = (hashCode * 397) ^ (int)AttributeId;
                hashCode = (hashCode * 397) ^ IndexRangeList.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Returns a string that represents this object.
        /// </summary>
        public override string ToString()
        {
            // For the default Value attribute only type and names are printed; for example with
            // NodeId the text ends in ", NodeId". In the shorter format string.Format ignores the
            // third argument.
            string format = (AttributeId == DefaultAttributeId) ? "{0}{1}" : "{0}{1}, {2}";
            return string.Format(CultureInfo.InvariantCulture, format, TypeId, QualifiedNames.Format(), AttributeId);
        }

        /// <summary>
        /// Converts this operand to an attribute field.
        /// </summary>
        public UAAttributeField ToUAAttributeField()
        {
            // Passes this instance itself, not a copy, to the new field.
            return new UAAttributeField(this);
        }

        #endregion

        #region ICloneable

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        public override object Clone()
        {
            // Clone returns a copy built by the copy constructor, so the new object holds its own
            // descriptor and collections.
            return DeepClone();
        }

        #endregion

        #region ISerializable

        /// <summary>
        /// Populates a serialization info with the data needed to serialize this object.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first, then the four keys read back by the private
            // serialization constructor.
            Always.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            info.AddValue("TypeId", TypeId);
            info.AddValue("QualifiedNames", QualifiedNames);
            info.AddValue("AttributeId", AttributeId);
            info.AddValue("IndexRangeList", IndexRangeList);
        }

        #endregion

        #region _UASimpleAttributeOperand

        // COM clients get the same text as ToString through DisplayString.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UASimpleAttributeOperand.DisplayString => ToString();

        // Explicit implementation lets COM clients call GetType through the interface; it returns
        // this object's runtime type.
        Type ComTypes._UASimpleAttributeOperand.GetType()
        {
            return GetType();
        }

        #endregion

        #endregion

        #region Private Protocol

        // The copy constructor builds a new UANodeDescriptor and new collections from this
        // instance's values.
        [NotNull]
        private UASimpleAttributeOperand DeepClone()
        {
            return new UASimpleAttributeOperand(this);
        }

        #region XML Serialization

        /// <summary>
        /// Reads an XML element.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Call ancestor
            base.ReadXmlElement(reader);

            // Read element
            TypeId = reader.DeserializeWithDefault<UANodeDescriptor>("TypeId", XmlNs, DefaultTypeId);
            // Elements are read in the same order WriteXmlElement writes them; each goes through
            // the property setter, so a null result would throw there.
            QualifiedNames = reader.DeserializeWithDefault<UAQualifiedNameCollection>("QualifiedNames", XmlNs,
                DefaultQualifiedNames);
            AttributeId = reader.ReadElementContentAsEnumWithDefault<UAAttributeId>("AttributeId", XmlNs,
                UAAttributeId.Value);
            IndexRangeList = reader.DeserializeWithDefault<UAIndexRangeList>("IndexRangeList", XmlNs,
                DefaultIndexRangeList);
        }

        /// <summary>
        /// Writes an XML element.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Call base
            base.WriteXmlElement(writer);

            // Write element
            writer.SerializeWithDefault("TypeId", XmlNs, TypeId, DefaultTypeId);
            writer.SerializeWithDefault("QualifiedNames", XmlNs, QualifiedNames, DefaultQualifiedNames);
            // UAAttributeId.Value is the same value as DefaultAttributeId, so read and write use
            // one default.
            writer.WriteElementStringAsEnumWithDefault("AttributeId", XmlNs, AttributeId, UAAttributeId.Value);
            writer.SerializeWithDefault("IndexRangeList", XmlNs, IndexRangeList, DefaultIndexRangeList);
        }

        // Namespace for all four XML elements, obtained from ObjectUtilities for this object on
        // each access.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #endregion

        [NotNull]
        private string MakeArgumentString()
        {
            // Builds comma-separated key=value pairs, always starting with the type ID.
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "TypeId={0}", TypeId);
            // For a null operand only "TypeId=..." is produced, whatever the other members hold.
            if (!IsNull)
            {
                // Example: one qualified name and AttributeId NodeId give
                // "TypeId=<type>,QualifiedNames={<names>},AttributeId=NodeId"; the tripled braces
                // in the format yield single literal braces.
                if (QualifiedNames.Count != 0)
                    stringBuilder.AppendFormat(CultureInfo.InvariantCulture, ",QualifiedNames={{{0}}}",
                        QualifiedNames.Format());
                // The attribute is written only when it differs from Value, so the default stays
                // implicit.
                if (AttributeId != DefaultAttributeId)
                    stringBuilder.AppendFormat(CultureInfo.InvariantCulture, ",AttributeId={0}", AttributeId);
                // Compared with the != operator against UAIndexRangeList.Empty, the default.
                if (IndexRangeList != DefaultIndexRangeList)
                    stringBuilder.AppendFormat(CultureInfo.InvariantCulture, ",IndexRangeList={0}", IndexRangeList);
            }
            return stringBuilder.ToString();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // Runs before the serializer fills the fields; since all four are OptionalField, any that
        // the serialized data lacks keep these defaults instead of being null.
        [OnDeserializing]
        private void OnDeserializingMethod(StreamingContext context)
        {
            // Each default getter is used here, so _qualifiedNames gets a fresh empty collection.
            _attributeId = DefaultAttributeId;
            _indexRangeList = DefaultIndexRangeList;
            _qualifiedNames = DefaultQualifiedNames;
            _typeId = DefaultTypeId;
        }

        // ResetX and ShouldSerializeX are found by name through System.ComponentModel conventions,
        // so these private methods are called by designers and property grids.
        private void ResetIndexRangeList()
        {
            IndexRangeList = DefaultIndexRangeList;
        }

        // True when the list differs from the default by the != operator, telling the designer to
        // persist it.
        private bool ShouldSerializeIndexRangeList()
        {
            return IndexRangeList != DefaultIndexRangeList;
        }

        private void ResetQualifiedNames()
        {
            QualifiedNames = DefaultQualifiedNames;
        }

        // DefaultQualifiedNames builds a new empty collection on each access, so the test is made
        // on elements and is true only when QualifiedNames has any element.
        private bool ShouldSerializeQualifiedNames()
        {
            return !QualifiedNames.SequenceEqual(DefaultQualifiedNames);
        }

        // Goes through the setter, so the non-null check still applies.
        private void ResetTypeId()
        {
            TypeId = DefaultTypeId;
        }

        // True for any type ID other than UANodeDescriptor.Null by that type's != operator.
        private bool ShouldSerializeTypeId()
        {
            return TypeId != DefaultTypeId;
        }

        // Enum field with no null rule; default constructors and OnDeserializing set it to Value.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [OptionalField]
        private UAAttributeId _attributeId;

        // Never null after construction, through the setter, or after deserialization.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull, NotNull]
        [OptionalField]
        private UAIndexRangeList _indexRangeList;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull, NotNull]
        [OptionalField]
        private UAQualifiedNameCollection _qualifiedNames;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [OptionalField]
        private UANodeDescriptor _typeId;

        #endregion
    }
}
