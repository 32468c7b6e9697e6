/*
 * Represents a filter operand that picks an attribute of a node reached from a type definition by
 * a simple path of qualified names, with optional array index ranges. Four mutable values (type,
 * path, attribute and index ranges) are set through a chain of constructors that ends in the
 * four-argument one, and equality, hashing, text output and every serializer read those same four
 * values. The static Default properties build fresh objects on each call. Those defaults feed the
 * constructors, the deserialization reset, XML reading and writing, and the designer
 * Reset/ShouldSerialize pairs. Binary, data contract and XML serialization paths exist side by
 * side.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.AddressSpace.Extensions;

namespace BriviNex.EasyOpc.UA.Filtering
{
    /// <summary>
    /// An operand consisting of an attribute of a node in a type, with optional simple relative path, and no alias
    /// </summary>
    [Serializable]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
        "CA2239:ProvideDeserializationMethodsForOptionalFields")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof (ComTypes._UASimpleAttributeOperand))]
    [BaseLib.Testing.InstancesAttribute("BriviNex.EasyOpcFactory.UA.Filtering.UASimpleAttributeOperandInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Interoperability",
        "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.ComponentModel.TypeConverter(typeof (System.ComponentModel.ExpandableObjectConverter))]
    [System.Runtime.InteropServices.Guid("6759FEE2-9F5D-4B48-B0C8-B863BACDBFDF")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.CLSCompliant(true)]
    [BaseLib.Annotations.DesignableAttribute]
    [System.ComponentModel.Description(
        "An operand consisting of an attribute of a node in a type, with optional simple relative path, and no alias.")]
    public sealed class UASimpleAttributeOperand : UAFilterOperand, ComTypes._UASimpleAttributeOperand
    {
        // Declared default for ArgumentString, which the component model reads through that
        // property's DefaultValue attribute.
        public const string DefaultAsString = "";
        // Attribute used when none is given. The parameterless and two-argument constructors, the
        // deserialization reset, XML reading and writing, and the short form of ToString all use
        // Value.
        public const UAAttributeId DefaultAttributeId = UAAttributeId.Value;

        // Enum field, so it can never be null and needs no invariant. The setter stores any value
        // without a range check.
        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [OptionalField]
        private UAAttributeId _attributeId;

        // Index ranges for array dimensions. They must stay non-null per ObjectInvariant, and they
        // take part in equality, hashing and ArgumentString but not in ToString.
        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [OptionalField]
        [NotNull]
        private UAIndexRangeList _indexRangeList;

        // Simple relative path starting from the type. Equals compares it element by element, so
        // two distinct collections holding the same names in the same order count as equal.
        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [OptionalField]
        [NotNull]
        private AddressSpace.UAQualifiedNameCollection _qualifiedNames;

        // Type definition the path starts from; its IsNull alone decides this operand's IsNull.
        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [OptionalField]
        [NotNull]
        private UANodeDescriptor _typeId;

        /// <summary>
        /// Initializes a new instance of the <see cref="UASimpleAttributeOperand"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASimpleAttributeOperand()
            : this(DefaultTypeId, DefaultQualifiedNames, UAAttributeId.Value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UASimpleAttributeOperand" /> class.
        /// </summary>
        /// <param name="typeId">The type identifier.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASimpleAttributeOperand([NotNull] UANodeDescriptor typeId)
            : this(typeId, DefaultQualifiedNames, UAAttributeId.NodeId)
        {
            // Chains with a fresh default path and the NodeId attribute, whereas the parameterless
            // and two-argument overloads choose Value. By the time this check runs, typeId has
            // already passed the same check in the four-argument constructor.
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(typeId, "typeId");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UASimpleAttributeOperand" /> class.
        /// </summary>
        /// <param name="typeId">The type identifier.</param>
        /// <param name="qualifiedNames">The qualified names.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASimpleAttributeOperand([NotNull] UANodeDescriptor typeId,
            [NotNull] AddressSpace.UAQualifiedNameCollection qualifiedNames)
            : this(typeId, qualifiedNames, UAAttributeId.Value)
        {
            // Delegates with the Value attribute and, through the next overload, a fresh default
            // index range list.
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(typeId, "typeId");
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(qualifiedNames, "qualifiedNames");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UASimpleAttributeOperand" /> class.
        /// </summary>
        /// <param name="typeId">The type identifier.</param>
        /// <param name="qualifiedNames">The qualified names.</param>
        /// <param name="attributeId">The attribute identifier.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASimpleAttributeOperand([NotNull] UANodeDescriptor typeId,
            [NotNull] AddressSpace.UAQualifiedNameCollection qualifiedNames,
            UAAttributeId attributeId)
            : this(typeId, qualifiedNames, attributeId, DefaultIndexRangeList)
        {
            // Adds a fresh default index range list. Both checks repeat those of the four-argument
            // constructor, which has already run.
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(typeId, "typeId");
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(qualifiedNames, "qualifiedNames");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UASimpleAttributeOperand" /> class.
        /// </summary>
        /// <param name="typeId">The type identifier.</param>
        /// <param name="qualifiedNames">The qualified names.</param>
        /// <param name="attributeId">The attribute identifier.</param>
        /// <param name="indexRangeList">List of index ranges.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
            "CA1002:DoNotExposeGenericLists")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASimpleAttributeOperand([NotNull] UANodeDescriptor typeId,
            [NotNull] AddressSpace.UAQualifiedNameCollection qualifiedNames,
            UAAttributeId attributeId,
            [NotNull] UAIndexRangeList indexRangeList)
        {
            // Every other public constructor ends here. The three reference arguments are checked
            // before any field is assigned, which establishes the non-null invariant. They are
            // then stored by reference rather than copied, so the caller's objects stay shared
            // with this operand.
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(typeId, "typeId");
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(qualifiedNames, "qualifiedNames");
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            _typeId = typeId;
            _qualifiedNames = qualifiedNames;
            _attributeId = attributeId;
            _indexRangeList = indexRangeList;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UASimpleAttributeOperand" /> class.
        /// </summary>
        /// <param name="simpleAttributeOperand">The simple attribute operand.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
            "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UASimpleAttributeOperand([NotNull] UASimpleAttributeOperand simpleAttributeOperand)
            : this(
                new UANodeDescriptor(simpleAttributeOperand.TypeId),
                new AddressSpace.UAQualifiedNameCollection(simpleAttributeOperand.QualifiedNames),
                simpleAttributeOperand.AttributeId,
                new UAIndexRangeList(simpleAttributeOperand.IndexRangeList))
        {
            // Passes copies made by the copy constructors of the type descriptor, path collection
            // and index range list, so the new operand shares none of those objects with its
            // source. The attribute is an enum and is copied by value.
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(simpleAttributeOperand, "simpleAttributeOperand");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UASimpleAttributeOperand"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private UASimpleAttributeOperand([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Gets the default index range list.
        /// </summary>
        /// <value>
        /// The default index range list.
        /// </value>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
            "CA1002:DoNotExposeGenericLists")]
        public static UAIndexRangeList DefaultIndexRangeList
        {
            get
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UAIndexRangeList>();
                // Builds a new list on every read. A caller that mutates the list it received
                // therefore never changes the default seen by other callers or by other operands.
                return new UAIndexRangeList();
            }
        }


        /// <summary>
        /// Gets the default qualified names.
        /// </summary>
        /// <value>
        /// The default qualified names.
        /// </value>
        [NotNull]
        public static AddressSpace.UAQualifiedNameCollection DefaultQualifiedNames
        {
            get
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<AddressSpace.UAQualifiedNameCollection>();
                // A new collection on every call, so operands built without an explicit path never
                // share one path object.
                return new AddressSpace.UAQualifiedNameCollection();
            }
        }


        /// <summary>
        /// Gets the default type identifier.
        /// </summary>
        /// <value>
        /// The default type identifier.
        /// </value>
        [NotNull]
        public static UANodeDescriptor DefaultTypeId
        {
            get
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
                // A new descriptor on every call, so each defaulted operand owns its own type
                // descriptor.
                return new UANodeDescriptor();
            }
        }

        /// <summary>
        /// Gets a simple attribute operand whose <see cref="IsNull"/> property is true.
        /// </summary>
        /// <value>The null value.</value>
        [NotNull]
        public static UASimpleAttributeOperand Null
        {
            get
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UASimpleAttributeOperand>();
                // Built by the parameterless constructor on each read, so it is a separate object
                // every time. Compare it with == or Equals, which compare contents, and not by
                // reference.
                return new UASimpleAttributeOperand();
            }
        }

        /// <summary>
        /// Indicates whether two operands are equal.
        /// </summary>
        /// <returns><b>true</b> if both simple attribute operands are equal; otherwise, <b>false</b>.</returns>
        /// <param name="left">
        /// A simple attribute operand.
        /// </param>
        /// <param name="right">
        /// A simple attribute operand.
        /// </param>
        public static bool operator ==([CanBeNull] UASimpleAttributeOperand left,
            [CanBeNull] UASimpleAttributeOperand right)
        {
            // ReSharper disable RedundantNameQualifier
            return object.Equals(left, right);
            // ReSharper restore RedundantNameQualifier
        }

        /// <summary>
        /// Indicates whether two operands are unequal.
        /// </summary>
        /// <returns><b>true</b> if the simple attribute operands are unequal; otherwise, <b>false</b>.</returns>
        /// <param name="left">
        /// A simple attribute operand.
        /// </param>
        /// <param name="right">
        /// A simple attribute operand.
        /// </param>
        public static bool operator !=([CanBeNull] UASimpleAttributeOperand left,
            [CanBeNull] UASimpleAttributeOperand right)
        {
            // ReSharper disable RedundantNameQualifier
            return !object.Equals(left, right);
            // ReSharper restore RedundantNameQualifier
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(DefaultAsString)]
        [System.ComponentModel.Description("The simple attribute operand in form of an argument string.")]
        [XmlIgnore]
        public string ArgumentString
        {
            // Computed from the current four values on every read and never cached, so it always
            // reflects later property changes.
            get { return MakeArgumentString(); }
        }

        // The setter stores any enum value, including one outside the defined members.
        // RefreshProperties.All makes a property grid reread every property after a change.
        [System.ComponentModel.Category("Object")]
        [BaseLib.Testing.PropertyBehaviorAttribute(true)]
        [DataMember]
        [System.ComponentModel.DefaultValue(DefaultAttributeId)]
        [System.ComponentModel.Description("Attribute Id. Identifies an attribute of a node.")]
        [BaseLib.Testing.ValidValuesAttribute(typeof (UAAttributeId))]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        public UAAttributeId AttributeId
        {
            get { return _attributeId; }
            set { _attributeId = value; }
        }

        // The setter keeps the caller's list itself, so later edits to that list change this
        // operand's equality, hash and ArgumentString.
        [System.ComponentModel.Category("Object")]
        [BaseLib.Testing.PropertyBehaviorAttribute(true)]
        [BaseLib.Testing.InvalidValue(null, typeof (ArgumentNullException))]
        [DataMember]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Description("List of index ranges for individual array dimensions.")]
        [BaseLib.Testing.ValidValuesAttribute(typeof (UAIndexRangeList))]
        [BaseLib.Testing.ValidValuesAttribute(
            "BriviNex.EasyOpcFactory.UA.UAIndexRangeListInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        public UAIndexRangeList IndexRangeList
        {
            get { return _indexRangeList; }
            set { _indexRangeList = value; }
        }

        [System.ComponentModel.Category("Classification")]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Description("Determines whether the simple attribute operand is null, i.e. specifies no type ID.")]
        [XmlIgnore]
        public bool IsNull
        {
            // Depends only on TypeId: an operand with a path, attribute or index ranges still
            // reports IsNull whenever its type descriptor does.
            get { return TypeId.IsNull; }
        }

        // Stored by reference like IndexRangeList. Equals and GetHashCode read its elements, so
        // mutating the collection changes both results.
        [BaseLib.Testing.PropertyBehaviorAttribute(true)]
        [BaseLib.Testing.InvalidValue(null, typeof (ArgumentNullException))]
        [DataMember]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("A simple relative path to a node.")]
        [BaseLib.Testing.ValidValuesAttribute(typeof (AddressSpace.UAQualifiedNameCollection))]
        [BaseLib.Testing.ValidValuesAttribute(
            "BriviNex.EasyOpcFactory.UA.AddressSpace.UAQualifiedNameCollectionInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        public AddressSpace.UAQualifiedNameCollection QualifiedNames
        {
            get { return _qualifiedNames; }
            set { _qualifiedNames = value; }
        }

        // Stored by reference. IsNull, equality, hashing, ToString and ArgumentString all read it.
        [BaseLib.Testing.PropertyBehaviorAttribute(true)]
        [BaseLib.Testing.InvalidValue(null, typeof (ArgumentNullException))]
        [DataMember]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Description("Node ID (descriptor) of a type definition.")]
        [BaseLib.Testing.ValidValuesAttribute(typeof (UANodeDescriptor))]
        [BaseLib.Testing.ValidValuesAttribute(
            "BriviNex.EasyOpcFactory.UA.UANodeDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        public UANodeDescriptor TypeId
        {
            get { return _typeId; }
            set { _typeId = value; }
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <b>false</b>.
        /// </returns>
        /// <param name="obj">The <see cref="System.Object" />. to compare to this instance.</param>
        public override bool Equals(object obj)
        {
            // An instance never equals null.
            if (obj == null)
                return false;
            // Here obj is typed object, so this is a reference identity test, not the class's
            // overloaded operator. The same instance returns true at once.
            if (this == obj)
                return true;
            // Requires an exact runtime type match; since the class is sealed, only objects of
            // other types are rejected here.
            if (obj.GetType() != this.GetType())
                return false;
            // Hands the cast object to the typed overload, which compares contents.
            return Equals((UASimpleAttributeOperand) obj);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UASimpleAttributeOperand" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns><b>true</b> if the specified <see cref="UASimpleAttributeOperand" /> is equal to this instance; otherwise, <b>false</b>.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UASimpleAttributeOperand other)
        {
            // This == resolves to the class operator, which calls object.Equals(other, null). That
            // returns true only when other is null and never calls back into this method. The four
            // parts are then compared: the type descriptor and index range list by their own
            // equality, and the path by SequenceEqual, where order matters, so a path A, B differs
            // from B, A.
            if (other == null)
                return false;
            // ReSharper disable RedundantNameQualifier
            return (TypeId == other.TypeId) &&
                QualifiedNames.SequenceEqual(other.QualifiedNames) &&
                (AttributeId == other.AttributeId) &&
                IndexRangeList.Equals(other.IndexRangeList);
            // ReSharper restore RedundantNameQualifier
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            unchecked
            {
                // Starts at 0, then folds in each part by multiplying the running value by 397 and
                // XOR-ing in the part's hash. With part hashes 1, 2, 3 and 4, the running value
                // goes 1, 399, 158400, 62884804. unchecked lets the multiplication wrap instead of
                // throwing.
                int hashCode = 0;
                hashCode = (hashCode * 397) ^ TypeId.GetHashCode();
                // Hashes the path's elements rather than the collection object, matching
                // SequenceEqual in Equals, so equal paths give equal hashes.
                hashCode = (hashCode * 397) ^ QualifiedNames.HashCodeOfElements();
                hashCode = (hashCode * 397) ^ (int) AttributeId;
                // All four inputs are mutable, so an operand changed after being added to a
                // hash-based collection then hashes differently there.
                hashCode = (hashCode * 397) ^ IndexRangeList.GetHashCode();
                return hashCode;
            }
            // ReSharper restore NonReadonlyMemberInGetHashCode
        }


        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The Value attribute is left out of the text. With placeholders, a type T and path P
            // print as TP for Value and as TP, NodeId for NodeId. Index ranges never appear here,
            // unlike in ArgumentString.
            string formatString = AttributeId == UAAttributeId.Value ? "{0}{1}" : "{0}{1}, {2}";
            // Passing the invariant culture keeps this formatting independent of the current
            // culture.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                formatString,
                TypeId,
                QualifiedNames.Format(),
                AttributeId);
        }

        // ISerializable implementation.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Security.SecurityCritical]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Fails on a null info before the base type writes anything.
            BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, "info");

            // Base members are written first. The four values follow under fixed names, and any
            // code reading this data must use those exact names.
            base.GetObjectData(info, context);
            info.AddValue("TypeId", TypeId);
            info.AddValue("QualifiedNames", QualifiedNames);
            info.AddValue("AttributeId", AttributeId);
            info.AddValue("IndexRangeList", IndexRangeList);
        }

        /* Implementation of ICloneable */
        
        public override object Clone()
        {
            // Returns the result of DeepClone, typed as object to match the overridden signature.
            return DeepClone();
        }

        /* Implementation of ComTypes._UASimpleAttributeOperand. */

        string ComTypes._UASimpleAttributeOperand.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>A deep copy of this object.</returns>
        [NotNull]
        private UASimpleAttributeOperand DeepClone()
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<UASimpleAttributeOperand>();
            // Delegates to the base type's CloneHelper and casts the result. The cast throws
            // InvalidCastException if the helper returns an object of another type.
            return (UASimpleAttributeOperand) CloneHelper();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // Reads in exactly the order WriteXmlElement writes (base elements, then TypeId,
            // QualifiedNames, AttributeId, IndexRangeList), since an XmlReader moves forward only.
            // Each call is given the same default that its writer counterpart is given.
            base.ReadXmlElement(reader);
            TypeId = reader.DeserializeWithDefault<UANodeDescriptor>("TypeId", XmlNs, DefaultTypeId);
            QualifiedNames = reader.DeserializeWithDefault<AddressSpace.UAQualifiedNameCollection>("QualifiedNames", XmlNs, DefaultQualifiedNames);
            AttributeId = reader.ReadElementContentAsEnumWithDefault<UAAttributeId>("AttributeId", XmlNs, UAAttributeId.Value);
            IndexRangeList = reader.DeserializeWithDefault<UAIndexRangeList>("IndexRangeList", XmlNs, DefaultIndexRangeList);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            // Each Serialize call passes the same default that ReadXmlElement passes for that
            // element, so a default changed here must also be changed there.
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault("TypeId", XmlNs, TypeId, DefaultTypeId);
            writer.SerializeWithDefault("QualifiedNames", XmlNs, QualifiedNames, DefaultQualifiedNames);
            writer.WriteElementStringAsEnumWithDefault("AttributeId", XmlNs, AttributeId, UAAttributeId.Value);
            writer.SerializeWithDefault("IndexRangeList", XmlNs, IndexRangeList, DefaultIndexRangeList);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
                // All elements of this class share the filter operand namespace.
                return UAFilteringXmlNs.FilterOperand;
            }
        }

        [NotNull]
        private string MakeArgumentString()
        {
            BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
            // Assembles a UAUniversalOperand from the same four parts, including the index ranges
            // that ToString leaves out, and returns that operand's text.
            return new UAUniversalOperand(TypeId, QualifiedNames, AttributeId, IndexRangeList)
                .ToString();
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code Contracts invariant: the three reference fields must never be null. The
            // constructors establish it through their argument checks, and OnDeserializingMethod
            // re-establishes it before deserialization fills in data.
            System.Diagnostics.Contracts.Contract.Invariant(_indexRangeList != null);
            System.Diagnostics.Contracts.Contract.Invariant(_qualifiedNames != null);
            System.Diagnostics.Contracts.Contract.Invariant(_typeId != null);
        }

        [System.Runtime.Serialization.OnDeserializing]
        private void OnDeserializingMethod(StreamingContext context)
        {
            // Runs before a deserializer assigns serialized members, so a member missing from the
            // data keeps these defaults rather than null. That keeps the invariant true, and the
            // values match those of the parameterless constructor.
            _attributeId = UAAttributeId.Value;
            _indexRangeList = DefaultIndexRangeList;
            _qualifiedNames = DefaultQualifiedNames;
            _typeId = DefaultTypeId;
        }

        private void ResetIndexRangeList()
        {
            // The ResetX and ShouldSerializeX methods are found by name under
            // System.ComponentModel conventions. Designers and property grids use them to reset a
            // property and to decide whether to persist it, so they have no direct callers here.
            IndexRangeList = DefaultIndexRangeList;
        }

        private bool ShouldSerializeIndexRangeList()
        {
            // The index range list is persisted only when it differs from a newly built default
            // list.
            return IndexRangeList != DefaultIndexRangeList;
        }

        private void ResetQualifiedNames()
        {
            QualifiedNames = DefaultQualifiedNames;
        }

        private bool ShouldSerializeQualifiedNames()
        {
            // SequenceEqual compares names one by one, so a different collection instance with
            // default contents is treated as default and not persisted.
            bool result = !QualifiedNames.SequenceEqual(DefaultQualifiedNames);
            return result;
        }

        private void ResetTypeId()
        {
            TypeId = DefaultTypeId;
        }

        private bool ShouldSerializeTypeId()
        {
            // The type descriptor is persisted only when it differs from a newly built default
            // descriptor.
            return TypeId != DefaultTypeId;
        }

        Type ComTypes._UASimpleAttributeOperand.GetType()
        {
            // Exposes the runtime type to COM clients through the interface's own GetType member.
            return base.GetType();
        }
    }
}
