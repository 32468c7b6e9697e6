using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.DataTypeModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.DataTypeModel
{
#region Class

/// <summary>
/// A data of (tagged) union data type.
/// </summary>
/// <remarks>
/// Use the <see cref="UnionData"/> class (or more precisely, the <see cref="UnionValue"/> class) to represent a value
/// of the Union data type, as defined in the OPC UA specification.
/// </remarks>

[Description("A data of (tagged) union data type.")]
[DisplayName("Union Data")]
[Guid("95105859-094B-47C2-82A7-368883C7C954")]

[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[ComDefaultInterface(typeof(_UnionData))]

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
                                                              "Version=5.84.374.1, " +
                                                              "Culture=neutral, " +
                                                              "PublicKeyToken=c45dd07c296c13ff")]
[Instances("BriviNex.BaseLibFactory.DataTypeModel.UnionDataInstances, BriviNex.BaseLibFactory, " +
                                                                     "Version=5.84.374.1, " +
                                                                     "Culture=neutral, " +
                                                                     "PublicKeyToken=c45dd07c296c13ff")]

[TypeDescriptionProvider(typeof(TypeDescriptionProvider<UnionData, UnionDataTypeDescriptor>))]

[CLSCompliant(true)]
[Serializable]
public sealed class UnionData: GenericData, _UnionData
{
    #region Construction

    /// <summary>
    /// Default constructor.
    /// </summary>
    public UnionData()
    :
        this(null, string.Empty, null)
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="fieldName">
    /// The name of the field that is currently used in the union.
    /// </param>
    /// <param name="fieldValue">
    /// Data of the union field that is about to be used.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="fieldName"/> is null.</para>
    /// </exception>
    public UnionData([NotNull] string fieldName, [CanBeNull] GenericData fieldValue)
    :
        this(null, Always.PassThroughNonNull(fieldName, nameof(fieldName)), fieldValue)
    {
    }


    /// <summary>
    /// Deep copy constructor.
    /// </summary>
    /// <param name="unionData">
    /// The object to copy data from.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="unionData"/> is null.</para>
    /// </exception>
    public UnionData([NotNull] UnionData unionData)
    :
        base(Always.PassThroughNonNull(unionData, nameof(unionData)))
    {
        // The field name is a string and is shared as is, while the field value is cloned so the
        // copy never aliases the source's data.
        _fieldName = unionData.FieldName;
        FieldValue = ObjectUtilities.NullOrClone(unionData.FieldValue);
    }


    /// <summary>
    /// Data type constructor.
    /// </summary>
    /// <param name="dataType">
    /// The data type of the data item.
    /// </param>
    public UnionData([CanBeNull] UnionDataType dataType)
    :
        this(dataType, string.Empty, null)
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="dataType">
    /// The data type of the data item.
    /// </param>
    /// <param name="fieldName">
    /// The name of the field that is currently used in the union.
    /// </param>
    /// <param name="fieldValue">
    /// Data of the union field that is about to be used. If null, <see cref="FieldValue"/> will be set to null.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="fieldName"/> is null.</para>
    /// </exception>
    public UnionData([CanBeNull] UnionDataType dataType, [NotNull] string fieldName, [CanBeNull] GenericData fieldValue)
    {
        // The null check on the field name comes first, so a rejected name leaves no half-set
        // instance; an empty name is allowed and means no field is selected.
        Always.RequiresNotNull(fieldName, nameof(fieldName));
        // The data type goes through the base property, which may reject a type that is not a
        // union type; see TryCheckDataType.
        DataType = dataType;
        _fieldName = fieldName;
        FieldValue = fieldValue;
    }
    #endregion

    #region Serialization / deserialization

