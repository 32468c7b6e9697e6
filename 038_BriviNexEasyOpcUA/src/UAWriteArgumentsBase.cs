using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Extensions;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Represents arguments for an attribute-based write operation.
    /// </summary>
    [Serializable]
    public abstract class UAWriteArgumentsBase :
        UAAttributeArguments
    {
        /// <summary>
        /// Specifies the value that is the default attribute type. This field is constant.
        /// </summary>
        public const Type DefaultAttributeType = null;

        /// <summary>
        /// Specifies the value that is the value type (if not transported as XmlValue). This field is constant.
        /// </summary>
        public const Type DefaultValueType = null;

        /// <summary>
        /// Specifies the value that is the value type code (if not transported as XmlValue). This field is constant.
        /// </summary>
        public const TypeCode DefaultValueTypeCode = TypeCode.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>

        protected UAWriteArgumentsBase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>
        /// <param name="operationArguments">Operation arguments. Cannot be <b>null</b>.</param>

        protected UAWriteArgumentsBase(
            [NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            // The base constructor runs before this check, so the base sees the argument first;
            // the check only restates the non-null rule for this layer's contract.
            ContractUtils.RequiresNotNull(operationArguments, "operationArguments");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>
        /// <param name="attributeArguments">Node attribute arguments to copy. Cannot be <b>null</b>.</param>

        protected UAWriteArgumentsBase(
            [NotNull] UAAttributeArguments attributeArguments)
            : base(attributeArguments)
        {
            ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>
        /// <param name="attributeArguments">Node attribute arguments to copy. Cannot be <b>null</b>.</param>
        /// <param name="valueType">Type that should be used to transport the value.</param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteArgumentsBase(
            [NotNull] UAAttributeArguments attributeArguments,
            [CanBeNull] Type valueType)
            : base(attributeArguments)
        {
            // The valueType argument is assigned to ValueType after the argument check.
            ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
            ValueType = valueType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor. Cannot be <b>null</b>.</param>
        /// <param name="nodeDescriptor">Node descriptor. Cannot be <b>null</b>.</param>

        protected UAWriteArgumentsBase(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
            : base(endpointDescriptor, nodeDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor. Cannot be <b>null</b>.</param>
        /// <param name="nodeDescriptor">Node descriptor. Cannot be <b>null</b>.</param>
        /// <param name="valueType">Type that should be used to transport the value.</param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteArgumentsBase(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [CanBeNull] Type valueType)
            : base(endpointDescriptor, nodeDescriptor)
        {
            // As with the other overloads, both descriptors must be non-null. The base constructor
            // has already received them before this check runs.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ValueType = valueType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor. Cannot be <b>null</b>.</param>
        /// <param name="nodeDescriptor">Node descriptor. Cannot be <b>null</b>.</param>
        /// <param name="valueTypeCode">Type code that should be used to transport the value.</param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteArgumentsBase(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            TypeCode valueTypeCode)
            : base(endpointDescriptor, nodeDescriptor)
        {
            // The valueTypeCode argument is applied through ValueTypeCode after the argument checks.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ValueTypeCode = valueTypeCode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor. Cannot be <b>null</b>.</param>
        /// <param name="nodeDescriptor">Node descriptor. Cannot be <b>null</b>.</param>
        /// <param name="attributeId">Attribute ID.</param>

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
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor. Cannot be <b>null</b>.</param>
        /// <param name="nodeDescriptor">Node descriptor. Cannot be <b>null</b>.</param>
        /// <param name="indexRangeList">Index-range list.</param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        protected UAWriteArgumentsBase(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAIndexRangeList indexRangeList)
            : base(endpointDescriptor, nodeDescriptor, indexRangeList)
        {
            // All three arguments are required. An empty index-range list passes this check; only
            // a null one fails.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor. Cannot be <b>null</b>.</param>
        /// <param name="nodeDescriptor">Node descriptor. Cannot be <b>null</b>.</param>
        /// <param name="indexRangeList">Index-range list.</param>
        /// <param name="valueType">Type that should be used to transport the value.</param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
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
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor. Cannot be <b>null</b>.</param>
        /// <param name="nodeDescriptor">Node descriptor. Cannot be <b>null</b>.</param>
        /// <param name="attributeId">Attribute ID.</param>
        /// <param name="indexRangeList">Index-range list.</param>

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        protected UAWriteArgumentsBase(
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            UAAttributeId attributeId,
            [NotNull] UAIndexRangeList indexRangeList)
            : base(
                endpointDescriptor, nodeDescriptor, attributeId, indexRangeList)
        {
            // The attribute ID is a value type, so it needs no null check; only the reference
            // arguments are verified.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>
        /// <param name="nodeArguments">Node arguments to copy. Cannot be <b>null</b>.</param>

        protected UAWriteArgumentsBase(
            [NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>
        /// <param name="nodeArguments">Node arguments to copy. Cannot be <b>null</b>.</param>
        /// <param name="valueType">Type that should be used to transport the value.</param>

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteArgumentsBase(
            [NotNull] UANodeArguments nodeArguments,
            [CanBeNull] Type valueType)
            : base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            ValueType = valueType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>
        /// <param name="nodeArguments">Node arguments to copy. Cannot be <b>null</b>.</param>
        /// <param name="attributeId">Attribute ID.</param>

        protected UAWriteArgumentsBase(
            [NotNull] UANodeArguments nodeArguments,
            UAAttributeId attributeId)
            : base(nodeArguments, attributeId)
        {
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteArgumentsBase"/> class.
        /// </summary>
        /// <param name="writeArgumentsBase"><see cref="UAWriteArgumentsBase"/> to copy. Cannot be <b>null</b>.</param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAWriteArgumentsBase([NotNull] UAWriteArgumentsBase writeArgumentsBase)
            : base(writeArgumentsBase)
        {
            // Base state is copied by the base constructor; ValueType is copied by this
            // constructor body.
            ContractUtils.RequiresNotNull(writeArgumentsBase, "writeArgumentsBase");
            ValueType = writeArgumentsBase.ValueType;
        }

        /// <summary>
        /// Compares this instance to another object.
        /// </summary>
        /// <param name="left">An operand to the left of the operator.</param>
        /// <param name="right">An operand to the right of the operator.</param>
        /// <returns>True if the objects are the same.</returns>
        public static bool operator ==([CanBeNull] UAWriteArgumentsBase left, [CanBeNull] UAWriteArgumentsBase right)
        {
            // The static object.Equals returns true for two nulls and false for one null.
            // Otherwise it calls the virtual Equals, so == never dereferences a null operand.
            return Equals(left, right);
        }

        /// <summary>
        /// Compares this instance to another object and determines their inequality.
        /// </summary>
        /// <param name="left">An operand to the left of the operator.</param>
        /// <param name="right">An operand to the right of the operator.</param>
        /// <returns>True if the objects are different.</returns>

        public static bool operator !=([CanBeNull] UAWriteArgumentsBase left, [CanBeNull] UAWriteArgumentsBase right)
        {
            // This is defined as the exact negation of ==, so the two operators can never
            // disagree.
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets or sets the type that should be used when writing the selected attribute.
        /// </summary>
        /// <value>The type to use. Specify <b>null</b> if the default native type of the
        /// corresponding attribute shall be used.</value>
        /// <remarks>
        /// <para>
        /// Beware that this is an extension of the standard OPC-UA functionality.<br/>
        /// For some attribute types, the Write operation may not succeed, e.g., Historizing type is
        /// in fact Boolean.
        /// For values of the Value attribute, you may need to specify a different type than the native type, too.
        /// </para>
        /// </remarks>
        [DefaultValue(DefaultAttributeType)]
        [Description("Specifies the type that should be used when writing the selected attribute.")]
        [CanBeNull]
        public Type AttributeType
        {
            // The result depends on AttributeId. Changing AttributeId changes which source is
            // consulted, without any set being needed.
            get
            {
                // Only the Value attribute honours the user-chosen ValueType, which may be null.
                // Every other attribute gets the type fixed by its attribute ID, whatever
                // ValueType holds.
                if (AttributeId == UAAttributeId.Value)
                    return ValueType;
                else
                    return UAAttributeIdExtension.GetAttributeType(AttributeId);
            }
        }

        /// <summary>
        /// Gets or sets the type that should be used when writing the Value attribute.
        /// </summary>
        /// <value>The type to use. Specify <b>null</b> if the default native type of the Value attribute.</value>
        /// <remarks>
        /// <para>
        /// Beware that this is an extension of the standard OPC-UA functionality.
        /// The Write operation may not succeed without specifying a different type than the native type.
        /// </para>
        /// </remarks>
        [XmlIgnore]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(DefaultValueType)]
        [Description("Specifies the type that should be used when writing the Value attribute.")]
        [CanBeNull]
        public Type ValueType { get; set; }

        /// <summary>
        /// Gets or sets the full name of the type that should be used when writing the Value attribute.
        /// </summary>
        /// <value>The full type name to use. Specify <b>null</b> if the default native type of the Value attribute.</value>
        /// <remarks>
        /// <para>
        /// Beware that this is an extension of the standard OPC-UA functionality.
        /// The Write operation may not succeed without specifying a different type than the native type.
        /// </para>
        /// <para>
        /// This is a redundant representation of the type, useful when settings shall be serialized as text,
        /// e.g., to XML, because it is a native .NET type that is supported.
        /// </para>
        /// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [NotNull]
        public string ValueTypeFullName
        {
            get
            {
                // The getter never returns null. A missing ValueType is reported as the empty
                // string so that text serialization always has a value to write.
                ContractUtils.EnsuresNotNullResult<string>();
                // ValueType.FullName is the namespace-qualified name, without the assembly. For
                // example, System.Int32 yields "System.Int32".
                return (ValueType == null) ? "" : ValueType.FullName;
            }
            set
            {
                // Null is rejected, but the empty string is accepted and is the way to clear the
                // type. This round-trips with the getter, which yields "" for a null ValueType.
                ContractUtils.RequiresNotNull(value, "value");
                // Empty input clears ValueType to null. This mirrors the getter and is not treated
                // as a lookup failure.
                if (string.IsNullOrEmpty(value))
                    ValueType = null;
                else
                    ValueType = Type.GetType(value, false, true);
            }
        }

        /// <summary>
        /// Gets or sets the type code that should be used when writing the Value attribute.
        /// </summary>
        /// <value>The type to use. Specify <b>null</b> if the default native type of the Value attribute.</value>
        /// <remarks>
        /// Beware that this is an extension of the standard OPC-UA functionality.
        /// The Write operation may not succeed without specifying a different type than the native type.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(DefaultValueTypeCode)]
        [Description("Specifies the type code that should be used when writing the Value attribute.")]
        public TypeCode ValueTypeCode
        {
            get
            {
                // Type.GetTypeCode returns TypeCode.Empty for a null type, so an unset ValueType
                // reads back as DefaultValueTypeCode.
                var typeCode = Type.GetTypeCode(ValueType);
                return typeCode;
            }
            set
            {
                // The setter replaces ValueType, so this property and ValueTypeFullName always
                // describe the same single stored type.
                ValueType = TypeCodeUtilities.GetType(value);
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="UAWriteArgumentsBase"/> instance
        /// is equal to this instance.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>True if objects are considered equal; false otherwise.</returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal to an instance. This also keeps the GetType call
            // below from running on null.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The runtime types must match exactly, so an instance of a derived class never equals
            // a base-class instance, even with identical values.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            // The cast is safe after the exact type check above. The call selects the protected
            // typed overload, not this one.
            return Equals((UAWriteArgumentsBase) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so this computes (base * 397) ^ typeHash. A
            // null ValueType contributes 0. For example, a base hash of 1 and a type hash of 5
            // give 397 ^ 5 = 392. Overflow wraps around in unchecked arithmetic.
            return base.GetHashCode() * 397 ^ ((ValueType != null) ? ValueType.GetHashCode() : 0);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UAWriteArgumentsBase"/> instance
        /// is equal to this instance.
        /// </summary>
        /// <param name="other">Another instance to compare to.</param>
        /// <returns>True if objects are considered equal; false otherwise.</returns>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull]UAWriteArgumentsBase other)
        {
            // Callers reach this only after the null and type checks in Equals(object), so null
            // here breaks the precondition.
            ContractUtils.RequiresNotNull(other, "other");

            // Both the base-class state and ValueType must match. The static Equals treats two
            // null ValueTypes as equal, consistent with the hash treating null as 0.
            return base.Equals(other)
                && Equals(ValueType, other.ValueType);
        }
    }
}
