using System;
using System.ComponentModel;
using System.Diagnostics;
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

namespace BriviNex.BaseLib.DataTypeModel;

/// <summary>
/// A data type that represents a countable number of ordered values.
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComDefaultInterface(typeof(_SequenceDataType))]
[ComVisible(true)]
[Description("A data type that represents a countable number of ordered values.")]
[DisplayName("Sequence Data Type")]
[Guid("E7E97DE4-03D9-4B09-94F2-15192AF6B948")]
[InheritTesters(false)]
[Instances("BriviNex.BaseLibFactory.DataTypeModel.SequenceDataTypeInstances, BriviNex.BaseLibFactory")]
[Serializable]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
public sealed class SequenceDataType : DataType, _SequenceDataType
{
#region Construction

    /// <summary>
    /// The default constructor. Initializes this object with default values.
    /// </summary>
    public SequenceDataType()
        : this(new PrimitiveDataType())
    {
    }

    /// <summary>
    /// Constructor that initializes the <see cref="ElementDataType"/> property.
    /// </summary>
    /// <param name="elementDataType">The initial value of the
    /// <see cref="ElementDataType"/> property.</param>
    public SequenceDataType([CanBeNull] DataType elementDataType)
        : this(-1, elementDataType)
    {
    }

    /// <summary>
    /// Constructor that initializes the <see cref="Length"/> property.
    /// </summary>
    /// <param name="length">The initial value of the <see cref="Length"/> property.</param>
    /// <param name="elementDataType">The initial value of the
    /// <see cref="ElementDataType"/> property.</param>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public SequenceDataType([ValueLimits(-1, long.MaxValue)] long length, [CanBeNull] DataType elementDataType)
        : this(string.Empty, string.Empty, elementDataType, length)
    {
        // The chained constructor has already stored the length by the time this runs, so the
        // range check repeats the one made there. Only -1 or a non-negative count is allowed.
        Always.Requires<ArgumentOutOfRangeException>(length >= -1, nameof(length));
    }

#endregion

#region Constructors for use by descendant classes

    /// <summary>
    /// Constructor that initializes the <see cref="DataType.Name"/> and
    /// <see cref="ElementDataType"/> properties.
    /// </summary>
    /// <param name="name">The initial value of the <see cref="DataType.Name"/> property.</param>
    /// <param name="elementDataType">The initial value of the
    /// <see cref="ElementDataType"/> property.</param>
    public SequenceDataType([NotNull] string name, [CanBeNull] DataType elementDataType)
        : this(Always.PassThroughNonNull(name, nameof(name)), elementDataType, -1)
    {
    }

    /// <summary>
    /// Constructor that initializes the <see cref="DataType.Name"/>, <see cref="Length"/>,
    /// and <see cref="ElementDataType"/> properties.
    /// </summary>
    /// <param name="name">The initial value of the <see cref="DataType.Name"/> property.</param>
    /// <param name="elementDataType">The initial value of the
    /// <see cref="ElementDataType"/> property.</param>
    /// <param name="length">The initial value of the <see cref="Length"/> property.</param>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public SequenceDataType(
        [NotNull] string name, [CanBeNull] DataType elementDataType, [ValueLimits(-1, long.MaxValue)] long length)
        : this(Always.PassThroughNonNull(name, nameof(name)), string.Empty, elementDataType, length)
    {
        // This repeats the range check of the constructor it chains to: -1 means the length is
        // unknown, and any value below it throws.
        Always.Requires<ArgumentOutOfRangeException>(length >= -1, nameof(length));
    }

    /// <summary>
    /// Constructor that initializes the <see cref="DataType.Name"/>, <see cref="DataType.FullName"/>, <see cref="Length"/>,
    /// and <see cref="ElementDataType"/> properties.
    /// </summary>
    /// <param name="name">The initial value of the <see cref="DataType.Name"/> property.</param>
    /// <param name="fullName">The initial value of the <see cref="DataType.FullName"/> property.</param>
    /// <param name="length">The initial value of the <see cref="Length"/> property.</param>
    /// <param name="elementDataType">The initial value of the <see cref="ElementDataType"/> property.</param>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public SequenceDataType(
        [NotNull] string name, [NotNull] string fullName, [CanBeNull] DataType elementDataType, [ValueLimits(-1, long.MaxValue)] long length)
        : base(Always.PassThroughNonNull(name, nameof(name)), Always.PassThroughNonNull(fullName, nameof(fullName)))
    {
        // Length must be -1, meaning unknown or dynamic, or a count of zero or more. Any other
        // value throws before a field is assigned.
        Always.Requires<ArgumentOutOfRangeException>(length >= -1, nameof(length));

        // The element type is stored by reference and not cloned, so the caller and this sequence
        // share it. Only the copy constructor clones it.
        ElementDataType = elementDataType;
        _length = length;
    }