    private UnionData([NotNull] SerializationInfo info, StreamingContext context)
    :
        base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // The names read here must match those written by GetObjectData, or deserialization of
        // stored data fails.
        _fieldName = info.GetStringNotNull(nameof(FieldName));
        FieldValue = info.GetObject<GenericData>(nameof(FieldValue));
    }
    #endregion

    #region Interoperability

    /// <summary>
    /// Determines whether or not two instances are considered equal.
    /// </summary>
    /// <param name="left">The first instance.</param>
    /// <param name="right">The second instance.</param>
    /// <returns>True if both instances are considered equal; otherwise false.</returns>
    public static bool operator ==([CanBeNull] UnionData left, [CanBeNull] UnionData right)
    {
        return Equals(left, right);
    }


    /// <summary>
    /// Determines whether or not two instances are not considered equal.
    /// </summary>
    /// <param name="left">The first instance.</param>
    /// <param name="right">The second instance.</param>
    /// <returns>True if both instances are not considered equal; otherwise false.</returns>
    public static bool operator !=([CanBeNull] UnionData left, [CanBeNull] UnionData right)
    {
        return !Equals(left, right);
    }
    #endregion

    #region General properties

    /// <summary>
    /// Gets the data field that is currently in use.
    /// </summary>
    /// <value>
    /// The currently used field, or null if none.
    /// </value>
    [DefaultValue((string)null)]
    [Description("The data field that is currently in use.")]
    [DisplayName("Current Field")]
    [PropertyBehavior(true)]
    public DataField CurrentField
    {
        get
        {
            // With no data type there are no fields to look up, so the current field is null
            // rather than an exception.
            UnionDataType dataType = DataType;
            if (dataType == null)
                return null;

            // The lookup uses FieldName as stored; an empty or unknown name yields null here,
            // which TryValidate reports as an error for a non-empty name.
            return dataType.DataFields.Find(FieldName);
        }
    }
    #endregion

    #region Member fields

    /// <summary>
    /// The associated union data type.
    /// </summary>
    /// <value>
    /// The union data type. Can be null if the data item has not yet been associated with a type.
    /// </value>
    [DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
    [Description("The associated union data type.")]
    [DefaultValue((string)null)]
    [DisplayName("Data Type")]

    [PropertyBehavior(true)]
    public new UnionDataType DataType
    {
        // The cast is kept sound by TryCheckDataType, which refuses any data type that is not a
        // UnionDataType.
        get => (UnionDataType)base.DataType;
        set => base.DataType = value;
    }


    /// <summary>
    /// Determines which of the data fields is in use.
    /// </summary>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="value"/> is null.</para>
    /// </exception>
    [Description("Determines which of the data fields is in use.")]
    [DefaultValue("")]
    [DisplayName("Field Name")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public string FieldName
    {
        get => _fieldName;
        // Null is refused so the backing field always holds a string; use an empty string to clear
        // the selection.
        set => _fieldName = Always.PassThroughNonNull(value, nameof(value));
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _fieldName;


    /// <summary>
    /// The value of the currently used data field.
    /// </summary>
    /// <remarks>It is assumed that the value and its data type are compatible. If they are not compatible, the union
    /// data item will not be considered valid.</remarks>
    [Description("The value of the currently used data field.")]
    [DefaultValue((string)null)]
    [DisplayName("Field Value")]

    [PropertyBehavior(true)]
    public GenericData FieldValue { get; set; }
    #endregion

    #region Data comparison

    /// <summary>
    /// Determines whether the specified object is equal to this one.
    /// </summary>
    /// <param name="obj">
    /// The object to compare to.
    /// </param>
    /// <returns>
    /// True if obj is equal to this one; otherwise false.
    /// </returns>
    public override bool Equals(object obj)
    {
        // Only another UnionData can compare equal; a different GenericData subtype with the same
        // fields does not.
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        UnionData t = obj as UnionData;
        return t != null && Equals(t);
    }


    public override int GetHashCode()
    {
        unchecked
        {
            // The base hash, the field name and the field value are mixed so that values equal
            // under Equals hash alike.
            int result = base.GetHashCode();
            result = (result*397) ^ _fieldName.GetHashCode();
            // Because ?? binds looser than ^, a null field value makes the whole expression yield
            // 0 instead of the partial result.
            result = result ^ FieldValue?.GetHashCode() ?? default;
            return result;
        }
    }
    #endregion

    #region Data validation

    /// <summary>
    /// Performs validation of the current data against its data type.
    /// </summary>
    /// <returns>
    /// The exception signalling that validation failed.
    /// </returns>
    public override Exception TryValidate()
    {
        // Base validation runs first and its failure is returned unchanged, so union-specific
        // checks never see an invalid base.
        Exception exception = base.TryValidate();
        if (exception != null)
            return exception;
        // An empty field name stands for an empty union, which is valid only if no field value is
        // set.
        if (string.IsNullOrEmpty(FieldName))
        {
            if (FieldValue != null)
                return new CustomException($@"Field data of empty union data type ""{DataType}"" is not null.").SetErrorId("BriviNex.{8BBD5B92}");
            return null;
        }

        // The order of checks below decides which error id the caller gets when several rules fail
        // at once.
        DataField dataField = CurrentField;
        if (dataField == null)
            return new CustomException($@"Field ""{FieldName}"" not found in data fields of union data type ""{DataType}"".").SetErrorId("BriviNex.{922E6C06}");
        if (dataField.IsLength)
            return new CustomException($@"Field ""{FieldName}"" of union data type ""{DataType}"" must not be a length field.").SetErrorId("BriviNex.{157A642B}");
        if (dataField.IsOptional)
            return new CustomException($@"Field ""{FieldName}"" of union data type ""{DataType}"" must not be optional.").SetErrorId("BriviNex.{C6F52202}");
        if (dataField.IsSwitch)
            return new CustomException($@"Field ""{FieldName}"" of union data type ""{DataType}"" must not be a switch field.").SetErrorId("BriviNex.{369877A2}");
        // A selected field must carry data; only the empty union may have a null value.
        if (FieldValue == null)
            return new CustomException($@"Field ""{FieldName}"" of union data type ""{DataType}"" has null data.").SetErrorId("BriviNex.{681EEBD7}");
        // The validity of the union finally rests on the validity of the chosen field's data.
        return FieldValue.TryValidate();
    }
    #endregion

    #region Deep cloning

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    UnionData DeepClone()
    {
        // Clone goes through the copy constructor, so it is deep in the same way: the field value
        // is cloned and the name is shared.
        return new UnionData(this);
    }
    #endregion

    #region ICloneable Members

    public override object Clone()
    {
        return DeepClone();
    }
    #endregion

    #region Serialization / deserialization

    /// <summary>
    /// Order and names here must match the serialization constructor, which reads FieldName and
    /// FieldValue back.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        info.AddValue(nameof(FieldName), FieldName);
        info.AddValue(nameof(FieldValue), FieldValue);
    }
    #endregion

    #region Helper methods

    bool Equals([NotNull] UnionData other)
    {
        if (!base.Equals(other))
            return false;
        // Field names are compared by ordinal and case-sensitive string equality.
        if (!_fieldName.Equals(other._fieldName))
            return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, "FieldName");
        // A failed comparison is annotated with the member name so callers can tell which member
        // differed.
        return Equals(FieldValue, other.FieldValue) || false.AnnotateWithMemberName(Object2.EqualsAnnotationList, "FieldValue");
    }


    [CanBeNull]
    DataField GetDataField([NotNull] string name)
    {
        UnionDataType dataType = DataType;
        if (dataType == null)
            return null;
        return dataType.DataFields.Find(name);
    }
    #endregion

    #region XML serialization

    /// <summary>
    /// Generates an XML string that represents the current object.
    /// </summary>
    /// <param name="format">
    /// Format of the string representation.
    /// </param>
    /// <param name="formatProvider">
    /// Format provider to use.
    /// </param>
    /// <returns>
    /// An XML-formatted string representation of the object.
    /// </returns>
    public override string ToString(string format, IFormatProvider formatProvider)
    {
        // A null field value contributes nothing, so an empty union ends in "union  = ".
        return base.ToString(format, formatProvider) + "union " + FieldName + " = " + FieldValue?.ToString(format, formatProvider);
    }
    #endregion

    #region XML serialization helper methods

    [MustUseReturnValue]
    [ThrowsNothing]
    protected override ArgumentException TryCheckDataType(DataType dataType)
    {
        var ae = base.TryCheckDataType(dataType);
        if (ae != null)
            return ae;
        if (dataType != null)
        {
            // A null data type is accepted so that a union can exist before it is associated with
            // a type.
            if (!(dataType is UnionDataType))
                return new ArgumentException(string.Format(CultureInfo.CurrentCulture, @"The data type ""{0}"" is not compatible with {1}.", dataType.GetType(), GetType().Name), nameof(dataType)).SetErrorId("BriviNex.{11297FBD}");
        }
        return null;
    }
    #endregion

    #region XML serialization helper methods

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    string XmlNs => ObjectUtilities.DataContractStaticNamespace<UnionData>(this);
    #endregion

    #region XML serialization

    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        // The data type element is written only when set, and ReadXmlElement reads it back only if
        // present.
        writer.SerializeIfNotNull("DataType", XmlNs, DataType);
        // An empty field name matches the default, so the read side gets an empty string when the
        // element is absent.
        writer.WriteElementStringWithDefault("FieldName", XmlNs, FieldName, string.Empty);
        writer.PolymorphicSerialize("FieldValue", XmlNs, FieldValue);
    }
    #endregion

    #region XML serialization

    /// <summary>
    /// Elements are read in the same order WriteXmlElement writes them, which the reader depends
    /// on.
    /// </summary>
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);
        DataType = reader.DeserializeIfPresent<UnionDataType>("DataType", XmlNs);
        FieldName = reader.ReadElementContentAsStringWithDefault("FieldName", XmlNs, string.Empty);
        FieldValue = reader.PolymorphicDeserialize<GenericData>("FieldValue", XmlNs);
    }
    #endregion

    #region ComTypes._UnionData

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UnionData.DisplayString => ToString();
    EnumerationData _UnionData.AsEnumerationData()
    {
        return ((_GenericData)this).AsEnumerationData();
    }
    OpaqueData _UnionData.AsOpaqueData()
    {
        return ((_GenericData)this).AsOpaqueData();
    }
    PrimitiveData _UnionData.AsPrimitiveData()
    {
        return ((_GenericData)this).AsPrimitiveData();
    }
    SequenceData _UnionData.AsSequenceData()
    {
        return ((_GenericData)this).AsSequenceData();
    }
    StructuredData _UnionData.AsStructuredData()
    {
        return ((_GenericData)this).AsStructuredData();
    }
    UnionData _UnionData.AsUnionData()
    {
        return ((_GenericData)this).AsUnionData();
    }
    string _UnionData.ToString(string format)
    {
        // COM callers may pass null, which is mapped to an empty format string.
        return this.ToString(format ?? "");
    }

    /// <summary>
    /// COM callers may pass null, which becomes an empty string so the non-null rule on FieldName
    /// holds.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _UnionData.FieldName { get => FieldName; set => FieldName = value ?? string.Empty; }

    Type _UnionData.GetType()
    {
        return GetType();
    }
    #endregion

    #region Diagnostics

    [UsedImplicitly]
    void ObjectInvariant()
    {
    }
    #endregion
}
#endregion

#region General Notes

//
// 28-Aug-2018  Now constructor without field value argument leaves it NULL (not constructing a new object).
//
#endregion
}
