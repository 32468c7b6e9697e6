/*
 * Defines an abstract composite data type, which owns a collection of data fields, and a data
 * field, which pairs the name and members of its base with a data type that may be null and with
 * length, optional and switch flags. The composite and the field call into each other for copying,
 * equality, verbose text and the recursive containment checks, and each level passes a growing
 * list of types down to the next. Copying a composite copies every field, and copying a field
 * clones its type; a per-thread set of fields still being copied ends that recursion when a type
 * refers back to itself. Binary and XML serialization write and read matching member names, and
 * XML reads must follow the write order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.DataTypeModel.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.DataTypeModel;

/// <summary>
/// Base class for structured and union data types.
/// </summary>
/// <remarks>
/// <para>
/// This class is abstract, and its concrete derivations include <see cref="StructuredDataType"/> and <see cref="UnionDataType"/>.
/// Users will use those classes directly, not this class.
/// </para>
/// </remarks>
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_CompositeDataType))]
[ComVisible(false)]
[Description("Base class for structured and union data types.")]
[DisplayName("Composite Data Type")]
[Guid("5365C2F6-60D5-43A3-AC42-D7492D970854")]
[ClassInterface(ClassInterfaceType.None)]
[Serializable]
[InheritTesters(false)]
public abstract class CompositeDataType : DataType, _CompositeDataType, INonNullEnumerable<DataField>, IEnumerable<DataField>, IEnumerable
{
    /// <summary>
    /// Namespace used for the XML elements this class reads and writes, supplied by each concrete
    /// type.
    /// </summary>
    [NotNull]
    protected abstract string XmlNs { get; }

    /// <summary>
    /// Backing store for the fields. Normal construction and XML reading edit this one collection
    /// in place, while the serialization constructor assigns it once from the stored value.
    /// </summary>
    [ItemNotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly DataFieldCollection _dataFields = new();

    /// <summary>
    /// A collection of data fields of the composite data type.
    /// </summary>
    [DataMember]
    [Description("A collection of data fields of the composite data type.")]
    [DisplayName("Data Fields")]
    [ItemNotNull]
    public DataFieldCollection DataFields => _dataFields;

    /// <summary>
    /// Name and full name are checked before the base constructor runs, and the dataFields sequence
    /// is validated before any field is added.
    /// </summary>
    protected CompositeDataType([NotNull] string name, [NotNull] string fullName, [NotNull] IEnumerable<DataField> dataFields)
        : base(Always.PassThroughNonNull(name, "name"), Always.PassThroughNonNull(fullName, "fullName"))
    {
        Always.RequiresAllNotNull(dataFields, "dataFields");

        _dataFields.AddRange(dataFields);
    }

    protected CompositeDataType([NotNull] CompositeDataType compositeDataType)
        : base(Always.PassThroughNonNull(compositeDataType, "compositeDataType"))
    {
        // Copies each field with the DataField copy constructor, which also clones its data type,
        // so the new composite shares no field objects with the source, and no type objects unless
        // a type refers back to itself.
        _dataFields.AddRange(compositeDataType.DataFields.Select(field => new DataField(field)));
    }

    /// <summary>
    /// Reads the collection stored under "DataFields", the key GetObjectData writes, so renaming
    /// one key without the other breaks deserialization.
    /// </summary>
    protected CompositeDataType([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, "info"), context)
    {
        _dataFields = info.GetObjectNotNull<DataFieldCollection>("DataFields");
    }

    /// <summary>
    /// object.Equals(object, object) returns true for two nulls and false for one null before it
    /// calls the overridden Equals, so null operands never throw.
    /// </summary>
    public static bool operator ==([CanBeNull] CompositeDataType left, [CanBeNull] CompositeDataType right)
    {
        return Equals(left, right);
    }

    public static bool operator !=([CanBeNull] CompositeDataType left, [CanBeNull] CompositeDataType right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Rejects null, then appends to the owned collection; how duplicates are handled is left to
    /// DataFieldCollection.
    /// </summary>
    public void Add([NotNull] DataField dataField)
    {
        Always.RequiresNotNull(dataField, "dataField");

        _dataFields.Add(dataField);
    }

    /// <summary>
    /// Only another CompositeDataType can be equal; any other type returns false before the typed
    /// comparison runs.
    /// </summary>
    public override bool Equals(object? obj)
    {
        // Check for null.
        if (obj == null)
            return false;

        // Check for the same reference.
        if (ReferenceEquals(this, obj))
            return true;

        if (obj is CompositeDataType other)
            return Equals(other);

        return false;
    }

    /// <summary>
    /// Multiplying the base hash by 397 before the XOR mixes the two parts instead of letting equal
    /// values cancel. Equal composites match on both base members and fields, so both parts agree.
    /// </summary>
    public override int GetHashCode()
    {
        return (base.GetHashCode() * 397) ^ _dataFields.HashCodeOfElements();
    }

    /// <summary>
    /// Null names are rejected here; the COM entry point turns null into an empty string before it
    /// calls this method.
    /// </summary>
    public void Remove([NotNull] string fieldName)
    {
        Always.RequiresNotNull(fieldName, "fieldName");

        _dataFields.Remove(fieldName);
    }

    public void Remove([NotNull] DataField dataField)
    {
        Always.RequiresNotNull(dataField, "dataField");

        _dataFields.Remove(dataField);
    }

    public IEnumerator<DataField> GetEnumerator()
    {
        return _dataFields.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// The "V" format puts the field listing, indented by 2, under the base text; any other format
    /// returns the base text alone. A composite already on ToStringCycleProtection prints only its
    /// base text, "^^^" and a newline, so a type that contains itself prints a marker instead of
    /// recursing without end.
    /// </summary>
    public override string ToString(string? format, IFormatProvider? formatProvider)
    {
        var result = base.ToString(format, formatProvider);
        switch (format)
        {
            case "V":
                if (ToStringCycleProtection.Contains(this))
                {
                    return result + "^^^" + Environment.NewLine;
                }

                // This composite stays on the protection stack only while its fields are
                // formatted. Disposing the Stacker removes it, so a later, unrelated formatting of
                // the same type prints in full.
                using (new Stacker<TypeMemberInfo>(ToStringCycleProtection, this))
                {
                    var dataFields = _dataFields.ToString(format, formatProvider).IndentLines(2, true);
                    return result + Environment.NewLine + dataFields;
                }
            default:
                return result;
        }
    }

    /// <summary>
    /// Writes the collection under "DataFields", the key the serialization constructor reads.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, "info");

        base.GetObjectData(info, context);

        info.AddValue("DataFields", DataFields);
    }

    #region ComInterfaces: _CompositeDataType

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _CompositeDataType.DisplayString => ToString();

    EnumerationDataType _CompositeDataType.AsEnumerationDataType()
    {
        return this.AsEnumerationDataType();
    }

    OpaqueDataType _CompositeDataType.AsOpaqueDataType()
    {
        return this.AsOpaqueDataType();
    }

    PrimitiveDataType _CompositeDataType.AsPrimitiveDataType()
    {
        return this.AsPrimitiveDataType();
    }

    SequenceDataType _CompositeDataType.AsSequenceDataType()
    {
        return this.AsSequenceDataType();
    }

    StructuredDataType _CompositeDataType.AsStructuredDataType()
    {
        return this.AsStructuredDataType();
    }

    UnionDataType _CompositeDataType.AsUnionDataType()
    {
        return this.AsUnionDataType();
    }

    /// <summary>
    /// COM callers pass an untyped object. After the null check, the cast throws
    /// InvalidCastException when the object is not a DataField.
    /// </summary>
    void _CompositeDataType.Add(object? dataField)
    {
        Always.RequiresNotNull(dataField, "dataField");
        Add((DataField) dataField!);
    }

    void _CompositeDataType.Remove(string fieldName)
    {
        // Turns a null name from COM into an empty string so the non-null precondition of
        // Remove(string) is not triggered.
        Remove(StringUtilities.NullToEmpty(fieldName));
    }

    Type _CompositeDataType.GetType()
    {
        return GetType();
    }

    #endregion

    /// <summary>
    /// The field collections are compared only once the base members match. The pair of this and
    /// other stays on EqualsCycleProtection for the duration of that comparison. A field mismatch
    /// records "DataFields" on the annotation list before returning false.
    /// </summary>
    protected bool Equals([NotNull] CompositeDataType other)
    {
        Always.RequiresNotNull(other, "other");

        if (!base.Equals(other))
            return false;

        using (new Stacker<Tuple<TypeMemberInfo, TypeMemberInfo>>(EqualsCycleProtection, Tuple.Create((TypeMemberInfo) this, (TypeMemberInfo) other)))
        {
            if (!_dataFields.Equals(other._dataFields))
            {
                return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, "DataFields");
            }
        }

        return true;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Clearing first means fields held before the read do not survive it. The empty collection
    /// passed as the default matches WriteXmlElement, which omits the element when there are no
    /// fields.
    /// </summary>
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, "reader");

        base.ReadXmlElement(reader);
        DataFields.Clear();
        DataFields.AddRange(reader.DeserializeWithDefault("DataFields", XmlNs, new DataFieldCollection()));
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, "writer");

        base.WriteXmlElement(writer);
        if (DataFields.Count != 0)
            writer.Serialize("DataFields", XmlNs, DataFields);
    }

    /// <summary>
    /// Each of the three containment checks adds this composite to the list before handing it to
    /// the fields. A field whose type is this composite, or any enclosing type, is then found by
    /// reference, and the walk stops there instead of looping.
    /// </summary>
    internal override bool AlwaysContainsAny(FunctionalList<DataType> dataTypeList)
    {
        return DataFields.AlwaysContainsAny(dataTypeList.Insert(this));
    }

    internal override bool ContainsAny(FunctionalList<DataType> dataTypeList)
    {
        return DataFields.ContainsAny(dataTypeList.Insert(this));
    }

    /// <summary>
    /// Every field must qualify. A composite with no fields returns true, because All over an empty
    /// sequence is true, while one field with no type makes the result false.
    /// </summary>
    internal override bool IsWholeOrContainsAny(FunctionalList<DataType> dataTypeList)
    {
        return _dataFields.All(field => field.IsWholeOrContainsAny(dataTypeList.Insert(this)));
    }

    /// <summary>
    /// ResetDataFields and ShouldSerializeDataFields follow the component model pattern that
    /// designers find by reflection. Resetting clears the fields, and the property counts as
    /// changed only when at least one field exists.
    /// </summary>
    private void ResetDataFields()
    {
        DataFields.Clear();
    }

    private bool ShouldSerializeDataFields()
    {
        return DataFields.Count != 0;
    }
}

/// <summary>
/// A data field of a structured data type.
/// </summary>
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_DataField))]
[ComVisible(true)]
[Description("A data field of a structured data type.")]
[DisplayName("Data Field")]
[Guid("F7EAC0FC-8D6C-48F4-AA9E-CCC58CF2FECB")]
[ClassInterface(ClassInterfaceType.None)]
[Serializable]
[InheritTesters(false)]
[Instances("BriviNex.BaseLibFactory.DataTypeModel.DataFieldInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class DataField : TypeMemberInfo, _DataField
{
    /// <summary>
    /// The data type of the contents of the field.
    /// </summary>
    [DataMember]
    [DefaultValue(null)]
    [Description("The data type of the contents of the field.")]
    [DisplayName("Data Type")]
    [PropertyBehavior(true)]
    public DataType? DataType { get; set; }

    // Per-thread set, compared by reference, of fields whose copy constructor is still running. It
    // is created on the first copy and shared by nested copies on the same thread.
    [ThreadStatic]
    private static HashSet<DataField>? _fieldsBeingCopied;

    /// <summary>
    /// Determines whether the data field is complete, i.e. the data type is filled in.
    /// </summary>
    [Category("Classification")]
    [DefaultValue(true)]
    [Description("Determines whether the data field is complete, i.e. the data type is filled in.")]
    [DisplayName("Is Complete")]
    public bool IsComplete => DataType != null && DataType.IsComplete;

    /// <summary>
    /// Determines whether the data field is terminable, i.e. can produce a finite generic data.
    /// </summary>
    [Category("Classification")]
    [DefaultValue(true)]
    [Description("Determines whether the data field is terminable, i.e. can produce a finite generic data.")]
    [DisplayName("Is Terminable")]
    public bool IsTerminable => IsOptional || (DataType?.IsTerminable ?? false);

    /// <summary>
    /// Determines whether the field denotes a length of some sequence.
    /// </summary>
    [Category("Modifiers")]
    [DefaultValue(false)]
    [Description("Determines whether the field denotes a length of some sequence.")]
    [DisplayName("Is Length")]
    [PropertyBehavior(true)]
    public bool IsLength { get; set; }

    /// <summary>
    /// Determines whether the field may be omitted from the encoded data.
    /// </summary>
    [Category("Modifiers")]
    [DataMember]
    [DefaultValue(false)]
    [Description("Determines whether the field may be omitted from the encoded data.")]
    [DisplayName("Is Optional")]
    [PropertyBehavior(true)]
    public bool IsOptional { get; set; }

    /// <summary>
    /// Determines whether the field acts as a switch for some other field.
    /// </summary>
    [Category("Modifiers")]
    [DataMember]
    [DefaultValue(false)]
    [Description("Determines whether the field acts as a switch for some other field.")]
    [DisplayName("Is Switch")]
    [PropertyBehavior(true)]
    public bool IsSwitch { get; set; }

    // The type may be null, which leaves the field incomplete and, unless it is optional, not
    // terminable.
    public DataField([NotNull] string name, [CanBeNull] DataType dataType)
        : base(Always.PassThroughNonNull(name, "name"))
    {
        Always.RequiresNotNull(name, "name");

        DataType = dataType;
    }

    public DataField([NotNull] DataField dataField)
        : base(Always.PassThroughNonNull(dataField, "dataField"))
    {
        // Clones the data type so that editing the copy's type cannot change the source field; a
        // null type stays null. A field already being copied further up the stack shares the
        // source type, so a type that refers back to itself does not recurse forever.
        var fieldsBeingCopied = _fieldsBeingCopied ??= new HashSet<DataField>(ReferenceEqualityComparer<DataField>.Default);
        // A field found in the set is already being copied further up the stack, and its type is
        // only partly cloned. Example: type S has field f of type S. Copying f clones S, which
        // copies f again; that inner copy finds f in the set and reuses the original S.
        if (fieldsBeingCopied.Contains(dataField))
        {
            DataType = dataField.DataType;
        }
        else
        {
            using (new Stacker<DataField>(fieldsBeingCopied, dataField))
            {
                DataType = dataField.DataType?.TypedClone();
            }
        }
        // The flags are plain values and are copied directly.
        IsLength = dataField.IsLength;
        IsOptional = dataField.IsOptional;
        IsSwitch = dataField.IsSwitch;
    }

    // Leaves DataType null; the three flags keep their default of false.
    private DataField()
    {
        DataType = null;
    }

    // Reads the four members under the keys GetObjectData writes. GetBoolean throws for a missing
    // key, so both lists must change together.
    private DataField([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, "info"), context)
    {
        DataType = info.GetObject<DataType>("DataType");
        IsLength = info.GetBoolean("IsLength");
        IsOptional = info.GetBoolean("IsOptional");
        IsSwitch = info.GetBoolean("IsSwitch");
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    private DataField DeepClone()
    {
        // Goes through the copy constructor, so the clone holds a cloned type rather than the
        // source's type object.
        return new DataField(this);
    }

    // object.Equals(object, object) handles nulls: two null fields compare equal, and one null
    // gives false without throwing.
    public static bool operator ==([CanBeNull] DataField? left, [CanBeNull] DataField? right)
    {
        return Equals(left, right);
    }

    public static bool operator !=([CanBeNull] DataField? left, [CanBeNull] DataField? right)
    {
        return !Equals(left, right);
    }

    // Compares the base members first, then DataType, IsLength, IsOptional and IsSwitch in that
    // order. The first mismatch records its member name on Object2.EqualsAnnotationList and ends
    // the comparison.
    private bool Equals([NotNull] DataField other)
    {
        if (!base.Equals(other))
            return false;

        if (DataType != other.DataType)
        {
            // ReSharper disable once ExplicitCallerInfoArgument
            return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, "DataType");
        }
        if (IsLength != other.IsLength)
        {
            // ReSharper disable once ExplicitCallerInfoArgument
            return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, "IsLength");
        }
        if (IsOptional != other.IsOptional)
        {
            // ReSharper disable once ExplicitCallerInfoArgument
            return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, "IsOptional");
        }
        if (IsSwitch != other.IsSwitch)
        {
            // ReSharper disable once ExplicitCallerInfoArgument
            return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, "IsSwitch");
        }

        return true;
    }

    public override bool Equals(object? obj)
    {
        // Check for null.
        if (obj == null)
            return false;

        // Check for the same reference.
        if (ReferenceEquals(this, obj))
            return true;

        if (obj is DataField other)
            return Equals(other);

        return false;
    }

    // Hashes only the base members, so hashing never walks into the data type. Equal fields pass
    // the base comparison, so they share a hash as long as the base hash follows base equality.
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override object Clone()
    {
        return DeepClone();
    }

    // Example: base text "x" with IsLength and IsSwitch set gives the prefix "[x] length switch "
    // before the type; an empty base text drops the brackets. In "V" format a null type yields the
    // prefix and a newline. In the default format a null type interpolates as an empty string.
    public override string ToString(string? format, IFormatProvider? formatProvider)
    {
        var baseResult = base.ToString(format, formatProvider);
        var baseResultPrefix = baseResult.IsEmpty() ? string.Empty : "[" + baseResult + "] ";
        var fieldNature = string.Empty;
        if (IsLength)
            fieldNature += "length ";
        if (IsOptional)
            fieldNature += "optional ";
        if (IsSwitch)
            fieldNature += "switch ";
        var prefix = baseResultPrefix + fieldNature;
        switch (format)
        {
            case "V":
                if (DataType != null)
                {
                    return $"{prefix}{DataType:V}";
                }
                else
                {
                    return prefix + Environment.NewLine;
                }
            default:
                return $"{prefix}{DataType}";
        }
    }

    // Uses the keys read by the private serialization constructor. All four members are written,
    // whether or not they hold default values.
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, "info");

        base.GetObjectData(info, context);

        info.AddValue("DataType", DataType);
        info.AddValue("IsLength", IsLength);
        info.AddValue("IsOptional", IsOptional);
        info.AddValue("IsSwitch", IsSwitch);
    }

    #region ComInterfaces: _DataField

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._DataField.DisplayString => ToString();

    Type _DataField.GetType() => GetType();

    #endregion

    // XmlReader moves forward only, so elements are read in the order WriteXmlElement writes them:
    // DataType, IsLength, IsOptional, IsSwitch. Both sides pass false as each flag's default.
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);
        DataType = reader.PolymorphicDeserialize<DataType>("DataType", XmlNs);
        IsLength = reader.ReadElementContentAsBooleanWithDefault("IsLength", XmlNs, false);
        IsOptional = reader.ReadElementContentAsBooleanWithDefault("IsOptional", XmlNs, false);
        IsSwitch = reader.ReadElementContentAsBooleanWithDefault("IsSwitch", XmlNs, false);
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        // Paired with PolymorphicDeserialize on the read side, under the same element name and
        // namespace.
        writer.PolymorphicSerialize("DataType", XmlNs, DataType);
        writer.WriteElementStringAsBooleanWithDefault("IsLength", XmlNs, IsLength, false);
        writer.WriteElementStringAsBooleanWithDefault("IsOptional", XmlNs, IsOptional, false);
        writer.WriteElementStringAsBooleanWithDefault("IsSwitch", XmlNs, IsSwitch, false);
    }

    // Taken from this type's data contract namespace, so all of the field's XML elements use it.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => this.DataContractStaticNamespace();

    // Fields with no type never count, and neither do optional fields, since those may be omitted
    // from the encoded data. Otherwise the type matches by reference against the list, or its own
    // contents are searched with the type added.
    internal bool AlwaysContainsAny([ItemNotNull] [NotNull] FunctionalList<DataType> dataTypeList)
    {
        if (DataType == null)
            return false;

        if (IsOptional)
            return false;

        return dataTypeList.ContainsReference(DataType) || DataType.AlwaysContainsAny(dataTypeList.Insert(DataType));
    }

    // Unlike AlwaysContainsAny, an optional field still counts here; only a missing type gives
    // false.
    internal bool ContainsAny([ItemNotNull] [NotNull] FunctionalList<DataType> dataTypeList)
    {
        if (DataType == null)
            return false;

        return dataTypeList.ContainsReference(DataType) || DataType.ContainsAny(dataTypeList.Insert(DataType));
    }

    // A null type gives false, which also makes the enclosing composite's IsWholeOrContainsAny
    // false.
    internal bool IsWholeOrContainsAny([ItemNotNull] [NotNull] FunctionalList<DataType> dataTypeList)
    {
        if (DataType == null)
            return false;

        if (dataTypeList.ContainsReference(DataType))
            return true;

        return DataType.IsWholeOrContainsAny(dataTypeList.Insert(DataType));
    }
}
