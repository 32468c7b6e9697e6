using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.DataTypeModel.ComTypes;
using BriviNex.BaseLib.DataTypeModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.BaseLib.DataTypeModel
{

/// <summary>
/// A data type that represents a countable number of ordered values.
/// </summary>
/// <remarks>
/// Examples of sequence are: one-dimensional arrays, strings, lists.
/// </remarks>
[Serializable]
[ComVisible(true)]
[Guid("E7E97DE4-03D9-4B09-94F2-15192AF6B948")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_SequenceDataType))]
[CLSCompliant(true)]
[DisplayName("Sequence Data Type")]
[Description("A data type that represents a countable number of ordered values.")]
[InheritTesters(false)]
[Instances("BriviNex.BaseLibFactory.DataTypeModel.SequenceDataTypeInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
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
public sealed class SequenceDataType : DataType, _SequenceDataType
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public SequenceDataType()
        : this(new PrimitiveDataType())
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="elementDataType">The data type of the elements.</param>
    public SequenceDataType([CanBeNull] DataType elementDataType)
        : this(-1, elementDataType)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="length">The length.</param>
    /// <param name="elementDataType">The data type of the elements.</param>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public SequenceDataType([ValueLimits(-1, long.MaxValue)] long length, [CanBeNull] DataType elementDataType)
        : this(string.Empty, string.Empty, elementDataType, length)
    {
        // The chained constructor already rejects a length below -1, so this repeated check only
        // restates the rule at this entry point; -1 means the length is unknown.
        Always.Requires<ArgumentOutOfRangeException>(length >= -1, "length");
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="sequenceDataType">The object to copy from.</param>
    public SequenceDataType([NotNull] SequenceDataType sequenceDataType)
        : base(Always.PassThroughNonNull(sequenceDataType, "sequenceDataType"))
    {
        IsFirstArrayDimension = sequenceDataType.IsFirstArrayDimension;
        // The backing field is copied directly rather than through the Length setter, which skips
        // the range check because the source instance already holds a valid value.
        _length = sequenceDataType.Length;
        // The element type is cloned so the copy never shares a mutable element description with
        // the source; a null element type stays null.
        ElementDataType = sequenceDataType.ElementDataType?.TypedClone();
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">The name of the data type.</param>
    /// <param name="elementDataType">The data type of the elements.</param>
    public SequenceDataType([NotNull] string name, [CanBeNull] DataType elementDataType)
        : this(Always.PassThroughNonNull(name, "name"), elementDataType, -1)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">The name of the data type.</param>
    /// <param name="elementDataType">The data type of the elements.</param>
    /// <param name="length">The length.</param>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public SequenceDataType([NotNull] string name, [CanBeNull] DataType elementDataType, [ValueLimits(-1, long.MaxValue)] long length)
        : this(Always.PassThroughNonNull(name, "name"), string.Empty, elementDataType, length)
    {
        Always.Requires<ArgumentOutOfRangeException>(length >= -1, "length");
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">The name by which the type is known.</param>
    /// <param name="fullName">The fully qualified name of the type.</param>
    /// <param name="elementDataType">The data type of the elements.</param>
    /// <param name="length">The length.</param>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public SequenceDataType([NotNull] string name, [NotNull] string fullName, [CanBeNull] DataType elementDataType,
        [ValueLimits(-1, long.MaxValue)] long length)
        : base(Always.PassThroughNonNull(name, "name"), Always.PassThroughNonNull(fullName, "fullName"))
    {
        Always.Requires<ArgumentOutOfRangeException>(length >= -1, "length");
        ElementDataType = elementDataType;
        _length = length;
    }

    /// <summary>
    /// Contructor (for deserialization).
    /// </summary>
    /// <param name="info">The serialization information.</param>
    /// <param name="context">The streaming context.</param>
    private SequenceDataType([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, "info"), context)
    {
        // The three values read here must use the same names that GetObjectData writes:
        // "ElementDataType", "IsFirstArrayDimension" and "Length".
        ElementDataType = info.GetObject<DataType>("ElementDataType");
        IsFirstArrayDimension = info.GetBoolean("IsFirstArrayDimension");
        // The length is stored straight into the field, so a stream holding a value below -1 is
        // accepted without the setter's range check.
        _length = info.GetInt64("Length");
    }

    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>True if the two objects are equal, false otherwise.</returns>
    [SuppressMessage("Usage", "CA2225")]
    public static bool operator ==([CanBeNull] SequenceDataType left, [CanBeNull] SequenceDataType right)
    {
        return Object.Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="left">The left operand.</param>
    /// <param name="right">The right operand.</param>
    /// <returns>True if the two objects are not equal, false otherwise.</returns>
    [SuppressMessage("Usage", "CA2225")]
    public static bool operator !=([CanBeNull] SequenceDataType left, [CanBeNull] SequenceDataType right)
    {
        return !Object.Equals(left, right);
    }

    /// <summary>
    /// Creates an array type.
    /// </summary>
    /// <param name="elementDataType">The type of the elements.</param>
    /// <returns>Creates instance.</returns>
    [NotNull]
    internal static SequenceDataType CreateArrayType([CanBeNull] DataType elementDataType)
    {
        // The name is the element name with "[]" appended, for example "Int32" becomes "Int32[]";
        // a null element type gives an empty name. The length stays -1.
        return new SequenceDataType(elementDataType is null ? string.Empty : elementDataType.Name + "[]", elementDataType);
    }

    /// <summary>
    /// Creates an array type.
    /// </summary>
    /// <param name="elementDataType">The type of the elements.</param>
    /// <param name="rank">The rank of the array (number of dimensions).</param>
    /// <returns>Creates instance.</returns>
    [NotNull]
    internal static SequenceDataType CreateArrayType([CanBeNull] DataType elementDataType, int rank)
    {
        // Note: recursion is OK, rank is low
        if (rank == 1)
            return CreateArrayType(elementDataType);
        // Each level wraps the previous one, so rank 3 with element "Int32" gives "Int32[][][]".
        // Rank must be at least 1, because a smaller value never reaches the rank == 1 stop.
        return CreateArrayType(CreateArrayType(elementDataType, rank - 1));
    }

    /// <summary>
    /// Gets the data type of the elements of the sequence.
    /// </summary>
    /// <value>A <see cref="DataType"/> object.</value>
    [DefaultValue(null)]
    [Description("The data type of the elements of the sequence.")]
    [DisplayName("Element Data Type")]
    [PropertyBehavior(true)]
    public DataType ElementDataType { get; set; }

    /// <summary>
    /// Determines whether the sequences represents the first dimension of an array.
    /// </summary>
    /// <value>Returns or accepts a <b>Boolean</b> value.</value>
    [DefaultValue(true)]
    [Description("Determines whether the sequences represents the first dimension of an array.")]
    [DisplayName("Is First Array Dimension")]
    [PropertyBehavior(true)]
    public bool IsFirstArrayDimension { get; set; } = true;

    // This field holds -1 for an unknown length, or a count of zero or more.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long _length;

    /// <summary>
    /// Gets or sets how many elements the sequence has, as a 32-bit signed integer.
    /// </summary>
    /// <value>
    /// A <b>Int32</b> value. Equals to -1 when unknown (e.g. dynamic).
    /// </value>
    /// <remarks>
    /// This property is provided specifically for OPC DA. Use the <see cref="Length"/> instead.
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(-1)]
    [Description("How many elements the sequence has. Equals to -1 when unknown (e.g. dynamic). A 32-bit signed integer.")]
    [DisplayName("Int32 Length")]
    [PropertyBehavior(true)]
    [ValueLimits(-1, int.MaxValue)]
    public int Int32Length
    {
        get
        {
            // A length above int.MaxValue cannot be narrowed to Int32, so the getter throws
            // instead of returning a truncated value. The value -1 passes and stays -1.
            Always.RequiresState(Length <= int.MaxValue);
            return (int) Length;
        }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= -1, "value");
            // Any int of -1 or more widens to long without loss, so the Length setter accepts it.
            Length = value;
        }
    }

    /// <summary>
    /// Gets or sets how many elements the sequence has.
    /// </summary>
    /// <value>
    /// A <b>Int64</b> value. Equals to -1 when unknown (e.g. dynamic).
    /// </value>
    [DefaultValue(-1)]
    [Description("How many elements the sequence has. Equals to -1 when unknown (e.g. dynamic).")]
    [DisplayName("Length")]
    [PropertyBehavior(true)]
    [ValueLimits(-1, long.MaxValue)]
    public long Length
    {
        get { return _length; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= -1, "value");
            _length = value;
        }
    }

    #region 'System.Object' Specific Methods

    /// <summary>
    /// Determines whether the specified <b>Object</b> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <b>Object</b> to compare with this instance.</param>
    /// <returns><b>True</b> if the specified <b>Object</b> is equal to this instance; <b>False</b> otherwise.</returns>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        var typedOther = obj as SequenceDataType;
        // Only another SequenceDataType can be equal; other DataType subclasses with the same base
        // fields compare unequal.
        return typedOther is not null && Equals(typedOther);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>A <b>Int32</b> value that represents a hash code for this instance..</returns>
    public override int GetHashCode()
    {
        // The hash uses only the base fields, which keeps it consistent with Equals, since equal
        // sequences also have equal base fields.
        return base.GetHashCode();
    }

    #endregion

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>Copy of the current instance.</returns>
    public override object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>Copy of the current instance.</returns>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    private SequenceDataType DeepClone()
    {
        return new SequenceDataType(this);
    }

    #region 'Object2' Specific Methods

    /// <summary>
    /// Determines whether two <b>SequenceDataType</b> objects are equal in their values.
    /// </summary>
    /// <param name="other"><b>SequenceDataType</b> object to compare with this instance.</param>
    /// <returns><b>True</b> if the two objects are equivalent, <b>False</b> otherwise.</returns>
    private bool Equals([NotNull] SequenceDataType other)
    {
        // The cheaper scalar comparisons run before the element type comparison, which may recurse
        // through nested types.
        if (!base.Equals(other))
            return false;

        if (IsFirstArrayDimension != other.IsFirstArrayDimension)
        {
            return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(IsFirstArrayDimension));
        }

        if (_length != other._length)
        {
            return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(Length));
        }

        // The pair is pushed onto a shared cycle guard for the duration of the element comparison,
        // so self-referencing type graphs can be compared without unbounded recursion.
        using (new Stacker<Tuple<TypeMemberInfo, TypeMemberInfo>>(TypeMemberInfo.EqualsCycleProtection,
            Tuple.Create<TypeMemberInfo, TypeMemberInfo>(this, other)))
        {
            // This calls DataType's operator overload, so a null element type on both sides counts
            // as equal.
            if (ElementDataType != other.ElementDataType)
            {
                return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(ElementDataType));
            }
        }

        return true;
    }

    #endregion

    [UsedImplicitly]
    [SuppressMessage("ReSharper", "UnusedParameter.Local")]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Counterpart to the <see cref="Object.ToString()"/> method, which takes additional arguments.
    /// </summary>
    /// <param name="format">A format string.</param>
    /// <param name="formatProvider">An object that supplies format information, such as culture-specific format information, for the current instance. If null, <see cref="System.Globalization.CultureInfo.CurrentCulture"/> will be used.</param>
    /// <returns>A <see cref="String"/> representation of the current instance.</returns>
    public override string ToString(string format, IFormatProvider formatProvider)
    {
        var result = base.ToString(format, formatProvider);
        // A length of -1 is shown as "[*]" and a known length as "[5]"; for example "Name[5] of
        // Int32".
        var resultDimension = result + (Length == -1 ? "[*]" : $"[{Length}]") + " of ";
        switch (format)
        {
            case "V":
            {
                // When this instance is already being printed further up the same call, a marker
                // is returned instead of recursing forever.
                if (TypeMemberInfo.ToStringCycleProtection.Contains(this))
                    return result + "^^^" + Environment.NewLine;
                using (new Stacker<TypeMemberInfo>(TypeMemberInfo.ToStringCycleProtection, this))
                {
                    // The element description is indented under the sequence line. A null element
                    // type leaves the text ending in " of ".
                    return resultDimension
                        + ElementDataType?.ToString("V", formatProvider).IndentLines(2, 1, true);
                }
            }
            default:
                // Other formats print only the element type name, which keeps the output short and
                // free of recursion.
                return resultDimension + ElementDataType?.Name;
        }
    }

    #region 'DataType' Related Methods

    /// <summary>
    /// Determines whether the instance is the given data type, or contains, at any depth,
    /// no matter whether optional or not, any of the given data types.
    /// </summary>
    /// <param name="dataTypeList">List of references to data types to search for.</param>
    /// <returns>True if instance is the given data type or contains any of the inspected data types, false otherwise.</returns>
    /// <remarks>
    /// Warning: This method does not test for null references to data types. The <paramref name="dataTypeList"/> is assumed to
    /// contain only non-null references.
    /// </remarks>
    internal override bool AlwaysContainsAny(FunctionalList<DataType> dataTypeList)
    {
        if (ElementDataType is null)
            return false;
        // A sequence with an unknown length (-1) or a zero length may hold no elements, so it
        // never always contains the searched types.
        if (Length <= 0)
            return false;
        if (dataTypeList.ContainsReference(ElementDataType))
            return true;
        // This instance is added to the search list before descending, so a cycle back to it is
        // found by the reference check instead of looping.
        return ElementDataType.AlwaysContainsAny(dataTypeList.Insert(this));
    }

    /// <summary>
    /// Determines whether the instance is the given data type, or contains, at any depth,
    /// either optionally or unconditionally, any of the given data types.
    /// </summary>
    /// <param name="dataTypeList">List of references to data types to search for.</param>
    /// <returns>True if instance is the given data type or contains any of the inspected data types, false otherwise.</returns>
    /// <remarks>
    /// Warning: This method does not test for null references to data types. The <paramref name="dataTypeList"/> is assumed to
    /// contain only non-null references.
    /// </remarks>
    internal override bool ContainsAny(FunctionalList<DataType> dataTypeList)
    {
        if (ElementDataType is null)
            return false;
        // Unlike AlwaysContainsAny, the length is ignored here, because an element type counts as
        // contained even when it is only optional.
        if (dataTypeList.ContainsReference(ElementDataType))
            return true;
        return ElementDataType.ContainsAny(dataTypeList.Insert(this));
    }

    /// <summary>
    /// Determines whether the instance is the given data type, or contains, at any depth,
    /// optionally or not, any of the given data types.
    /// </summary>
    /// <param name="dataTypeList">List of references to data types to search for.</param>
    /// <returns>True if instance is the given data type or contains any of the inspected data types, false otherwise.</returns>
    /// <remarks>
    /// Warning: This method does not test for null references to data types. The <paramref name="dataTypeList"/> is assumed to
    /// contain only non-null references.
    /// </remarks>
    internal override bool IsWholeOrContainsAny(FunctionalList<DataType> dataTypeList)
    {
        if (ElementDataType is null)
            return false;
        if (dataTypeList.ContainsReference(ElementDataType))
            return true;
        // Matches are found by reference, not by value equality, so a structurally equal copy of a
        // searched type does not match.
        return ElementDataType.IsWholeOrContainsAny(dataTypeList.Insert(this));
    }

    #endregion

    #region Serialization (General)

    /// <summary>
    /// Gets the deserialization namespace.
    /// </summary>
    /// <value>A <b>String</b> value.</value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        get { return ObjectUtilities.DataContractStaticNamespace<SequenceDataType>(this); }
    }

    #endregion

    #region Serialization (.NET Serializable)

    /// <summary>Populates a <b>SerializationInfo</b> object with the data needed to serialize this instance.</summary>
    /// <param name="info">The <b>SerializationInfo</b> to populate with data for serialization.</param>
    /// <param name="context">The destination (see <b>StreamingContext</b>) for this serialization.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Invariant(s):
        Always.RequiresNotNull(info, "info");

        // The base data is written first; the deserialization constructor reads the base through
        // its own base call, so both sides stay in step.
        base.GetObjectData(info, context);

        // The key names here must match those read in the deserialization constructor.
        info.AddValue("ElementDataType", ElementDataType);
        info.AddValue("IsFirstArrayDimension", IsFirstArrayDimension);
        info.AddValue("Length", Length);
    }

    #endregion

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _SequenceDataType.DisplayString
    {
        // COM clients receive the default ToString output through this member.
        get { return ToString(); }
    }

    EnumerationDataType _SequenceDataType.AsEnumerationDataType()
    {
        return this.AsEnumerationDataType();
    }

    OpaqueDataType _SequenceDataType.AsOpaqueDataType()
    {
        return this.AsOpaqueDataType();
    }

    PrimitiveDataType _SequenceDataType.AsPrimitiveDataType()
    {
        return this.AsPrimitiveDataType();
    }

    SequenceDataType _SequenceDataType.AsSequenceDataType()
    {
        return this.AsSequenceDataType();
    }

    StructuredDataType _SequenceDataType.AsStructuredDataType()
    {
        return this.AsStructuredDataType();
    }

    UnionDataType _SequenceDataType.AsUnionDataType()
    {
        return this.AsUnionDataType();
    }

    // COM clients reach the runtime type through this member, which forwards to Object.GetType.
    Type _SequenceDataType.GetType()
    {
        return GetType();
    }

    #region Serialization (DataContractSerialization) + 'XmlSerializer'-Specific Members

    /// <summary>
    /// Converts the state of this object to an XML representation, making it the current element,
    /// using the given writer, backed by the given XML serializer context.
    /// </summary>
    /// <param name="writer">An <b>XmlWriter</b> instance to write the representation of this object to.</param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Invariant(s):
        Debug.Assert(writer is not null, "writer");
        Debug.Assert(writer.WriteState == WriteState.Element, "writer.WriteState == WriteState.Element");

        base.WriteXmlElement(writer);

        // Values equal to their defaults (true and -1) may be omitted, and the reader supplies the
        // same defaults, so both sides must keep these defaults in step.
        writer.WriteElementStringAsBooleanWithDefault("IsFirstArrayDimension", XmlNs, IsFirstArrayDimension, true);
        writer.WriteElementStringAsLongWithDefault("Length", XmlNs, Length, -1);
        // Element order must match ReadXmlElement: IsFirstArrayDimension, then Length, then
        // ElementDataType.
        writer.PolymorphicSerialize("ElementDataType", XmlNs, ElementDataType);
    }

    /// <summary>
    /// Initializes the state of this object from an XML representation, where the XML element
    /// is current, using the given reader.
    /// </summary>
    /// <param name="reader">An <b>XmlReader</b> to read the representation of this object from.</param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Invariant(s):
        Debug.Assert(reader is not null, "reader");
        Debug.Assert(reader.NodeType == XmlNodeType.Element, "reader.NodeType == XmlNodeType.Element");

        base.ReadXmlElement(reader);

        IsFirstArrayDimension = reader.ReadElementContentAsBooleanWithDefault("IsFirstArrayDimension", XmlNs, true);
        // This goes through the Length setter, so a value below -1 in XML throws an
        // ArgumentOutOfRangeException.
        Length = reader.ReadElementContentAsLongWithDefault("Length", XmlNs, -1);
        // The element type is read polymorphically, so any DataType subclass written by
        // PolymorphicSerialize can be restored here.
        ElementDataType = reader.PolymorphicDeserialize<DataType>("ElementDataType", XmlNs);
    }

    #endregion

} // class SequenceDataType

} // namespace BriviNex.BaseLib.DataTypeModel