#endregion

#region Copy constructors

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="sequenceDataType">The other instance.</param>
    public SequenceDataType([NotNull] SequenceDataType sequenceDataType)
        : base(Always.PassThroughNonNull(sequenceDataType, nameof(sequenceDataType)))
    {
        // This copies state the base copy constructor does not handle. The element type is
        // deep-cloned, so edits to the copy never reach the source.
        IsFirstArrayDimension = sequenceDataType.IsFirstArrayDimension;
        _length = sequenceDataType.Length;
        var subObject = sequenceDataType.ElementDataType;
        // A null element type stays null. Otherwise the clone keeps its runtime type because
        // TypedClone is used.
        ElementDataType = (subObject != null ? subObject.TypedClone() : null);
    }

#endregion

#region Constructor for deserialization

    /// <summary>
    /// Constructor for deserialization, as described at
    /// <see href="http://msdn2.microsoft.com/en-us/library/ty01x675(VS.80).aspx"/>.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    private SequenceDataType([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // These keys must match the names written in GetObjectData; renaming one on only one side
        // breaks round-tripping of stored data.
        ElementDataType = info.GetObject<DataType>("ElementDataType");
        IsFirstArrayDimension = info.GetBoolean("IsFirstArrayDimension");
        _length = info.GetInt64("Length");
    }

#endregion

