using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.Filtering.ComTypes;

namespace BriviNex.EasyOpc.UA.Filtering
{
    /// <summary>
    /// An operand consisting of an attribute of a node in a type, with optional relative path and alias.
    /// </summary>
    [Description("An operand consisting of an attribute of a node in a type, with optional relative path and alias.")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Guid("4C056B9E-A83C-4BBD-AC19-7B9B8722141E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_UAAttributeOperand))]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.EasyOpcFactory.UA.Filtering.UAAttributeOperandInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [Serializable]
    [SuppressMessage("Microsoft.Usage", "CA2239:ProvideDeserializationMethodsForOptionalFields")]
    public sealed class UAAttributeOperand : UAFilterOperand, _UAAttributeOperand
    {
        #region Construction

        /// <summary>
        /// A parameterless constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeOperand()
            : this(DefaultTypeId, DefaultRelativePath, UAAttributeId.Value)
        {
        }

        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="typeId">A node ID (node descriptor) of a type.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeOperand([NotNull] UANodeDescriptor typeId)
            : this(typeId, DefaultRelativePath, UAAttributeId.NodeId)
        {
            // This one-argument overload selects the NodeId attribute, while the parameterless and
            // two-argument overloads select Value. Callers that move between overloads get a
            // different attribute.
            ContractUtils.RequiresNotNull(typeId, "typeId");
        }

        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="typeId">A node ID (node descriptor) of a type.</param>
        /// <param name="relativePath">A relative path to a node.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeOperand([NotNull] UANodeDescriptor typeId, [NotNull] UABrowsePathElementCollection relativePath)
            : this(typeId, relativePath, UAAttributeId.Value)
        {
            ContractUtils.RequiresNotNull(typeId, "typeId");
            ContractUtils.RequiresNotNull(relativePath, "relativePath");
        }

        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="typeId">A node ID (node descriptor) of a type.</param>
        /// <param name="relativePath">A relative path to a node.</param>
        /// <param name="attributeId">An attribute Id.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeOperand([NotNull] UANodeDescriptor typeId, [NotNull] UABrowsePathElementCollection relativePath,
            UAAttributeId attributeId)
            : this(typeId, relativePath, attributeId, DefaultIndexRangeList)
        {
            ContractUtils.RequiresNotNull(typeId, "typeId");
            ContractUtils.RequiresNotNull(relativePath, "relativePath");
        }

        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="typeId">A node ID (node descriptor) of a type.</param>
        /// <param name="relativePath">A relative path to a node.</param>
        /// <param name="attributeId">An attribute Id.</param>
        /// <param name="indexRangeList">A list of index ranges for individual array dimensions.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeOperand([NotNull] UANodeDescriptor typeId, [NotNull] UABrowsePathElementCollection relativePath,
            UAAttributeId attributeId, [NotNull] UAIndexRangeList indexRangeList)
            : this(typeId, "", relativePath, attributeId, indexRangeList)
        {
            ContractUtils.RequiresNotNull(typeId, "typeId");
            ContractUtils.RequiresNotNull(relativePath, "relativePath");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
        }

        /// <summary>
        /// A constructor.
        /// </summary>
        /// <param name="typeId">A node ID (node descriptor) of a type.</param>
        /// <param name="aliasName">A symbolic name that can be used to alias this operand and use it
        /// in other locations in the filter structure.</param>
        /// <param name="relativePath">A relative path to a node.</param>
        /// <param name="attributeId">An attribute Id.</param>
        /// <param name="indexRangeList">A list of index ranges for individual array dimensions.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeOperand([NotNull] UANodeDescriptor typeId, [NotNull] string aliasName, [NotNull] UABrowsePathElementCollection relativePath,
            UAAttributeId attributeId, [NotNull] UAIndexRangeList indexRangeList)
        {
            ContractUtils.RequiresNotNull(typeId, "typeId");
            ContractUtils.RequiresNotNull(aliasName, "aliasName");
            ContractUtils.RequiresNotNull(relativePath, "relativePath");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");

            // The properties are assigned directly, so the operand holds the caller's instances,
            // not copies. Changing the caller's collection later also changes this operand, its
            // equality and its hash code.
            TypeId = typeId;
            AliasName = aliasName;
            RelativePath = relativePath;
            AttributeId = attributeId;
            IndexRangeList = indexRangeList;
        }

        /// <summary>
        /// A copy constructor.
        /// </summary>
        /// <param name="attributeOperand">The object to copy from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeOperand([NotNull] UAAttributeOperand attributeOperand)
            : this(
                new UANodeDescriptor(attributeOperand.TypeId),
                attributeOperand.AliasName,
                new UABrowsePathElementCollection(attributeOperand.RelativePath),
                attributeOperand.AttributeId,
                new UAIndexRangeList(attributeOperand.IndexRangeList))
        {
            // Null is checked only after the chained constructor has already dereferenced the
            // argument, so a null source fails inside that call rather than here.
            ContractUtils.RequiresNotNull(attributeOperand, "attributeOperand");
        }

