#nullable enable

using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Linq;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes;
using BriviNex.EasyOpc.UA.DataTypeSchema.Extensions;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
/// <summary>
/// Provides metadata for a field of a custom OPC UA structure data type.
/// </summary>

// ReSharper disable RedundantExtendsListEntry
// ReSharper disable UseNameofExpressionForPartOfString

[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UAStructureField))]
[CLSCompliant(true)]
[ComVisible(true)]
[Description("Provides metadata for a field of a custom OPC UA structure data type.")]
[TypeConverter(typeof(ExpandableObjectConverter))]

#if !(EASYOPC_MICROSOFT_1_04_336 || EASYOPC_ALL_MICROSOFT_VERSIONS)
[Guid("974D8F38-34EC-4E3A-A966-FF8F7964B970")]
#endif

[BriviNex.BaseLib.Annotations.Designable]
[DisplayName("OPC UA Structure Field")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UAStructureField: Info, _UAStructureField
{
    [Description("Specifies the maximum supported length of each dimension (0 if the maximum is unknown).")]
    [DisplayName("Array Dimensions")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior]
    public long[] ArrayDimensions
    {
        get => _arrayDimensions;
        set => _arrayDimensions = value.PassThroughNonNull(nameof(value));
    }

    [Description("The node ID of the data type for the field.")]
    [DisplayName("Data Type ID")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior]
    public UANodeId DataTypeId
    {
        get => _dataTypeId;
        set => _dataTypeId = value.PassThroughNonNull(nameof(value));
    }

    [Browsable(false)]
    [System.Xml.Serialization.XmlIgnore]

    [Description("Specifies the maximum supported length for String or ByteString data types. " +
      "A decimal.")]

    [DefaultValue(0)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Decimal Maximum String Length")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ValueLimits(0, 0xFFFFFFFF)]
    [PropertyBehavior]

    // ReSharper disable once UnusedMember.Local
    public decimal DecimalMaximumStringLength
    {
        get => MaximumStringLength;
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= UInt32.MaxValue, nameof(value));
            _maximumStringLength = (long)value;
        }
    }

    [Description("A localized description of the field.")]
    [DefaultValue("")]
    [DisplayName("Description")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior]

    public string Description
    {
        get => _description;
        set => _description = value.PassThroughNonNull(nameof(value));
    }

    [Description("Indicates if a data type field in a structure is optional.")]
    [DefaultValue(false)]
    [DisplayName("Is Optional")]
    [PropertyBehavior]

    public bool IsOptional { get; set; }

    [Browsable(false)]
    [System.Xml.Serialization.XmlIgnore]

    [Description("Specifies the maximum supported length for String or ByteString data types. " +
      "A 32-bit signed integer.")]

    [DefaultValue(0)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("Int32 Maximum String Length")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ValueLimits(0, int.MaxValue)]
    [PropertyBehavior]

    // ReSharper disable once UnusedMember.Local
    public int Int32MaximumStringLength
    {
        [Throws(typeof(InvalidOperationException))]
        get
        {
            if (_maximumStringLength > int.MaxValue)
                throw new InvalidOperationException().SetErrorId("BriviNex.{D8184B01}");
            return checked((int)_maximumStringLength);
        }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _maximumStringLength = value;
        }
    }

    [Description("The maximum supported length for a String or ByteString (0 if the maximum is unknown).")]
    [DefaultValue(0)]
    [DisplayName("Maximum String Length")]
    [PropertyBehavior]

    public long MaximumStringLength
    {
        get => _maximumStringLength;
        set
        {
            Always.Requires(value >= 0 && value <= UInt32.MaxValue, nameof(value));
            _maximumStringLength = value;
        }
    }

    [Description("A name for the field that is unique within the structure definition.")]
    [DefaultValue("")]
    [DisplayName("Name")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior]

    public string Name
    {
        get => _name;
        set => _name = value.PassThroughNonNull(nameof(value));
    }

    [Description("The value rank for the field.")]
    [DefaultValue(-1)]
    [DisplayName("Value Rank")]
    [PropertyBehavior]

    public int ValueRank
    {
        get => _valueRank;
        set
        {
            Always.Requires(value == -1 || ! (value < 1), "The value rank is invalid.");
            _valueRank = value;
        }
    }


    #region Construction and Destruction

    /// <summary>
    /// Constructor.
    /// </summary>

    public UAStructureField()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="structureField">An existing instance to copy the values from.</param>

    public UAStructureField(
        [NotNull] UAStructureField structureField)
    {
        Always.RequiresNotNull(structureField, nameof(structureField));
        _arrayDimensions = structureField.ArrayDimensions.TypedClone();
        _dataTypeId = structureField.DataTypeId.TypedClone();
        _description = structureField.Description;
        IsOptional = structureField.IsOptional;
        _maximumStringLength = structureField.MaximumStringLength;
        _name = structureField.Name;
        _valueRank = structureField.ValueRank;
    }

    /// <summary>
    /// Constructor for deserialization.
    /// </summary>
    /// <param name="info">The SerializationInfo to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>

    protected UAStructureField([NotNull] SerializationInfo info, StreamingContext context)
    :
        base(info.PassThroughNonNull(nameof(info)), context)
    {
        _arrayDimensions = info.GetObjectNotNull<long[]>(nameof(ArrayDimensions));
        _dataTypeId = info.GetObjectNotNull<UANodeId>(nameof(DataTypeId));
        _description = info.GetStringNotNull(nameof(Description));
        IsOptional = info.GetBoolean(nameof(IsOptional));
        _maximumStringLength = info.GetInt64(nameof(MaximumStringLength));
        _name = info.GetStringNotNull(nameof(Name));
        _valueRank = info.GetInt32(nameof(ValueRank));
    }

    #endregion


    #region Public Operators

    public static bool operator ==([CanBeNull] UAStructureField left, [CanBeNull] UAStructureField right)
    {
        return Equals(left, right);
    }

    public static bool operator !=([CanBeNull] UAStructureField left, [CanBeNull] UAStructureField right)
    {
        return !Equals(left, right);
    }

    #endregion


    #region Overridden Methods

    /// <summary>
    /// Indicates whether this instance and a specified object are equal.
    /// </summary>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns><c>true</c> if obj and this instance are the same type and
    /// represent the same value; otherwise, <c>false</c>.</returns>

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj.GetType() != GetType())
            return false;
        return Equals((UAStructureField) obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>

    public override int GetHashCode()
    {
        unchecked
        {
            return (base.GetHashCode()*397 ^ _dataTypeId.GetHashCode()) * 397 ^ _name.GetHashCode();
        }
    }

    /// <summary>Converts this object to an <c>UAStructureFieldInfo</c> result.</summary>
    /// <param name="readOnlyDataTypeSchema">Data type schema usable to obtain the data type info.</param>
    /// <param name="requireBaseDataTypes">If set, the result is failure if a base data type info cannot be obtained.</param>
    /// <returns>Result containing the <c>UAStructureFieldInfo</c> object or failure.</returns>

    [NotNull]
    public ValueResult<UAStructureFieldInfo> ToUAStructureFieldInfoResult([NotNull] IUAReadOnlyDataTypeSchema readOnlyDataTypeSchema, bool requireBaseDataTypes)
    {
        // Argument validation.
        Always.RequiresNotNull(readOnlyDataTypeSchema, nameof(readOnlyDataTypeSchema));

        ValueResult<UADataTypeDescription> dataTypeDescriptionResult =
            readOnlyDataTypeSchema.FindDataTypeDescription(DataTypeId, false);
        if (!dataTypeDescriptionResult.Succeeded)
            return ValueResult.FromFailed<UAStructureFieldInfo>(dataTypeDescriptionResult);

        UADataTypeDescription? dataTypeDescription = dataTypeDescriptionResult.Value;
        if (dataTypeDescription is null)
        {
            return ValueResult.Failure<UAStructureFieldInfo>(
                new CustomException($"In OPC UA structure field '{Name}', " +
                    $"data type description was not found for data type Id: {DataTypeId}.").SetErrorId(
                    "BriviNex.{355C708B}")
                );
        }

        ValueResult<UADataTypeInfo> dataTypeInfoResult =
            dataTypeDescription.ToUADataTypeInfoResult(readOnlyDataTypeSchema, requireBaseDataTypes);
        if (!dataTypeInfoResult.Succeeded)
            return ValueResult.FromFailed<UAStructureFieldInfo>(dataTypeInfoResult);
        UADataTypeInfo dataTypeInfo = dataTypeInfoResult.Value;

        return ValueResult.Success(new UAStructureFieldInfo(Name, Description, dataTypeInfo, ValueRank,
            ArrayDimensions, MaximumStringLength, IsOptional));
    }

    public override object Clone()
    {
        return DeepClone();
    }

    #endregion


    #region ISerializable implementation

    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // Argument validation.
        Always.RequiresNotNull(info, nameof(info));

        // Base class implementation
        base.GetObjectData(info, context);

        // Store own data
        info.AddValue(nameof(ArrayDimensions), ArrayDimensions);
        info.AddValue(nameof(DataTypeId), DataTypeId);
        info.AddValue(nameof(Description), Description);
        info.AddValue(nameof(IsOptional), IsOptional);
        info.AddValue(nameof(MaximumStringLength), MaximumStringLength);
        info.AddValue(nameof(Name), Name);
        info.AddValue(nameof(ValueRank), ValueRank);
    }

    #endregion


    #region _UAStructureField interface implementation

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UAStructureField.DisplayString => ToString();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UAStructureField.Description {
        get => Description;
        set => Description = value ?? "";
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UAStructureField.Name {
        get => Name;
        set => Name = value ?? "";
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    object[] _UAStructureField.ArrayDimensions
    {
        get => _arrayDimensions.Cast<object>().ToArray();
        set => _arrayDimensions = value.PassThroughAllNonNull(nameof(value)).Select(Convert.ToInt64).ToArray();
    }

    void _UAStructureField.SetDecimalArrayDimensions(ref decimal[] value)
    {
        // Argument validation.
        Always.RequiresNotNull(value, nameof(value));

        ArrayDimensions = value.Select(Convert.ToInt64).ToArray();
    }

    _ValueResult _UAStructureField.ToUAStructureFieldInfoResult(object readOnlyDataTypeSchema, bool requireBaseDataTypes)
    {
        // Argument validation.
        Always.RequiresNotNull(readOnlyDataTypeSchema, nameof(readOnlyDataTypeSchema));

        return ToUAStructureFieldInfoResult((IUAReadOnlyDataTypeSchema) readOnlyDataTypeSchema, requireBaseDataTypes);
    }

    Type _UAStructureField.GetType()
    {
        return GetType();
    }

    #endregion


    #region Protected Methods

    /// <summary>
    /// Determines whether two instances are equal.
    /// </summary>
    /// <param name="other">The other instance.</param>
    /// <returns>True if the two instances are equal; false otherwise.</returns>

    protected bool Equals([NotNull] UAStructureField other)
    {
        // Argument validation.
        Always.RequiresNotNull(other, nameof(other));

        return
            base.Equals(other) &&
            _arrayDimensions.SequenceEqual(other._arrayDimensions) &&
            _dataTypeId.Equals(other._dataTypeId) &&
            _description == other._description &&
            _maximumStringLength == other._maximumStringLength &&
            _name == other._name &&
            _valueRank == other._valueRank &&
            IsOptional == other.IsOptional;
    }

    /// <summary>
    /// Reads XML element.
    /// </summary>
    /// <param name="reader">The XmlReader where to read from</param>

    protected override void ReadXmlElement(XmlReader reader)
    {
        // Argument validation.
        Always.RequiresNotNull(reader, nameof(reader));

        // Base class implementation
        base.ReadXmlElement(reader);

        // Read own data
        ArrayDimensions = reader.DeserializeListOrEmpty(nameof(ArrayDimensions), XmlNs,
            xmlReader => xmlReader.ReadElementContentAsLong("Element", XmlNs)).ToArray();
        DataTypeId = reader.DeserializeNotNull<UANodeId>(nameof(DataTypeId), XmlNs);
        Description = reader.ReadElementContentAsStringWithDefault(nameof(Description), XmlNs, "");
        MaximumStringLength = reader.ReadElementContentAsLongWithDefault(nameof(MaximumStringLength), XmlNs, UInt32.MinValue);
        Name = reader.ReadElementContentAsStringWithDefault(nameof(Name), XmlNs, "");
        ValueRank = reader.ReadElementContentAsIntWithDefault(nameof(ValueRank), XmlNs, -1);
        IsOptional = reader.ReadElementContentAsBooleanWithDefault(nameof(IsOptional), XmlNs, false);
    }

    /// <summary>
    /// Writes XML element.
    /// </summary>
    /// <param name="writer">The XmlWriter where to write to</param>

    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Argument validation.
        Always.RequiresNotNull(writer, nameof(writer));

        // Base class implementation
        base.WriteXmlElement(writer);

        // Write own data
        writer.SerializeSequenceIfNotEmpty(nameof(ArrayDimensions), XmlNs, ArrayDimensions, (xmlWriter, l) =>
            xmlWriter.WriteElementStringAsLong("Element", XmlNs, l));
        writer.Serialize(nameof(DataTypeId), XmlNs, DataTypeId);
        writer.WriteElementStringWithDefault(nameof(Description), XmlNs, Description, "");
        writer.WriteElementStringAsLongWithDefault(nameof(MaximumStringLength), XmlNs, MaximumStringLength, UInt32.MinValue);
        writer.WriteElementStringWithDefault(nameof(Name), XmlNs, Name, "");
        writer.WriteElementStringAsIntWithDefault(nameof(ValueRank), XmlNs, ValueRank, -1);
        writer.WriteElementStringAsBooleanWithDefault(nameof(IsOptional), XmlNs, IsOptional, false);
    }

    #endregion


    #region Private Methods

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => this.DataContractStaticNamespace();

    [NotNull]
    private UAStructureField DeepClone()
    {
        return new UAStructureField(this);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    // ReSharper disable UnusedMember.Local

    private void ResetArrayDimensions()
    {
        ArrayDimensions = Array.Empty<long>();
    }

    private bool ShouldSerializeArrayDimensions()
    {
        return ArrayDimensions.Length != 0;
    }

    private void ResetDataTypeId()
    {
        DataTypeId = UANodeId.Null;
    }

    private bool ShouldSerializeDataTypeId()
    {
        return !DataTypeId.IsNull;
    }

    // ReSharper restore UnusedMember.Local

    #endregion


    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _maximumStringLength;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private long[] _arrayDimensions = Array.Empty<long>();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UANodeId _dataTypeId = UANodeId.Null;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _description = string.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _name = string.Empty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _valueRank = -1;

    #endregion
}

}