#region Operators

    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="left">The left-side operand.</param>
    /// <param name="right">The right-side operand.</param>
    /// <returns>True if the left-side operand is equal to the right-side operand.</returns>
    public static bool operator ==([CanBeNull] SequenceDataType left, [CanBeNull] SequenceDataType right)
    {
        // ReSharper disable PossibleNullReferenceException
        return Equals(left, right);
        // ReSharper restore PossibleNullReferenceException
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="left">The left-side operand.</param>
    /// <param name="right">The right-side operand.</param>
    /// <returns>True if the left-side operand is not equal to the right-side operand.</returns>
    public static bool operator !=([CanBeNull] SequenceDataType left, [CanBeNull] SequenceDataType right)
    {
        // ReSharper disable PossibleNullReferenceException
        return !Equals(left, right);
        // ReSharper restore PossibleNullReferenceException
    }

#endregion

#region Internal Services

    /// <summary>
    /// Creates an array type based on the passed element type (first array dimension).
    /// </summary>
    /// <param name="elementDataType">The type of the element.</param>
    /// <returns>Created array type.</returns>
    [NotNull]
    internal static SequenceDataType CreateArrayType([CanBeNull] DataType elementDataType)
    {
        // For element "Int32" the name becomes "Int32[]". A null element gives an empty name, not
        // "[]".
        var name = (elementDataType != null ? elementDataType.Name + "[]" : string.Empty);
        var arrayDataType = new SequenceDataType(name, elementDataType);
        return arrayDataType;
    }

    /// <summary>
    /// Creates an array type based on the passed element type.
    /// </summary>
    /// <param name="elementDataType">The type of the element.</param>
    /// <param name="rank">The rank (the number of dimensions).</param>
    /// <returns>Created array type.</returns>
    [NotNull]
    internal static SequenceDataType CreateArrayType([CanBeNull] DataType elementDataType, int rank)
    {
        // Each extra rank wraps the type in one more sequence. For example, rank 3 gives
        // ((Elem[])[])[], named "Elem[][][]". A rank below 1 never reaches 1, so the recursion
        // does not end.
        return (rank != 1 ?
            CreateArrayType(CreateArrayType(elementDataType, rank - 1)) :
            CreateArrayType(elementDataType));
    }

#endregion

#region Public properties

    /// <summary>
    /// The data type of the elements of the sequence.
    /// </summary>                                                     
    [DefaultValue(null)]
    [Description("The data type of the elements of the sequence.")]
    [DisplayName("Element Data Type")]
    [PropertyBehavior(true)]
    public DataType? ElementDataType
    {
        get; set;
    }

    /// <summary>
    /// Determines whether the sequences represents the first dimension of an array.
    /// </summary>
    [DefaultValue(true)]
    [Description("Determines whether the sequences represents the first dimension of an array.")]
    [DisplayName("Is First Array Dimension")]
    [PropertyBehavior(true)]
    public bool IsFirstArrayDimension
    {
        get; set;
    } = true;

    /// <summary>
    /// How many elements the sequence has.
    /// Equals to -1 when unknown (e.g. dynamic).
    /// A 32-bit signed integer.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(-1)]
    [Description("How many elements the sequence has. Equals to -1 when unknown (e.g. dynamic). A 32-bit signed integer.")]
    [DisplayName("Int32 Length")]
    [PropertyBehavior(true)]
    [ValueLimits(-1, int.MaxValue)]
    public int Int32Length
    {
        get {
            // Length is a long, so values above int.MaxValue cannot be shown here; reading the
            // property in that state throws.
            Always.RequiresState((Length <= int.MaxValue));
            return (int) (Length);
        }                                   
        [Throws(typeof(ArgumentOutOfRangeException))]
        set {
            // The setter widens the int to a long and delegates to Length, so both properties
            // share one storage field and one range rule.
            Always.Requires<ArgumentOutOfRangeException>((value >= -1), nameof(value));
            Length = value;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _length;

    /// <summary>
    /// How many elements the sequence has.
    /// Equals to -1 when unknown (e.g. dynamic).
    /// </summary>
    [DefaultValue(-1)]
    [Description("How many elements the sequence has. Equals to -1 when unknown (e.g. dynamic).")]
    [DisplayName("Length")]
    [PropertyBehavior(true)]
    [ValueLimits(-1, long.MaxValue)]
    public long Length
    {
        get { return _length; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set {
            // Values below -1 throw. -1 means unknown, and zero or more is an exact element count.
            Always.Requires<ArgumentOutOfRangeException>((value >= -1), nameof(value));
            _length = value;
        }
    }

#endregion

#region Public methods

    /// <summary>
    /// Determines whether a specified object is equal to this instance.
    /// </summary>
    public override bool Equals(object? obj)
    {
        // null pattern
        if (obj == null)
        {
            return false;
        }

        // identity pattern
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Only an exact SequenceDataType matches. Other DataType kinds with equal base data still
        // compare unequal.
        if (!(obj is SequenceDataType other))
        {
            return false;
        }

        return Equals(other);
    }

    /// <summary>
    /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table.
    /// </summary>
    public override int GetHashCode()
    {
        // Only base data feeds the hash, so equal sequences always hash alike even though Length
        // and element type take part in Equals.
        return base.GetHashCode();
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    public override object Clone()
    {
        // Delegate to the strongly-typed overload
        return DeepClone();
    }

    /// <summary>
    /// Returns a string that represents this object. Overrides
    /// the inherited method.
    /// </summary>
    /// <param name="format">Format specifier.</param>
    /// <param name="formatProvider">Format provider.</param>
    public override string ToString(string? format, IFormatProvider? formatProvider)
    {
        var baseString = base.ToString(format, formatProvider);        
        // For a Length of 5 on "Int32[]", the prefix is "Int32[] [5] of "; an unknown length shows
        // as "[*]".
        var resultString = baseString + (Length == -1 ? "[*]" : $"[{Length}]") + " of ";

        if (format == @"V")
        {
            // With format "V" the element type is rendered in full, and a type already on the
            // stack prints "^^^" instead. Without this, a type that contains itself would recurse
            // until the stack overflows.
            if (ToStringCycleProtection.Contains(this))
            {
                return baseString + "^^^" + Environment.NewLine;
            }

            // Disposing the Stacker removes this instance again, so a type shared by sibling
            // branches is still printed in full in each branch.
            using (new Stacker<TypeMemberInfo>(ToStringCycleProtection, this))
            {
                return resultString + ElementDataType?.ToString(@"V", formatProvider).IndentLines(2, 1, true);
            }
        }

        {
            // Any other format prints only the element's name, which cannot recurse, so no cycle
            // protection is needed.
            return resultString + ElementDataType?.Name;
        }
    }

#endregion

#region Base class overrides

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize
    /// the target object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination for this serialization.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);

        // Keys written here must match the deserialization constructor exactly.
        info.AddValue("ElementDataType", ElementDataType);
        info.AddValue("IsFirstArrayDimension", IsFirstArrayDimension);
        info.AddValue("Length", Length);
    }

#endregion

#region _SequenceDataType Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _SequenceDataType.DisplayString => ToString();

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

    Type _SequenceDataType.GetType()
    {
        return GetType();
    }
#endregion

#region Xml Serialization Support

    /// <summary>
    /// Enables the class to participate in polymorphic XML deserialization.
    /// </summary>
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);
        // The defaults here must match the ones used when writing. An element left out because it
        // held its default reads back as that default.
        IsFirstArrayDimension = reader.ReadElementContentAsBooleanWithDefault(nameof(IsFirstArrayDimension), XmlNs, true);
        Length = reader.ReadElementContentAsLongWithDefault(nameof(Length), XmlNs, -1);
        // Elements are read in the same order WriteXmlElement writes them; reordering either side
        // breaks XML round-tripping.
        ElementDataType = reader.PolymorphicDeserialize<DataType>(nameof(ElementDataType), XmlNs);
    }

    /// <summary>
    /// Enables the class to participate in polymorphic XML serialization.
    /// </summary>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        writer.WriteElementStringAsBooleanWithDefault(nameof(IsFirstArrayDimension), XmlNs, IsFirstArrayDimension, true);
        writer.WriteElementStringAsLongWithDefault(nameof(Length), XmlNs, Length, -1);
        writer.PolymorphicSerialize(nameof(ElementDataType), XmlNs, ElementDataType);
    }

#endregion

#region Implementation

    internal override bool AlwaysContainsAny(FunctionalList<DataType> dataTypeList)
    {
        if (ElementDataType is null)
        {
            return false;
        }

        // An unknown length (-1) or a length of zero may hold no elements, so the sequence is not
        // guaranteed to contain anything.
        if (Length <= 0)
        {
            return false;
        }

        // Is it itself?
        if (dataTypeList.ContainsReference(ElementDataType))
        {
            return true;
        }

        // Otherwise, ask the element type
        // ReSharper disable once TailRecursiveCall
        return ElementDataType.AlwaysContainsAny(dataTypeList.Insert(this));
    }

    /// <summary>
    /// Unlike AlwaysContainsAny, Length is ignored here: a sequence whose length is unknown or zero
    /// may still contain the element type.
    /// </summary>
    internal override bool ContainsAny(FunctionalList<DataType> dataTypeList)
    {
        if (ElementDataType is null)
        {
            return false;
        }

        // Is it itself?
        if (dataTypeList.ContainsReference(ElementDataType))
        {
            return true;
        }

        // Otherwise, ask the element type
        // ReSharper disable once TailRecursiveCall
        return ElementDataType.ContainsAny(dataTypeList.Insert(this));
    }

    internal override bool IsWholeOrContainsAny(FunctionalList<DataType> dataTypeList)
    {
        if (ElementDataType is null)
        {
            return false;
        }

        // Is it itself?
        if (dataTypeList.ContainsReference(ElementDataType))
        {
            return true;
        }

        // Otherwise, ask the element type
        // ReSharper disable once TailRecursiveCall
        return ElementDataType.IsWholeOrContainsAny(dataTypeList.Insert(this));
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace<SequenceDataType>(this);

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    private SequenceDataType DeepClone()
    {
        // Call copy constructor
        return new SequenceDataType(this);
    }

    private bool Equals([NotNull] SequenceDataType other)
    {
        // base class
        if (!base.Equals(other))
        {
            return false;
        }

        if (IsFirstArrayDimension != other.IsFirstArrayDimension)
        {
            return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(IsFirstArrayDimension));
        }

        // This compares the raw field. -1 (unknown) differs from every explicit length, including
        // 0.
        if (_length != other._length)
        {
            return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(Length));
        }

        // Use cycle protection
        using (new Stacker<Tuple<TypeMemberInfo, TypeMemberInfo>>(EqualsCycleProtection, Tuple.Create((TypeMemberInfo)this, (TypeMemberInfo)other)))
        {
            // The != operator recurses into the element type's Equals. The Stacker records this
            // pair while that comparison runs, so types that refer to each other can be detected
            // as a cycle.
            if (ElementDataType != other.ElementDataType)
            {
                return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(ElementDataType));
            }
        }

        return true;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

#endregion
}