        /// <summary>
        /// A deserialization constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private UAAttributeOperand([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            _typeId = (UANodeDescriptor)info.GetValue(nameof(TypeId), typeof(UANodeDescriptor));
            _aliasName = info.GetString(nameof(AliasName));
            _relativePath = (UABrowsePathElementCollection)info.GetValue(nameof(RelativePath), typeof(UABrowsePathElementCollection));
            _attributeId = (UAAttributeId)info.GetValue(nameof(AttributeId), typeof(UAAttributeId));
            _indexRangeList = (UAIndexRangeList)info.GetValue(nameof(IndexRangeList), typeof(UAIndexRangeList));
        }

        #endregion
        #region Constant Defaults

        public const string DefaultAliasName = "";
        public const string DefaultAsString = "";
        public const UAAttributeId DefaultAttributeId = UAAttributeId.Value;

        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static UAIndexRangeList DefaultIndexRangeList
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAIndexRangeList>();
                // A new list is built on every read, so a caller that changes the returned list
                // never changes the default seen by constructors, Reset methods or the XML writer.
                return new UAIndexRangeList();
            }
        }

        [NotNull]
        public static UABrowsePathElementCollection DefaultRelativePath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowsePathElementCollection>();
                // A new collection is built on every read, for the same reason as the index range
                // list: callers may change what they get back.
                return new UABrowsePathElementCollection();
            }
        }

        [NotNull]
        public static UANodeDescriptor DefaultTypeId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
                // A new descriptor is built on every read, so changing the result never alters the
                // default used elsewhere.
                return new UANodeDescriptor();
            }
        }

        #endregion
        #region Constant Nullables

        /// <summary>
        /// A <c>null</c> object for this type. This value is used for comparisons, and, when needed,
        /// it must be explicitly specified.
        /// </summary>
        [NotNull]
        public static UAAttributeOperand Null
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAAttributeOperand>();
                // This is a new default-constructed operand on each read, never a shared
                // singleton. Compare against it with == or Equals, not by reference.
                return new UAAttributeOperand();
            }
        }
        #endregion

        #region Operators

        public static bool operator ==([CanBeNull] UAAttributeOperand left, [CanBeNull] UAAttributeOperand right)
        {
            // object.Equals treats two nulls as equal and one null as unequal before it calls the
            // Equals override, so either side may be null.
            return object.Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UAAttributeOperand left, [CanBeNull] UAAttributeOperand right)
        {
            return !object.Equals(left, right);
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Symbolic name that can be used to alias this operand and use it in other locations in the filter structure. 
        /// </summary>
        [DataMember]
        [DefaultValue("")]
        [Description("Symbolic name that can be used to alias this operand and use it in other locations in the filter structure.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string AliasName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return _aliasName;
            }
            set
            {
                // An empty string is the "no alias" value. Null is rejected so that Equals,
                // GetHashCode and the XML writer never meet a null alias.
                ContractUtils.RequiresNotNull(value, "value");
                _aliasName = value;

            }
        }

        /// <summary>
        /// The attribute operand in form of an argument string.
        /// </summary>
        [Browsable(false)]
        [DefaultValue("")]
        [Description("The attribute operand in form of an argument string.")]
        [XmlIgnore]
        public string ArgumentString
        {
            get { return MakeArgumentString(); }
        }

        /// <summary>
        /// Attribute Id. Identifies an attribute of a node. 
        /// </summary>
        [Category("Object")]
        [DataMember]
        [DefaultValue(UAAttributeId.Value)]
        [Description("Attribute Id. Identifies an attribute of a node.")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(UAAttributeId))]
        public UAAttributeId AttributeId
        {
            get { return _attributeId; }
            set { _attributeId = value; }
        }

        /// <summary>
        /// List of index ranges for individual array dimensions. 
        /// </summary>
        [Category("Object")]
        [DataMember]
        [Description("List of index ranges for individual array dimensions.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAIndexRangeListInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UAIndexRangeList))]
        public UAIndexRangeList IndexRangeList
        {
            get
            {
                return _indexRangeList;
            }
            set
            {
                _indexRangeList = value;
            }
        }

        /// <summary>
        /// Determines whether the attribute operand is null, i.e. specifies no type ID.
        /// </summary>
        /// <seealso cref="TypeId"/>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether the attribute operand is null, i.e. specifies no type ID.")]
        [XmlIgnore]
        public bool IsNull
        {
            // This reflects only the type descriptor. An operand with a path, alias or index
            // ranges still counts as null whenever its TypeId is null.
            get { return TypeId.IsNull; }
        }

        /// <summary>
        /// A relative path to a node. 
        /// </summary>
        [DataMember]
        [Description("A relative path to a node.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UABrowsePathElementCollectionInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UABrowsePathElementCollection))]
        public UABrowsePathElementCollection RelativePath
        {
            get
            {
                return _relativePath;
            }
            set
            {
                _relativePath = value;
            }
        }

        /// <summary>
        /// Node ID (descriptor) of a type definition. 
        /// </summary>
        [DataMember]
        [Description("Node ID (descriptor) of a type definition.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UANodeDescriptor))]
        public UANodeDescriptor TypeId
        {
            get
            {
                return _typeId;
            }
            set
            {
                _typeId = value;
            }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the
        /// current object.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the specified <see cref="Object"/> is equal to the
        /// current object; otherwise, <c>false</c>.
        /// </returns>
        /// <param name="obj">The <see cref="Object"/> to compare with the current object.</param>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact runtime type check is used, so an object of any other type is never equal,
            // even one that shares the same base class.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAAttributeOperand)obj);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UAAttributeOperand other)
        {
            // With a null argument this resolves to operator ==, which calls object.Equals and
            // returns false without recursing back here.
            if (other == null)
                return false;

            // TypeId and AttributeId are compared by value, and RelativePath element by element.
            // Two operands with equal contents in distinct collection instances are therefore
            // equal.
            return TypeId == other.TypeId
                && AliasName == other.AliasName
                && RelativePath.SequenceEqual(other.RelativePath)
                && AttributeId == other.AttributeId
                && IndexRangeList.Equals(other.IndexRangeList);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap silently even if the project enables
            // overflow checking, so hashing never throws.
            unchecked
            {
                var result = 0;
                // The fields are folded in the same order that Equals compares them, each step
                // multiplying by 397 and then XOR-ing. Only the first step starts from 0, so the
                // first term is just TypeId's hash.
                result = (result * 397) ^ TypeId.GetHashCode();
                result = (result * 397) ^ AliasName.GetHashCode();
                // The path is hashed over its elements to match the SequenceEqual comparison in
                // Equals, so equal paths in different collection instances give the same hash.
                result = (result * 397) ^ RelativePath.HashCodeOfElements();
                // The enum's underlying number is used. Changing the numbering of the attribute
                // ids changes the hashes.
                result = (result * 397) ^ (int)AttributeId;
                result = (result * 397) ^ IndexRangeList.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Returns the string that represents the descriptor.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the class instance.
        /// </returns>
        public override string ToString()
        {
            // Invariant culture keeps the text identical on every machine. AliasName and
            // IndexRangeList are left out, so operands that differ only in those fields print the
            // same.
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}, {2}", TypeId, RelativePath, AttributeId);
        }

        /// <summary>
        /// Creates a new instance of the <see cref="UAAttributeOperand"/> class that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new instance of the <see cref="UAAttributeOperand"/> class that is a copy of the current instance.
        /// </returns>
        public override object Clone() => DeepClone();

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param><param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param><exception cref="T:System.ArgumentNullException">The <paramref name="info"/> parameter is a null reference (Nothing in Visual Basic).</exception><PermissionSet><IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="*AllFiles*" PathDiscovery="*AllFiles*"/><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter"/></PermissionSet>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));
            // The base data is written first, so that the base part of the stream is the same as
            // for other operand kinds.
            base.GetObjectData(info, context);
            // Member names come from nameof. Renaming a property therefore changes the binary
            // stream and breaks reading data written before the rename.
            info.AddValue(nameof(TypeId), TypeId);
            info.AddValue(nameof(AliasName), AliasName);
            info.AddValue(nameof(RelativePath), RelativePath);
            info.AddValue(nameof(AttributeId), AttributeId);
            info.AddValue(nameof(IndexRangeList), IndexRangeList);
        }

        #endregion
        #region _UAAttributeOperand Implementation

        string _UAAttributeOperand.DisplayString => ToString();

        object _UAAttributeOperand.Clone() => DeepClone();

        string _UAAttributeOperand.AliasName
        {
            get { return AliasName; }
            // COM and script clients may pass null. Mapping it to an empty string keeps the
            // AliasName setter from throwing.
            set { AliasName = value ?? ""; }
        }

        Type _UAAttributeOperand.GetType() => GetType();

        #endregion
        #region Protected Methods

        /// <summary>
        /// Reads element content from the XML reader. 
        /// </summary>
        /// <param name="reader"></param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Elements are read in the same order WriteXmlElement writes them, and the base
            // content comes first. Reordering either method without the other breaks
            // round-tripping.
            base.ReadXmlElement(reader);
            // A missing element yields a fresh default, so documents that leave out default-valued
            // elements read back as equal objects.
            TypeId = reader.DeserializeWithDefault<UANodeDescriptor>("TypeId", XmlNs, DefaultTypeId);
            AliasName = reader.ReadElementContentAsStringWithDefault("AliasName", XmlNs, DefaultAliasName);
            RelativePath = reader.DeserializeWithDefault<UABrowsePathElementCollection>("RelativePath", XmlNs, DefaultRelativePath);
            AttributeId = reader.ReadElementContentAsEnumWithDefault<UAAttributeId>("AttributeId", XmlNs, DefaultAttributeId);
            IndexRangeList = reader.DeserializeWithDefault<UAIndexRangeList>("IndexRangeList", XmlNs, DefaultIndexRangeList);
        }

        /// <summary>
        /// Writes element content to the XML writer.
        /// </summary>
        /// <param name="writer"></param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The With-Default writers can omit a value that equals its default. The reader makes
            // up for any omitted element by supplying the same default.
            writer.SerializeWithDefault("TypeId", XmlNs, TypeId, DefaultTypeId);
            writer.WriteElementStringWithDefault("AliasName", XmlNs, AliasName, DefaultAliasName);
            writer.SerializeWithDefault("RelativePath", XmlNs, RelativePath, DefaultRelativePath);
            // AttributeId is written in its enum form and read back with the matching enum reader.
            // Renaming an enum member breaks documents that contain it.
            writer.WriteElementStringAsEnumWithDefault("AttributeId", XmlNs, AttributeId, DefaultAttributeId);
            writer.SerializeWithDefault("IndexRangeList", XmlNs, IndexRangeList, DefaultIndexRangeList);
        }
        #endregion
        #region Private Properties

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // All elements of this class share one filter namespace. Reading and writing must
                // use the same value, or no element will be found.
                return UAAddressSpaceConstants.Filter2ClassicNamespaceUri;
            }
        }

        #endregion
        #region Private Methods

        [NotNull]
        private UAAttributeOperand DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAAttributeOperand>();
            // The copy constructor builds new descriptor, path and range list objects, so the
            // clone shares no mutable state with its source.
            return new UAAttributeOperand(this);
        }

        [NotNull]
        private string MakeArgumentString()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // The format string is chosen by the Attribute kind. It receives the attribute id as a
            // number and then the index range list, so the result depends on that list's ToString.
            return string.Format(
                Constants.ArgumentStringRepresentations[(int)UAFilterOperandArgumentKind.Attribute],
                (int)AttributeId, IndexRangeList);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These invariants require every reference field to be non-null after each public
            // member runs. Constructors, setters and the deserializing hook all keep to this.
            Contract.Invariant(_aliasName != null);
            Contract.Invariant(_indexRangeList != null);
            Contract.Invariant(_relativePath != null);
            Contract.Invariant(_typeId != null);
        }

        #endregion
        #region Private Methods - Serialization

        /// <summary>
        /// Initializes any fields to their default values prior to deserialization.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializingMethod(StreamingContext context)
        {
            // This runs before the serializer assigns any member. Because the last four fields are
            // optional, data that lacks them leaves these defaults in place instead of nulls,
            // which keeps the non-null invariants true.
            _aliasName = DefaultAliasName;
            _attributeId = DefaultAttributeId;
            _indexRangeList = DefaultIndexRangeList;
            _relativePath = DefaultRelativePath;
            // Each default getter returns a new instance, so every field gets its own object and
            // no two operands share a mutable collection or descriptor after deserialization.
            _typeId = DefaultTypeId;
        }

        private void ResetRelativePath()
        {
            // A new default collection is assigned instead of clearing the current one, so any
            // other holder of the old collection keeps its contents.
            RelativePath = DefaultRelativePath;
        }

        private bool ShouldSerializeRelativePath()
        {
            // The current path is compared element by element with a newly built empty default.
            return !RelativePath.SequenceEqual(DefaultRelativePath);
        }

        private void ResetTypeId()
        {
            TypeId = DefaultTypeId;
        }

        private bool ShouldSerializeTypeId()
        {
            return TypeId != DefaultTypeId;
        }

        private void ResetIndexRangeList()
        {
            IndexRangeList = DefaultIndexRangeList;
        }

        private bool ShouldSerializeIndexRangeList()
        {
            return IndexRangeList != DefaultIndexRangeList;
        }

        #endregion
        #region Private Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _aliasName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [OptionalField]
        private UAAttributeId _attributeId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [OptionalField]
        private UAIndexRangeList _indexRangeList;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [OptionalField]
        private UABrowsePathElementCollection _relativePath;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [OptionalField]
        private UANodeDescriptor _typeId;

        #endregion
    }
}
