namespace BriviNex.EasyOpc.UA.OperationModel;

#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
using StreamingContext = System.Runtime.Serialization.StreamingContext;
using SerializationException = System.Runtime.Serialization.SerializationException;
using InstancesAttribute = BriviNex.BaseLib.Testing.InstancesAttribute;
using ComVisibleAttribute = System.Runtime.InteropServices.ComVisibleAttribute;
using ClassInterfaceAttribute = System.Runtime.InteropServices.ClassInterfaceAttribute;
using ClassInterfaceType = System.Runtime.InteropServices.ClassInterfaceType;
using ComDefaultInterfaceAttribute = System.Runtime.InteropServices.ComDefaultInterfaceAttribute;
using GuidAttribute = System.Runtime.InteropServices.GuidAttribute;

#endregion

/// <summary>
/// Holds all arguments needed to write a value into an OPC-UA server.
/// </summary>
[Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAWriteValueArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Description("Holds all arguments needed to write a value into an OPC-UA server.")]
[DisplayName("OPC-UA Write Value Arguments"), CLSCompliant(true)]
[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(ComTypes._UAWriteValueArguments))]
[SerializableAttribute, Designable, TypeConverter(typeof(ExpandableObjectConverter)), Guid("17F223BC-DEE0-4657-9AC7-A94F56E6A29D")]
public class UAWriteValueArguments
: UAWriteArgumentsBase, ComTypes._UAWriteValueArguments
{
    #region Constructors
#pragma warning disable S3427
    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <remarks>
    /// Constructor for subclass instances.
    /// </remarks>
    [ThrowsNothing]
    public UAWriteValueArguments()
    {
    }
#pragma warning restore S3427

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="operationArguments">
    /// The other object to get the values from.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="operationArguments" /> is a <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAWriteValueArguments([NotNull] OperationArguments operationArguments)
    : base(operationArguments.PassThroughNonNull(nameof(operationArguments)))
    {
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="attributeArguments">
    /// The other object to get the (non-null) values from.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="attributeArguments" /> is a <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAWriteValueArguments([NotNull] UAAttributeArguments attributeArguments)
    : base(attributeArguments.PassThroughNonNull(nameof(attributeArguments)))
    {
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="attributeArguments">
    /// The other object to get the (non-null) values from.
    /// </param>
    /// <param name="value">
    /// The value to be written.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="attributeArguments" /> is a <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAWriteValueArguments([NotNull] UAAttributeArguments attributeArguments, [CanBeNull] object value)
    : base(attributeArguments.PassThroughNonNull(nameof(attributeArguments)))
    {
        // Value is assigned only after the base constructor has run, so the base never sees it.
        // The other constructors that take a value follow the same pattern.
        Value = value;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="attributeArguments">
    /// The other object to get the (non-null) values from.
    /// </param>
    /// <param name="value">
    /// The value to be written.
    /// </param>
    /// <param name="valueType">
    /// Type of the <paramref name="value" />, if supplied.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="attributeArguments" /> is a <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAWriteValueArguments([NotNull] UAAttributeArguments attributeArguments, [CanBeNull] object value, [CanBeNull] Type valueType)
    : base(attributeArguments.PassThroughNonNull(nameof(attributeArguments)), valueType)
    {
        // valueType goes to the base constructor, while value is kept here. The two are stored
        // independently and are not checked against each other.
        Value = value;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="endpointDescriptor">
    /// <see cref="OperationModel.UAEndpointDescriptor" /> object that represents an OPC-UA endpoint.
    /// </param>
    /// <param name="nodeDescriptor">
    /// <see cref="OperationModel.UANodeDescriptor" /> object that represents an OPC-UA node.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="endpointDescriptor" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="nodeDescriptor" /> is a <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
    : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)), nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)))
    {
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="endpointDescriptor">
    /// <see cref="OperationModel.UAEndpointDescriptor" /> object that represents an OPC-UA endpoint.
    /// </param>
    /// <param name="nodeDescriptor">
    /// <see cref="OperationModel.UANodeDescriptor" /> object that represents an OPC-UA node.
    /// </param>
    /// <param name="value">
    /// The value to be written.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="endpointDescriptor" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="nodeDescriptor" /> is a <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value)
    : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)), nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)))
    {
        Value = value;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="endpointDescriptor">
    /// <see cref="OperationModel.UAEndpointDescriptor" /> object that represents an OPC-UA endpoint.
    /// </param>
    /// <param name="nodeDescriptor">
    /// <see cref="OperationModel.UANodeDescriptor" /> object that represents an OPC-UA node.
    /// </param>
    /// <param name="value">
    /// The value to be written.
    /// </param>
    /// <param name="valueType">
    /// Type of the <paramref name="value" />, if supplied.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="endpointDescriptor" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="nodeDescriptor" /> is a <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, [CanBeNull] Type valueType)
    : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)), nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)), valueType)
    {
        Value = value;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="endpointDescriptor">
    /// <see cref="OperationModel.UAEndpointDescriptor" /> object that represents an OPC-UA endpoint.
    /// </param>
    /// <param name="nodeDescriptor">
    /// <see cref="OperationModel.UANodeDescriptor" /> object that represents an OPC-UA node.
    /// </param>
    /// <param name="value">
    /// The value to be written.
    /// </param>
    /// <param name="valueTypeCode">
    /// Type of the <paramref name="value" />, if supplied.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="endpointDescriptor" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="nodeDescriptor" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="InvalidEnumArgumentException">
    /// <paramref name="valueTypeCode" /> does not name any member of <see cref="TypeCode" />
    /// enumeration.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, TypeCode valueTypeCode)
    : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)), nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)), valueTypeCode)
    {
        // The type code is passed to the base constructor, which reports an undefined code as
        // InvalidEnumArgumentException.
        Value = value;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="endpointDescriptor">
    /// <see cref="OperationModel.UAEndpointDescriptor" /> object that represents an OPC-UA endpoint.
    /// </param>
    /// <param name="nodeDescriptor">
    /// <see cref="OperationModel.UANodeDescriptor" /> object that represents an OPC-UA node.
    /// </param>
    /// <param name="value">
    /// The value to be written.
    /// </param>
    /// <param name="attributeId">
    /// <see cref="UAAttributeId" /> enumeration specifying which attribute of the node to write.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="endpointDescriptor" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="nodeDescriptor" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="InvalidEnumArgumentException">
    /// <paramref name="attributeId" /> does not name any member of <see cref="UAAttributeId" />
    /// enumeration.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, UAAttributeId attributeId)
    : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)), nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)), attributeId)
    {
        Value = value;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="endpointDescriptor">
    /// <see cref="OperationModel.UAEndpointDescriptor" /> object that represents an OPC-UA endpoint.
    /// </param>
    /// <param name="nodeDescriptor">
    /// <see cref="OperationModel.UANodeDescriptor" /> object that represents an OPC-UA node.
    /// </param>
    /// <param name="value">
    /// The value to be written.
    /// </param>
    /// <param name="indexRangeList">
    /// List of index range pairs, comma separated.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="endpointDescriptor" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="nodeDescriptor" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="indexRangeList" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// At least one item of <paramref name="indexRangeList" /> is a <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, [NotNull, ItemNotNull] UAIndexRangeList indexRangeList)
    : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)), nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)), indexRangeList.PassThroughAllNonNull(nameof(indexRangeList)))
    {
        // The index range list and every item in it are checked for null before the base
        // constructor receives them.
        Value = value;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="nodeArguments">
    /// The other object to get the (non-null) values from.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="nodeArguments" /> is a <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAWriteValueArguments([NotNull] UANodeArguments nodeArguments)
    : base(nodeArguments.PassThroughNonNull(nameof(nodeArguments)))
    {
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="nodeArguments">
    /// The other object to get the (non-null) values from.
    /// </param>
    /// <param name="value">
    /// The value to be written.
    /// </param>
    /// <param name="valueType">
    /// Type of the <paramref name="value" />, if supplied.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="nodeArguments" /> is a <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAWriteValueArguments([NotNull] UANodeArguments nodeArguments, [CanBeNull] object value, [CanBeNull] Type valueType)
    : base(nodeArguments.PassThroughNonNull(nameof(nodeArguments)), valueType)
    {
        Value = value;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="writeValueArguments">
    /// The other object to get the (non-null) values from.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="writeValueArguments" /> is a <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAWriteValueArguments([NotNull] UAWriteValueArguments writeValueArguments)
    : base(writeValueArguments.PassThroughNonNull(nameof(writeValueArguments)))
    {
        // Only Value is copied here; the base constructor copies the rest. WeakClone is applied so
        // that the copy does not share the same Value object where that type can be cloned.
        // DeepClone and Clone depend on this constructor, so a new field must be copied here too,
        // or clones will lose it.
        Value = writeValueArguments.Value.WeakClone();
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="endpointDescriptor">
    /// <see cref="OperationModel.UAEndpointDescriptor" /> object that represents an OPC-UA endpoint.
    /// </param>
    /// <param name="nodeDescriptor">
    /// <see cref="OperationModel.UANodeDescriptor" /> object that represents an OPC-UA node.
    /// </param>
    /// <param name="value">
    /// The value to be written.
    /// </param>
    /// <param name="indexRangeList">
    /// List of index range pairs, comma separated.
    /// </param>
    /// <param name="valueType">
    /// Type of the <paramref name="value" />, if supplied.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="endpointDescriptor" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="nodeDescriptor" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="indexRangeList" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentNullException">
    /// At least one item of <paramref name="indexRangeList" /> is a <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public UAWriteValueArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [CanBeNull] object value, [NotNull, ItemNotNull] UAIndexRangeList indexRangeList, [CanBeNull] Type valueType)
    : base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)), nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)), indexRangeList.PassThroughAllNonNull(nameof(indexRangeList)), valueType)
    {
        Value = value;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" />.
    /// </summary>
    /// <param name="nodeArguments">
    /// The other object to get the (non-null) values from.
    /// </param>
    /// <param name="value">
    /// The value to be written.
    /// </param>
    /// <param name="attributeId">
    /// <see cref="UAAttributeId" /> enumeration specifying which attribute of the node to write.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="nodeArguments" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="InvalidEnumArgumentException">
    /// <paramref name="attributeId" /> does not name any member of <see cref="UAAttributeId" />
    /// enumeration.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidEnumArgumentException))]
    public UAWriteValueArguments([NotNull] UANodeArguments nodeArguments, [CanBeNull] object value, UAAttributeId attributeId)
    : base(nodeArguments.PassThroughNonNull(nameof(nodeArguments)), attributeId)
    {
        Value = value;
    }

    /// <summary>
    /// Initializes a new instance of <see cref="UAWriteValueArguments" /> from serialized data.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo" /> that holds the serialized object data.
    /// </param>
    /// <param name="context">
    /// The source (see <see cref="StreamingContext" />) of this deserialization.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="info" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="SerializationException">
    /// The serialized data could not be read.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected UAWriteValueArguments([NotNull] SerializationInfo info, StreamingContext context)
    : base(info.PassThroughNonNull(nameof(info)), context)
    {
        // The key must stay the same as the one GetObjectData writes, nameof(Value). Renaming the
        // property changes the key on both sides, so data serialized under the old name can no
        // longer be read back into Value.
        Value = info.GetRoundtripObject(nameof(Value));
    }
    #endregion

    #region Auxiliary

    #region Public statics

    #region Equality operators

    /// <summary>
    /// Determines whether the two object have equal values.
    /// </summary>
    /// <param name="left">
    /// Left side of the equality operator.
    /// </param>
    /// <param name="right">
    /// Right side of the equality operator.
    /// </param>
    /// <returns>
    /// <B>true</B> if the values of given objects are equal.
    /// </returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UAWriteValueArguments left, [CanBeNull] UAWriteValueArguments right)
    {
        // Static object.Equals returns true for two nulls and false when only one is null.
        // Otherwise it calls the virtual Equals above, so the operator never throws on null.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the two object have different values.
    /// </summary>
    /// <param name="left">
    /// Left side of the inequality operator.
    /// </param>
    /// <param name="right">
    /// Right side of the inequality operator.
    /// </param>
    /// <returns>
    /// <B>true</B> if the values of given objects are different.
    /// </returns>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UAWriteValueArguments left, [CanBeNull] UAWriteValueArguments right)
    {
        // This is the exact negation of the == operator, with the same null handling.
        return !Equals(left, right);
    }
    #endregion

    #region Conversions

    /// <summary>
    /// Converts the ValueObject value into an equivalent <see cref="UAWriteArguments" /> value.
    /// </summary>
    /// <param name="writeValueArguments">
    /// ValueObject value.
    /// </param>
    /// <returns>
    /// Equivalent <see cref="UAWriteArguments" /> value.
    /// </returns>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    [ThrowsNothing]
    public static explicit operator UAWriteArguments([CanBeNull] UAWriteValueArguments writeValueArguments)
    {
        // This delegates to ToUAWriteArguments, so the cast also maps null to null.
        return ToUAWriteArguments(writeValueArguments);
    }

    /// <summary>
    /// Converts the ValueObject value into an equivalent <see cref="UAWriteArguments" /> value.
    /// </summary>
    /// <param name="writeValueArguments">
    /// ValueObject value.
    /// </param>
    /// <returns>
    /// Equivalent <see cref="UAWriteArguments" /> value.
    /// </returns>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    [ThrowsNothing]
    public static UAWriteArguments? ToUAWriteArguments([CanBeNull] UAWriteValueArguments writeValueArguments)
    {
        // A null input gives a null result, as the contract annotation states. A non-null input
        // always gives a new object.
        if (writeValueArguments is null)
            return null;

        // The result gets the same endpoint, node, state, attribute, index range list, value type
        // and Value references. Nothing is cloned here, so a mutable Value or list is shared with
        // the source.
        return new UAWriteArguments(writeValueArguments.EndpointDescriptor, writeValueArguments.NodeDescriptor)
        {
            State = writeValueArguments.State,
            AttributeId = writeValueArguments.AttributeId,
            IndexRangeList = writeValueArguments.IndexRangeList,
            AttributeData =
            {
                Value = writeValueArguments.Value,
            },
            ValueType = writeValueArguments.ValueType,
        };
    }
    #endregion
    #endregion
    #endregion

    #region Public instance methods

    #region Properties

    /// <summary>
    /// The value to be written.
    /// </summary>
    [Description("The value to be written.")]
    [DefaultValue(null)]
    [DisplayName("Value")]
    [PropertyBehavior(isValuePersistencyIgnored: true)]
    [ValidValue(null)]
    [ValidValue(1)]
    [ValidValue("AString")]
    [ThrowsNothing]
    [TypeConverter(typeof(ExpandableObjectConverterWpf))]
    public object? Value { get; set; }
    #endregion

    #region Object methods
    /// <summary>
    /// Determines whether the instance and a specified object, which must also be a
    /// <see cref="UAWriteValueArguments" /> object, have the same value.
    /// </summary>
    /// <param name="obj">
    /// An object.
    /// </param>
    /// <returns>
    /// <B>true</B> if <paramref name="obj" /> is an <see cref="UAWriteValueArguments" />
    /// equal to the current instance; otherwise, <B>false</B>.
    /// </returns>
    [ThrowsNothing]
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The runtime types must match exactly. A subclass instance is never equal to a plain
        // UAWriteValueArguments, even when all fields match, which keeps Equals symmetric.
        if (obj.GetType() != GetType())
            return false;
        // The cast is safe because the types are equal. The protected overload then compares the
        // base state and Value.
        return Equals((UAWriteValueArguments) obj);
    }

    /// <summary>
    /// Returns the hash code for this instance. For a description of the requirements of
    /// the <see cref="GetHashCode" /> method, see <see cref="M:System.Object.GetHashCode" />.
    /// </summary>
    /// <returns>
    /// An <see cref="Int32" /> containing the hash code for this instance.
    /// </returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        unchecked
        {
            // The base hash is multiplied by 397 and XOR-ed with the hash of Value, or 0 when
            // Value is null. unchecked lets the product wrap instead of throwing. For example, a
            // base hash of 10 and a Value hash of 5 give 3970 ^ 5 = 3975. This stays consistent
            // with Equals, because both include base state and Value.
            return (base.GetHashCode() * 397) ^ (Value?.GetHashCode() ?? 0);
        }
    }

    /// <summary>
    /// Sets the <see cref="Value" /> property.
    /// </summary>
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
    [ThrowsNothing]
    public void SetValue(object? value)
    {
        // This has the same effect as the Value setter. It is hidden from browsing and offered as
        // a method call.
        Value = value;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // Clone always returns a deep copy through the copy constructor, not a memberwise copy.
        return DeepClone();
    }
    #endregion

    #region ISerializable implementation
    /// <summary>
    /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo" /> to populate with data.
    /// </param>
    /// <param name="context">
    /// The destination (see <see cref="StreamingContext" />) for this serialization.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="info" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="SerializationException">
    /// <para>
    /// <paramref name="context" />State member of its values during a serialization.
    /// </para>
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // info is checked before calling the base, so a null fails here with this parameter name.
        info.RequiresNotNull(nameof(info));
        base.GetObjectData(info, context);
        // The base data is added first and Value last, under the key the deserialization
        // constructor reads.
        info.AddRoundtripValue(nameof(Value), Value);
    }
    #endregion
    #endregion

    #region COM-friendly definitions
    #region ComTypes._UAWriteValueArguments Members

    /// <summary>
    /// The string shown to COM clients is ToString, so any change to ToString also changes what
    /// they see.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._UAWriteValueArguments.DisplayString => ToString();

    [ThrowsNothing]
    void ComTypes._UAWriteValueArguments.SetState(object? state)
    {
        // This passes straight to the base SetState, so COM clients set state the same way .NET
        // callers do.
        base.SetState(state);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string? ComTypes._UAWriteValueArguments.ValueTypeFullName
    {
        // The cast to the base COM interface reaches that interface's explicit implementation of
        // ValueTypeFullName. Without the cast, this member would call itself.
        get => ((ComTypes._UAWriteArgumentsBase)this).ValueTypeFullName;
        // The setter goes through the same base interface, so both accessors share one stored
        // value type.
        set => ((ComTypes._UAWriteArgumentsBase)this).ValueTypeFullName = value;
    }
    #endregion

    /// <summary>
    /// COM clients call this to reach the runtime type. It returns the actual type, so a subclass
    /// reports its own type.
    /// </summary>
    Type ComTypes._UAWriteValueArguments.GetType()
    {
        return GetType();
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">
    /// <see cref="UAWriteValueArguments" /> to compare.
    /// </param>
    /// <returns>
    /// <see langword="true" /> if the current object is equal to the other parameter;
    /// otherwise, <see langword="false" />.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="other" /> is a <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] UAWriteValueArguments other)
    {
        other.RequiresNotNull(nameof(other));
        // Value is compared with static object.Equals. Two nulls are equal, and otherwise the
        // Value type's own Equals decides. Arrays are therefore compared by reference.
        return base.Equals(other) && Equals(Value, other.Value);
    }

    /// <summary>
    /// Reads the XML content, serialized by <see cref="OperationArguments.WriteXml" />, from the stream
    /// argument.
    /// </summary>
    /// <param name="reader">
    /// Input <see cref="XmlReader" /> to read from.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="reader" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// During the serialization, custom serializer of a type has thrown an exception.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// <para>
    /// The <paramref name="reader" /> contains invalid settings.
    /// </para>
    /// <para>
    /// -or-
    /// </para>
    /// <para>
    /// <paramref name="reader" /> references a type that could not be resolved.
    /// </para>
    /// <para>
    /// -or-
    /// </para>
    /// <para>
    /// The instantiated type is abstract.
    /// </para>
    /// </exception>
    /// <exception cref="XmlException">
    /// There was a load or parse error in the XML.
    /// </exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        reader.RequiresNotNull(nameof(reader));
        base.ReadXmlElement(reader);
        // Reading must follow the order WriteXmlElement writes: base elements first, then "Value"
        // in the same namespace. If the order or element name changes on one side only, the reader
        // meets the wrong element.
        Value = reader.PolymorphicDeserialize<object?>("Value", XmlNs);
    }

    /// <summary>
    /// Converts the <see cref="OperationArguments" />' state and/or private members into XML content
    /// to be serialized.
    /// </summary>
    /// <param name="writer">
    /// <see cref="XmlWriter" /> to serialize into.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="writer" /> is a <see langword="null" />.
    /// </exception>
    /// <exception cref="InvalidOperationException">
    /// During the serialization, custom serializer of a type has thrown an exception.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        writer.RequiresNotNull(nameof(writer));
        base.WriteXmlElement(writer);
        // Value is written after all base elements. ReadXmlElement expects it there, so keep the
        // two methods in step.
        writer.PolymorphicSerialize("Value", XmlNs, Value);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private string XmlNs
    {
        // The namespace comes from the data contract of this type. Reading and writing both use
        // it, so both sides agree.
        [ThrowsNothing]
        get => this.DataContractStaticNamespace();
    }

    [NotNull, ThrowsNothing]
    private UAWriteValueArguments DeepClone()
    {
        // The copy constructor copies the base state and clones Value with WeakClone.
        return new UAWriteValueArguments(this);
    }
    #endregion
}
