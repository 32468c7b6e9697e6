/*
 * Holds the arguments for writing one attribute of an OPC UA node, adding to the inherited
 * endpoint, node, attribute and index-range settings an optional target type for the written
 * value. The only stored state of its own is the type's full name string, and the ValueType,
 * ValueTypeCode and AttributeType properties are all computed from it on each access. That name
 * goes through every persistence path: the copy constructor, the equality and hash members, binary
 * serialization via the info constructor and GetObjectData, XML reading and writing, and the COM
 * interface. The concrete write-argument types derive from this abstract class and supply cloning.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;

// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.UA.OperationModel
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Base class for arguments needed to write into an OPC-UA server. Abstract.
    /// </summary>
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Serializable]
    [ComVisible(false)]
    [Description("Base class for arguments needed to write into an OPC-UA server. Abstract.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class UAWriteArgumentsBase : UAAttributeArguments, _UAWriteArgumentsBase
    {
        /// <summary>
        /// Default value for the <see cref="AttributeType"/> property.
        /// </summary>
        public const Type DefaultAttributeType = null;

        /// <summary>
        /// Default value for the <see cref="ValueType"/> property.
        /// </summary>
        public const Type DefaultValueType = null;

        /// <summary>
        /// Default value for the <see cref="ValueTypeCode"/> property.
        /// </summary>
        public const TypeCode DefaultValueTypeCode = TypeCode.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAWriteArgumentsBase()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        protected UAWriteArgumentsBase([NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            // This copies only what the base takes from a generic OperationArguments, so
            // ValueTypeFullName keeps its initial empty value even if the source is a
            // write-arguments object; the typed copy constructor further down is the one that
            // carries the name over.
            ContractUtils.RequiresNotNull(operationArguments, "operationArguments");
        }

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteArgumentsBase([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            // The key must match the one GetObjectData adds. A missing string value is turned into
            // empty because the ValueTypeFullName setter rejects null, and an empty name means no
            // explicit value type.
            ValueTypeFullName = info.GetString("ValueTypeFullName") ?? "";
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAWriteArgumentsBase([NotNull] UAAttributeArguments attributeArguments)
            : base(attributeArguments)
        {
            ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteArgumentsBase([NotNull] UAAttributeArguments attributeArguments, [CanBeNull] Type valueType)
            : base(attributeArguments)
        {
            ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
            // This goes through the ValueType setter, so only the full name is stored; a null type
            // leaves the name empty and selects automatic conversion.
            ValueType = valueType;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAWriteArgumentsBase(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
            : base(endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteArgumentsBase(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [CanBeNull] Type valueType)
            : base(endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ValueType = valueType;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteArgumentsBase(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            TypeCode valueTypeCode)
            : base(endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            // The type code is stored by converting it to a Type and then to that type's full name
            // through ValueTypeCode and ValueType, so nothing records it separately from
            // ValueTypeFullName.
            ValueTypeCode = valueTypeCode;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAWriteArgumentsBase(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId)
            : base(endpointDescriptor, nodeDescriptor, attributeId)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteArgumentsBase(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAIndexRangeList indexRangeList)
            : base(endpointDescriptor, nodeDescriptor, indexRangeList)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteArgumentsBase(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAIndexRangeList indexRangeList,
            [CanBeNull] Type valueType)
            : base(endpointDescriptor, nodeDescriptor, indexRangeList)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
            ValueType = valueType;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        protected UAWriteArgumentsBase(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId,
            [NotNull] UAIndexRangeList indexRangeList)
            : base(endpointDescriptor, nodeDescriptor, attributeId, indexRangeList)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAWriteArgumentsBase([NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteArgumentsBase([NotNull] UANodeArguments nodeArguments, [CanBeNull] Type valueType)
            : base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            ValueType = valueType;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAWriteArgumentsBase([NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId)
            : base(nodeArguments, attributeId)
        {
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteArgumentsBase([NotNull] UAWriteArgumentsBase writeArgumentsBase)
            : base(writeArgumentsBase)
        {
            ContractUtils.RequiresNotNull(writeArgumentsBase, "writeArgumentsBase");
            // Copying the name string, not the resolved Type, means an unresolvable name survives
            // the copy unchanged.
            ValueTypeFullName = writeArgumentsBase.ValueTypeFullName;
        }

        #region Equality members

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UAWriteArgumentsBase left, [CanBeNull] UAWriteArgumentsBase right)
        {
            // The static object.Equals handles two nulls as equal and one null as unequal before
            // it reaches the virtual Equals override.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UAWriteArgumentsBase left, [CanBeNull] UAWriteArgumentsBase right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Comparison. Overrides <see cref="OperationArguments.Equals(object)" />.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requiring exactly the same runtime type makes instances of two different derived
            // classes unequal even when all their shared settings match.
            if (obj.GetType() != this.GetType())
                return false;
            // The cast is safe here because the runtime types matched, and the protected overload
            // compares the inherited attribute settings and the value type name.
            return Equals((UAWriteArgumentsBase) obj);
        }

        /// <summary>
        /// Hash table support.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // The multiply-and-xor combination may overflow int, and unchecked makes it wrap
                // instead of throwing. The hash uses the resolved ValueType while equality
                // compares the name; equal names resolve the same way, so equal objects still hash
                // alike, and an empty name contributes 0.
                return (base.GetHashCode() * 397) ^ (this.ValueType?.GetHashCode() ?? 0);
            }
        }

        #endregion

        /// <summary>
        /// Equality support. Overrides <code>OperationArguments.Equals(OperationArguments other)</code>.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAWriteArgumentsBase other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // The cast selects the base class's equality for UAAttributeArguments rather than
            // recursing into this overload; name comparison is ordinal, so names differing only in
            // case are unequal.
            return 
                base.Equals((UAAttributeArguments) other) &&
                ValueTypeFullName == other.ValueTypeFullName;
        }

        /// <summary>
        /// Reading of an XML element. Should not be overridden (but cannot be sealed, because this instance is a base class to others).
        /// </summary>
        /// <param name="reader">The source from which the data is deserialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // The element is read after the base elements, mirroring the order WriteXmlElement
            // uses, and an empty string is the default value, matching what the writer passes.
            ValueTypeFullName = reader.ReadElementContentAsStringWithDefault("ValueTypeFullName", this.XmlNs, "");
        }

        /// <summary>
        /// Write of an XML element content. Should not be overridden (but cannot be sealed, because this instance is a base class to others).
        /// </summary>
        /// <param name="writer">The destination to which the object is serialized.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The same element name, namespace and empty default are used as in ReadXmlElement so
            // that a written document reads back to an equal object.
            writer.WriteElementStringWithDefault("ValueTypeFullName", this.XmlNs, ValueTypeFullName, "");
        }

        /// <summary>
        /// Indicates a desired data type for the output value. This is an internal property.
        /// </summary>
        [CanBeNull]
        internal UANodeId DataTypeId { get; set; }

        /// <summary>
        /// Indicates the expected shape of the output value. This is an internal property.
        /// </summary>
        internal int ValueRank { get; set; }

        #region Implementation of ComTypes._UAWriteArgumentsBase

        /// <summary>
        /// The COM caller gets the same text as ToString, which derived types may override.
        /// </summary>
        string _UAWriteArgumentsBase.DisplayString => ToString();

        void _UAWriteArgumentsBase.SetState(object state)
        {
            // SetState is exposed to COM callers by forwarding straight to the inherited
            // implementation.
            base.SetState(state);
        }

        string _UAWriteArgumentsBase.ValueTypeFullName
        {
            get { return ValueTypeFullName; }
            // COM clients may pass null, which is turned into the empty name here because the
            // public setter would throw on null.
            set { ValueTypeFullName = value ?? ""; }
        }

        #endregion

        /// <summary>
        /// Type to be used when writing the selected attribute. A value of <c>null</c>
        /// means that automatic conversion (based on the actual value being written) will be used.
        /// </summary>
        [DefaultValue(DefaultAttributeType)]
        [Description("Specifies the type that should be used when writing the selected attribute.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Type AttributeType
        {
            // Only the Value attribute uses the user-selected ValueType, which may be null for
            // automatic conversion. Every other attribute id gets the type its extension method
            // GetAttributeType associates with that attribute, so ValueType has no effect there.
            get { return AttributeId == UAAttributeId.Value ? ValueType : AttributeId.GetAttributeType(); }
        }

        /// <summary>
        /// Type to be used when writing the Value attribute. A value of <c>null</c>
        /// means that automatic conversion (based on the actual value being written) will be used.
        /// </summary>
        [DefaultValue(DefaultValueType)]
        [Description("Specifies the type that should be used when writing the Value attribute.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [PropertyBehavior(altersState: true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ValidValue((string)null)]
        [ValidValues("BriviNex.BaseLibFactory.TypeInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [XmlIgnore]
        [IgnoreDataMember]
        [RefreshProperties(RefreshProperties.All)]
        public Type ValueType
        {
            get
            {
                // An empty name yields null, meaning automatic conversion. A non-empty name that
                // cannot be resolved still yields typeof(object) rather than null, so a stored but
                // unknown type name is never mistaken for the automatic setting.
                return ValueTypeFullName.IsEmpty() ? null :
                    TypeUtilities.SafeGetType(this.ValueTypeFullName) ?? typeof(object);
            }
            // A type whose FullName is null, such as an open generic parameter, is stored as the
            // empty name, so reading ValueType back then returns null.
            set { ValueTypeFullName = value == null ? "" : (value.FullName ?? ""); }
        }

        /// <summary>
        /// Type full name to be used when writing the Value attribute. Empty if no conversion
        /// should be attempted.
        /// </summary>
        [Browsable(false)]
        [DefaultValue("")]
        [Description("The fully qualified name of the value type. Empty for automatic determination.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(altersState: true)]
        [ValidValue("")]
        [ValidValues("BriviNex.BaseLibFactory.TypeFullNameInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string ValueTypeFullName
        {
            [return: NotNull]
            get
            {
                // Callers can rely on a non-null result because the field starts as empty and the
                // setter refuses null.
                ContractUtils.EnsuresNotNullResult<string>();
                return _valueTypeFullName;
            }
            set
            {
                // Null is rejected here, and the empty string is the way to clear the type; the
                // COM setter and the deserialization paths coalesce null to empty before calling
                // this.
                ContractUtils.RequiresNotNull(value, "value");
                _valueTypeFullName = value;
            }
        }

        /// <summary>
        /// Type to be used when writing the Value attribute. <c>Empty</c> means that automatic conversion
        /// (based on the actual value being written) will be used.
        /// </summary>
        [DefaultValue(DefaultValueTypeCode)]
        [Description("Specifies the type code that should be used when writing the Value attribute.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [ValidValues(typeof(TypeCode))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [IgnoreDataMember]
        [PropertyBehavior(altersState: true)]
        [RefreshProperties(RefreshProperties.All)]
        public TypeCode ValueTypeCode
        {
            get
            {
                // The code is derived from ValueType on every read, so for an empty name it
                // reflects a null type, and for an unresolvable name it reflects typeof(object).
                var result = TypeCodeUtilities.FromType(ValueType);
                return result;
            }
            // Setting a type code replaces ValueTypeFullName with the full name of the mapped
            // type, discarding any more specific type name that was stored before.
            set { ValueType = TypeCodeUtilities.GetType(value); }
        }

        /// <summary>
        /// The xml namespace.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Every XML element this class reads or writes uses this one namespace, so the
                // reader and writer stay consistent.
                return XmlUtilities.BriviNexAlleRoNamespace;
            }
        }

        /// <summary>
        /// Clones this object.
        /// </summary>
        [SuppressMessage("BriviNex.Design", "CX1011:AbstractCloneInAbstractType")]
        public override object Clone()
        {
            // Any call that reaches this implementation throws, so cloning works only through
            // overrides in derived classes.
            throw new InvalidOperationException();
        }

        #region Implementation of _UAWriteArgumentsBase

        Type _UAWriteArgumentsBase.GetType()
        {
            // This returns the runtime type of the instance, which for this abstract class is
            // always some derived class.
            return base.GetType();
        }

        #endregion

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            // This is written under the same key the deserialization constructor reads, after the
            // base data, so both sides agree on the field name.
            info.AddValue("ValueTypeFullName", ValueTypeFullName);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The initializer below and the null-rejecting setter together keep this invariant
            // true for every instance.
            Contract.Invariant(_valueTypeFullName != null);
        }

        /// <summary>
        /// This backing field is the single source of truth for ValueType, ValueTypeCode and the
        /// Value case of AttributeType. The empty string is its default and means automatic
        /// conversion.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _valueTypeFullName = "";
    }
}
