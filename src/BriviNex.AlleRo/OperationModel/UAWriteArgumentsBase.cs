using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Extensions;

namespace BriviNex.EasyOpc.UA.OperationModel;

/// <summary>
/// Base class for arguments needed to write into an OPC-UA server. Abstract.
/// </summary>
[Description("Base class for arguments needed to write into an OPC-UA server. Abstract.")]
[Designable]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
[Serializable]
public abstract class UAWriteArgumentsBase :
    UAAttributeArguments,
    ComTypes._UAWriteArgumentsBase
{
    /// <summary>
    /// The default value of the <see cref="AttributeType"/> property.
    /// </summary>
    public const Type? DefaultAttributeType = null;

    /// <summary>
    /// The default value of the <see cref="ValueType"/> property.
    /// </summary>
    public const Type? DefaultValueType = null;

    /// <summary>
    /// The default value of the <see cref="ValueTypeCode"/> property.
    /// </summary>
    public const TypeCode DefaultValueTypeCode = TypeCode.Empty;

    #region Constructors and destructors.

    /// <summary>
    /// The constructor.
    /// </summary>
    [ThrowsNothing]
    protected UAWriteArgumentsBase()
    {
        // All initializations are in their respective property defaults.
        // Constructor defined so that we can have argument list.
    }

    /// <summary>
    /// The constructor.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    protected UAWriteArgumentsBase([NotNull] OperationArguments operationArguments)
        : base(Always.PassThroughNonNull(operationArguments, nameof(operationArguments)))
    {
        // Constructor defined so that we can have argument list.
    }

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(SerializationException))]
    protected UAWriteArgumentsBase([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // Only the type name is read here, so ValueType rebuilds itself from it. The key must
        // match the one written in GetObjectData. GetStringNotNull means a stored null never
        // reaches the setter's null check.
        ValueTypeFullName =
            info.GetStringNotNull("ValueTypeFullName");
    }

    /// <summary>
    /// Constructor that creates this object from attributeArguments.
    /// </summary>
    /// <param name="attributeArguments">Attribute arguments</param>
    [Throws(typeof(ArgumentNullException))]
    protected UAWriteArgumentsBase([NotNull] UAAttributeArguments attributeArguments)
        : base(Always.PassThroughNonNull(attributeArguments, nameof(attributeArguments)))
    {
        // All initializations are in their respective property defaults.
        // Constructor defined so that we can have argument list.
    }

    /// <summary>
    /// Constructor that creates this object from attributeArguments, specifying the value type.
    /// </summary>
    /// <param name="attributeArguments">Attribute arguments</param>
    /// <param name="valueType">The type to be used for writing. Null means default.</param>
    [Throws(typeof(ArgumentNullException))]
    protected UAWriteArgumentsBase(
        [NotNull] UAAttributeArguments attributeArguments, [CanBeNull] Type? valueType)
        : base(Always.PassThroughNonNull(attributeArguments, nameof(attributeArguments)))
    {
        // A null valueType leaves the name as "", which means automatic determination.
        ValueType = valueType;
    }

    /// <summary>
    /// Constructor that creates this object, specifying the endpoint descriptor and node.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    [Throws(typeof(ArgumentNullException))]
    protected UAWriteArgumentsBase(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
        : base(
            Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
            Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)))
    {
        // All initializations are in their respective property defaults.
        // Constructor defined so that we can have argument list.
    }

    /// <summary>
    /// Constructor that creates this object, specifying the endpoint descriptor, node, and value type.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="valueType">The type to be used for writing. Null means default.</param>
    [Throws(typeof(ArgumentNullException))]
    protected UAWriteArgumentsBase(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [CanBeNull] Type? valueType)
        : base(
            Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
            Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)))
    {
        // A null valueType leaves the name as "", which means automatic determination.
        ValueType = valueType;
    }

    /// <summary>
    /// Constructor that creates this object, specifying the endpoint descriptor, node, and value type code.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="valueTypeCode">The type code of the type to be used for writing.</param>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidEnumArgumentException))]
    protected UAWriteArgumentsBase(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, TypeCode valueTypeCode)
        : base(
            Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
            Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)))
    {
        // This goes through the ValueTypeCode setter, so the code is stored as the full name of
        // the corresponding type.
        ValueTypeCode = valueTypeCode;
    }

    /// <summary>
    /// Constructor that creates this object, specifying the endpoint descriptor, node, and attribute.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="attributeId">Attribute id.</param>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidEnumArgumentException))]
    protected UAWriteArgumentsBase(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        UAAttributeId attributeId)
        : base(
            Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
            Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), attributeId)
    {
        // All initializations are in their respective property defaults.
        // Constructor defined so that we can have argument list.
    }

    /// <summary>
    /// Constructor that creates this object, specifying the endpoint descriptor, node, and indices.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="indexRangeList">Array indices</param>
    [Throws(typeof(ArgumentNullException))]
    protected UAWriteArgumentsBase(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull, ItemNotNull] UAIndexRangeList indexRangeList)
        : base(
            Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
            Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
            Always.PassThroughAllNonNull(indexRangeList, nameof(indexRangeList)))
    {
        // All initializations are in their respective property defaults.
        // Constructor defined so that we can have argument list.
    }

    /// <summary>
    /// Constructor that creates this object, specifying the endpoint descriptor, node, indices, and value type.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="indexRangeList">Array indices</param>
    /// <param name="valueType">The type to be used for writing. Null means default.</param>
    [Throws(typeof(ArgumentNullException))]
    protected UAWriteArgumentsBase(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        [NotNull, ItemNotNull] UAIndexRangeList indexRangeList, [CanBeNull] Type? valueType)
        : base(
            Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
            Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
            Always.PassThroughAllNonNull(indexRangeList, nameof(indexRangeList)))
    {
        // A null valueType leaves the name as "", which means automatic determination.
        ValueType = valueType;
    }

    /// <summary>
    /// Constructor that creates this object, specifying the endpoint descriptor, node, attribute, and indices.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor.</param>
    /// <param name="attributeId">Attribute id.</param>
    /// <param name="indexRangeList">Array indices</param>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidEnumArgumentException))]
    protected UAWriteArgumentsBase(
        [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
        UAAttributeId attributeId,
        [NotNull, ItemNotNull] UAIndexRangeList indexRangeList)
        : base(
            Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
            Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)),
            attributeId, Always.PassThroughAllNonNull(indexRangeList, nameof(indexRangeList)))
    {
        // All initializations are in their respective property defaults.
        // Constructor defined so that we can have argument list.
    }

    /// <summary>
    /// Constructor that creates this object from nodeArguments.
    /// </summary>
    /// <param name="nodeArguments">Node arguments</param>
    [Throws(typeof(ArgumentNullException))]
    protected UAWriteArgumentsBase([NotNull] UANodeArguments nodeArguments)
        : base(Always.PassThroughNonNull(nodeArguments, nameof(nodeArguments)))
    {
        // All initializations are in their respective property defaults.
        // Constructor defined so that we can have argument list.
    }

    /// <summary>
    /// Constructor that creates this object from nodeArguments, specifying value type.
    /// </summary>
    /// <param name="nodeArguments">Node arguments</param>
    /// <param name="valueType">The type to be used for writing. Null means default.</param>
    [Throws(typeof(ArgumentNullException))]
    protected UAWriteArgumentsBase([NotNull] UANodeArguments nodeArguments, [CanBeNull] Type? valueType)
        : base(Always.PassThroughNonNull(nodeArguments, nameof(nodeArguments)))
    {
        // A null valueType leaves the name as "", which means automatic determination.
        ValueType = valueType;
    }

    /// <summary>
    /// Constructor that creates this object from nodeArguments.
    /// </summary>
    /// <param name="nodeArguments">Node arguments</param>
    /// <param name="attributeId">Attribute id.</param>
    [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidEnumArgumentException))]
    protected UAWriteArgumentsBase([NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId)
        : base(Always.PassThroughNonNull(nodeArguments, nameof(nodeArguments)), attributeId)
    {
        // All initializations are in their respective property defaults.
        // Constructor defined so that we can have argument list.
    }

    /// <summary>
    /// Copy constructor (for creation of modified copies)
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    protected UAWriteArgumentsBase([NotNull] UAWriteArgumentsBase writeArgumentsBase)
        : base(Always.PassThroughNonNull(writeArgumentsBase, nameof(writeArgumentsBase)))
    {
        // The name is copied rather than the resolved Type, so an unresolvable name survives the
        // copy unchanged instead of turning into System.Object.
        ValueTypeFullName = writeArgumentsBase.ValueTypeFullName;
        // The data type id and value rank are copied along with the name, so a modified copy
        // starts out equal to its source.
        DataTypeId = writeArgumentsBase.DataTypeId;
        ValueRank = writeArgumentsBase.ValueRank;
    }

    #endregion // Constructors and destructors.

    #region Operators

    /// <summary>
    /// Checks that two instances are equal.
    /// </summary>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UAWriteArgumentsBase left, [CanBeNull] UAWriteArgumentsBase right)
    {
        // The static object.Equals handles null and identical references before calling the
        // virtual Equals override. Two nulls compare equal, and one null compares unequal.
        return Equals(left, right);
    }

    /// <summary>
    /// Checks that two instances are not equal.
    /// </summary>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UAWriteArgumentsBase left, [CanBeNull] UAWriteArgumentsBase right)
    {
        // This is defined as the exact negation of == so the two operators can never disagree.
        return !Equals(left, right);
    }

    #endregion // Operators

    #region Public properties

    /// <summary>
    /// Specifies the type that should be used when writing the selected attribute.
    /// </summary>
    [Description("Specifies the type that should be used when writing the selected attribute.")]
    [DisplayName("Attribute Type")]
    [DefaultValue(DefaultAttributeType)]
    [ThrowsNothing]
    public Type? AttributeType
    {
        get
        {
            // Only the Value attribute uses the caller's chosen type. Every other attribute gets
            // its type from the attribute id, so setting ValueType has no effect on them.
            return AttributeId == UAAttributeId.Value
                ? ValueType
                : AttributeId.GetAttributeType();
        }
    }

    /// <summary>
    /// Specifies the data type Id that should be used when writing.
    /// </summary>
    [Description("Specifies the data type Id that should be used when writing.")]
    [DisplayName("Data Type Id")]
    [DefaultValue(null), CanBeNull]
    [ThrowsNothing]
    [PropertyBehavior(true)]
    public AddressSpace.UANodeId? DataTypeId { get; set; }

    /// <summary>
    /// Specifies the value rank that should be used when writing.
    /// </summary>
    [Description("Specifies the value rank that should be used when writing.")]
    [DisplayName("Value Rank")]
    [DefaultValue(0)]
    [ValueLimits(-3, int.MaxValue)]
    [PropertyBehavior(true)]
    public int ValueRank
    {
        [ThrowsNothing]
        get { return _valueRank; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set { _valueRank = value; }
    }

    /// <summary>
    /// Specifies the type that should be used when writing the Value attribute.
    /// </summary>
    [Description("Specifies the type that should be used when writing the Value attribute.")]
    [DisplayName("Value Type")]
    [DefaultValue(DefaultValueType)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [RefreshProperties(RefreshProperties.All)]
    [IgnoreDataMember, XmlIgnore] // IgnoreDataMember does not prevent XML serialization
    [PropertyBehavior(true)]
    [ThrowsNothing]
    [ValidValue((string?)null)]
    [ValidValues("BriviNex.BaseLibFactory.TypeInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public Type? ValueType
    {
        get
        {
            // An empty name means automatic type determination and yields null. A non-empty name
            // that cannot be resolved still yields typeof(object) rather than null, so it never
            // reads back as "automatic". For example, "System.Int32" yields typeof(int).
            return
                ValueTypeFullName.IsEmpty()
                    ? null
                    : TypeUtilities.SafeGetType(ValueTypeFullName) ?? typeof(object);
        }
        set
        {
            // The name is the only stored form of the value type. Null becomes "" so that
            // ValueTypeFullName never holds null, and reading ValueType back then gives null
            // again.
            ValueTypeFullName =
                value?.FullName ?? "";
        }
    }

    /// <summary>
    /// The fully qualified name of the value type. Empty for automatic determination.
    /// </summary>
    [Description("The fully qualified name of the value type. Empty for automatic determination.")]
    [DisplayName("Value Type Full Name")]
    [DefaultValue("")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [NotNull]
    [InvalidValue((string?)null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [ValidValue("")]
    [ValidValues("BriviNex.BaseLibFactory.TypeFullNameInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public string ValueTypeFullName
    {
        [ThrowsNothing]
        get { return _valueTypeFullName; }
        [Throws(typeof(ArgumentNullException))]
        set
        {
            // Null is rejected, but "" is allowed and means automatic type determination.
            Always.RequiresNotNull(value, nameof(value));
            _valueTypeFullName = value;
        }
    }

    /// <summary>
    /// Specifies the type code that should be used when writing the Value attribute.
    /// </summary>
    [Description("Specifies the type code that should be used when writing the Value attribute.")]
    [DisplayName("Value Type Code")]
    [DefaultValue(DefaultValueTypeCode)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [RefreshProperties(RefreshProperties.All)]
    [IgnoreDataMember, XmlIgnore] // IgnoreDataMember does not prevent XML serialization
    [PropertyBehavior(true)]
    [ValidValues(typeof(TypeCode))]
    public TypeCode ValueTypeCode
    {
        // This is derived from ValueType, and through it from ValueTypeFullName. It has no storage
        // of its own, so all three properties always stay consistent.
        [ThrowsNothing]
        get { return TypeCodeUtilities.FromType(ValueType); }
        // Setting this replaces ValueTypeFullName through the ValueType setter, which discards any
        // previously set type name.
        [Throws(typeof(InvalidEnumArgumentException))]
        set { ValueType = TypeCodeUtilities.GetType(value); }
    }

    #endregion // Public properties.

    #region Object member overrides

    /// <summary>
    /// Returns a value that indicates whether this instance is equal to the specified object.
    /// </summary>
    [ThrowsNothing]
    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // An exact runtime type match is required, so a base instance and a derived instance are
        // never equal. This keeps the comparison symmetric across the hierarchy.
        if (obj.GetType() != this.GetType())
            return false;
        // The cast cannot fail, because the runtime types were just checked to be the same.
        return Equals((UAWriteArgumentsBase) obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // ReSharper disable once NonReadonlyMemberInGetHashCode
        return (base.GetHashCode() * 397) ^ (ValueType?.GetHashCode() ?? 0);
    }

    /// <summary>
    /// Returns a new object which is a copy of this instance.
    /// </summary>
    [ThrowsNothing]
    public override object Clone()
    {
        throw new InvalidOperationException().SetErrorId("BriviNex.{4434C234}");
    }

    /// <summary>
    /// Populates a specified <see cref="SerializationInfo"/> with the data needed to serialize this target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination <see cref="StreamingContext"/> for this serialization.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The argument is checked before the base class adds its values, so a null info fails
        // before anything is added.
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        // This key must stay identical to the one read by the serialization constructor. Renaming
        // it breaks loading of previously saved data.
        info.AddValue("ValueTypeFullName", ValueTypeFullName);
    }

    #endregion  // Object overrides

    #region ComTypes._UAWriteArgumentsBase Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._UAWriteArgumentsBase.DisplayString
    {
        get
        {
            // The display string for COM callers is the same text that ToString returns.
            return ToString();
        }
    }

    [ThrowsNothing]
    void ComTypes._UAWriteArgumentsBase.SetState(object state)
    {
        // This forwards to the base implementation, because an explicit interface member cannot be
        // reached as an ordinary public method.
        base.SetState(state);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._UAWriteArgumentsBase.ValueTypeFullName
    {
        get
        {
            return ValueTypeFullName;
        }
        set
        {
            // COM callers may pass null. Mapping it to "" avoids the setter's
            // ArgumentNullException and means automatic determination.
            ValueTypeFullName = value ?? "";
        }
    }

    Type ComTypes._UAWriteArgumentsBase.GetType()
    {
        // base.GetType returns the runtime type of the instance, so COM callers see the derived
        // class rather than this base.
        return base.GetType();
    }

    #endregion // ComTypes._UAWriteArgumentsBase Members

    /// <summary>
    /// Determines whether the specified instance is equal to this instance.
    /// </summary>
    /// <param name="other">The other instance.</param>
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] UAWriteArgumentsBase other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // ValueType is compared as resolved Type objects, so two different unresolvable names both
        // resolve to typeof(object) and compare equal. GetHashCode also hashes ValueType, so equal
        // instances keep equal hashes.
        return
             base.Equals(other) &&
             DataTypeId == other.DataTypeId &&
             ValueRank == other.ValueRank &&
             ValueType == other.ValueType;
    }

    /// <summary>
    /// Reads the content of an XML element.
    /// </summary>
    /// <param name="reader">The XML reader to read from.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // The argument is checked before the base class reads, so a null reader fails with
        // ArgumentNullException before any state is touched.
        Always.RequiresNotNull(reader, nameof(reader));
        base.ReadXmlElement(reader);
        // This element is read after the base class's elements, so the order must mirror
        // WriteXmlElement. A missing element falls back to "", which means automatic type
        // determination.
        ValueTypeFullName =
            reader.ReadElementContentAsStringWithDefault(
                "ValueTypeFullName", XmlNs, "");
    }

    /// <summary>
    /// Writes the content of an XML element.
    /// </summary>
    /// <param name="writer">The XML writer to write to.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // The argument is checked before the base class writes, so nothing is emitted for a null
        // writer.
        Always.RequiresNotNull(writer, nameof(writer));
        base.WriteXmlElement(writer);
        // This is written after the base class's elements, in the same order that ReadXmlElement
        // expects. The default of "" matches the reader's fallback, so the empty name round-trips
        // as automatic.
        writer.WriteElementStringWithDefault(
            "ValueTypeFullName", XmlNs, ValueTypeFullName, "");
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // The reader and the writer both use this namespace for the ValueTypeFullName element, so
        // both sides must resolve it the same way.
        [ThrowsNothing]
        get { return ObjectUtilities.DataContractStaticNamespace<UAWriteArgumentsBase>(this); }
    }

    // State variables.
    private int _valueRank;

    /// <summary>
    /// This starts as "" so that a fresh instance matches the declared default and reports a null
    /// ValueType.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _valueTypeFullName = "";

    /// <summary>
    /// Defines invariant conditions for this type.
    /// </summary>
    [ThrowsNothing, UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
