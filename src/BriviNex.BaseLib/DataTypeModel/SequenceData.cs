using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.DataTypeModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.DataTypeModel;

/// <summary>
/// A data of sequence data type.
/// </summary>
/// <include file='Framework/DataTypeModel/SequenceData.xml' path='docs/member[@name="SequenceData"]/class/*'/>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[ComVisible(true), ComDefaultInterface(typeof(ComTypes._SequenceData)), Guid("C52B1944-F978-415C-9DC3-B8C43A6DDCD6")]
#region Description attribute
[System.ComponentModel.Description("A data of sequence data type.")]
[System.ComponentModel.DisplayName("Sequence Data")]
#endregion
#region Attributes required for testing
[Instances("BriviNex.BaseLibFactory.DataTypeModel.SequenceDataInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#endregion
#region Asserts and type description
[System.ComponentModel.TypeDescriptionProvider(typeof(TypeDescriptionProvider<SequenceData, SequenceDataTypeDescriptor>))]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
#endregion
public sealed class SequenceData : GenericData, ComTypes._SequenceData, IEnumerable<GenericData>, IEnumerable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemCanBeNull]
    [NotNull]
    private GenericDataCollection _elements;
    #region Construction
    /// <summary>
    /// Initializes a new instance of the <see cref="SequenceData"/> class.
    /// </summary>
    [ThrowsNothing]
    public SequenceData()
        : this(dataType: null, elementCollection: new GenericDataCollection())
    {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="SequenceData"/> class.
    /// </summary>
    /// <param name="sequenceData">Sequence data to be copied.</param>
    /// <remarks>
    /// This constructor makes a "typed deep copy", i.e. it creates a duplicate of a sequence data,
    /// but it makes sure that the properties of the new instance are created using the setters
    /// of the class rather than copying the values directly.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public SequenceData([NotNull] SequenceData sequenceData)
        : base(Always.PassThroughNonNull(sequenceData, nameof(sequenceData)))
    {
        // Copies each element with TypedClone so the new sequence shares no element instances with
        // the source, and each copy is built through its own setters. Null elements stay null, and
        // the element order is kept.
        this._elements = new GenericDataCollection(
            sequenceData.Elements.Select(
                data => data?.TypedClone()));
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="SequenceData"/> class.
    /// </summary>
    /// <param name="dataType">The initial value of the <see cref="GenericData.DataType"/> property.</param>
    [ThrowsNothing]
    public SequenceData([CanBeNull] SequenceDataType dataType)
        : this(dataType: dataType, elementCollection: new GenericDataCollection())
    {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="SequenceData"/> class.
    /// </summary>
    /// <param name="dataType">The initial value of the <see cref="GenericData.DataType"/> property.</param>
    /// <param name="elementCollection">The initial content of the <see cref="Elements"/> collection.</param>
    [Throws(typeof(ArgumentNullException))]
    public SequenceData([CanBeNull] SequenceDataType dataType, [ItemCanBeNull, NotNull] GenericDataCollection elementCollection)
        : base(dataType)
    {
        // The collection is kept as it is, not copied, so later changes the caller makes to it
        // show up in this instance.
        Always.RequiresNotNull(elementCollection, nameof(elementCollection));

        // The field is never null: every constructor and the Elements setter check for null.
        this._elements = elementCollection;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="SequenceData"/> class.
    /// </summary>
    /// <param name="elementCollection">The initial content of the <see cref="Elements"/> collection.</param>
    [Throws(typeof(ArgumentNullException))]
    public SequenceData([ItemCanBeNull, NotNull] GenericDataCollection elementCollection)
        : this(dataType: null, elementCollection: Always.PassThroughNonNull(elementCollection, nameof(elementCollection)))
    {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="SequenceData"/> class.
    /// </summary>
    /// <param name="elements">Sequence of <see cref="GenericData"/> items representing the data to be contained in the instance.</param>
    [Throws(typeof(ArgumentNullException))]
    public SequenceData([ItemCanBeNull, NotNull] IEnumerable<GenericData> elements)
        : this(dataType: null, elements: Always.PassThroughNonNull(elements, nameof(elements)))
    {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="SequenceData"/> class.
    /// </summary>
    /// <param name="dataType">The initial value of the <see cref="GenericData.DataType"/> property.</param>
    /// <param name="elements">Sequence of <see cref="GenericData"/> items representing the data to be contained in the instance.</param>
    [Throws(typeof(ArgumentNullException))]
    public SequenceData([CanBeNull] SequenceDataType dataType, [ItemCanBeNull, NotNull] IEnumerable<GenericData> elements)
        : this(dataType, elementCollection: new GenericDataCollection(Always.PassThroughNonNull(elements, nameof(elements))))
    {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="SequenceData"/> class from serialized data.
    /// </summary>
    /// <param name="info">A <see cref="SerializationInfo" /> object that holds the serialized object data.</param>
    /// <param name="context">A <see cref="StreamingContext" /> structure that contains the source and destination of the serialized stream.</param>
    [Throws(typeof(InvalidCastException))]
    [Throws(typeof(SerializationException))]
    private SequenceData([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // Deserialization requires the Elements entry. GetObjectNotNull does not allow it to be
        // missing or null, which keeps the field non-null.
        this._elements = info.GetObjectNotNull<GenericDataCollection>(nameof(Elements));
    }
    #endregion
    #region Operators
    /// <summary>
    /// Determines whether two instances of <see cref="SequenceData"/> are equal.
    /// </summary>
    /// <param name="left">The first instance to compare.</param>
    /// <param name="right">The second instance to compare.</param>
    /// <returns>True if the instances are equal; false otherwise.</returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull, ItemCanBeNull] SequenceData left, [CanBeNull, ItemCanBeNull] SequenceData right)
    {
        // The static Equals takes care of null on either side before calling the instance Equals.
        return Equals(left, right);
    }
    /// <summary>
    /// Determines whether two instances of <see cref="SequenceData"/> are not equal.
    /// </summary>
    /// <param name="left">The first instance to compare.</param>
    /// <param name="right">The second instance to compare.</param>
    /// <returns>True if the instances are not equal; false otherwise.</returns>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull, ItemCanBeNull] SequenceData left, [CanBeNull, ItemCanBeNull] SequenceData right)
    {
        return !Equals(left, right);
    }
    #endregion
    #region Static Methods
    /// <summary>
    /// Creates a sequence data holding the specified number of bits of a value.
    /// </summary>
    /// <param name="value">The value whose bits are taken.</param>
    /// <param name="bitCount">The number of bits.</param>
    /// <returns>The sequence data with the bits.</returns>
    [NotNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static SequenceData BitsFromValue(ulong value, [ValueLimits(0, int.MaxValue)] int bitCount)
    {
        // A negative count is turned down here, before ToBitArray is called.
        Always.Requires<ArgumentOutOfRangeException>(0 <= bitCount, nameof(bitCount));
        return FromPrimitiveValues(value.ToBitArray(bitCount));
    }
    /// <summary>
    /// Creates a sequence data holding the specified number of bits of a value, with the given bit data type.
    /// </summary>
    /// <param name="bitDataType">The data type of each bit, or a null reference.</param>
    /// <param name="value">The value whose bits are taken.</param>
    /// <param name="bitCount">The number of bits.</param>
    /// <returns>The sequence data with the bits.</returns>
    [NotNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static SequenceData BitsFromValue([CanBeNull] PrimitiveDataType bitDataType, ulong value, [ValueLimits(0, int.MaxValue)] int bitCount)
    {
        Always.Requires<ArgumentOutOfRangeException>(0 <= bitCount, nameof(bitCount));
        // When no bit type is given, both types stay null. Otherwise the sequence type gets a
        // fixed length equal to bitCount.
        return FromPrimitiveValues(
            bitDataType is null ? null : new SequenceDataType((long)bitCount, bitDataType),
            bitDataType,
            value.ToBitArray(bitCount));
    }
    /// <summary>
    /// Creates a sequence data holding the specified number of bits of a value, with the given data types.
    /// </summary>
    /// <param name="sequenceDataType">The data type of the sequence, or a null reference.</param>
    /// <param name="bitDataType">The data type of each bit, or a null reference.</param>
    /// <param name="value">The value whose bits are taken.</param>
    /// <param name="bitCount">The number of bits.</param>
    /// <returns>The sequence data with the bits.</returns>
    [NotNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static SequenceData BitsFromValue([CanBeNull] SequenceDataType sequenceDataType, [CanBeNull] PrimitiveDataType bitDataType, ulong value, [ValueLimits(0, int.MaxValue)] int bitCount)
    {
        Always.Requires<ArgumentOutOfRangeException>(0 <= bitCount, nameof(bitCount));
        return FromPrimitiveValues(sequenceDataType, bitDataType, value.ToBitArray(bitCount));
    }
    /// <summary>
    /// Creates a single-dimensional array sequence data, with elements produced by a function.
    /// </summary>
    /// <param name="elementDataType">The data type of the elements, or a null reference.</param>
    /// <param name="length">The number of elements.</param>
    /// <param name="createElementFunction">Function that creates an element for the given index.</param>
    /// <returns>The array sequence data.</returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static SequenceData CreateArray([CanBeNull] DataType elementDataType, [ValueLimits(0L, long.MaxValue)] long length, [NotNull] Func<long, GenericData> createElementFunction)
    {
        Always.Requires<ArgumentOutOfRangeException>(length >= 0, nameof(length));
        Always.RequiresNotNull(createElementFunction, nameof(createElementFunction));
        // The range runs from 0 to length, and createElementFunction gets each index in turn. A
        // length of zero gives an empty array.
        return new SequenceData(SequenceDataType.CreateArrayType(elementDataType), EnumerableUtilities.LongRange(0, length).Select(createElementFunction));
    }
    /// <summary>
    /// Creates a multi-dimensional array sequence data, with elements produced by a function.
    /// </summary>
    /// <param name="elementDataType">The data type of the elements, or a null reference.</param>
    /// <param name="lengths">The lengths of the dimensions.</param>
    /// <param name="createElementFunction">Function that creates an element for the given index in the innermost dimension.</param>
    /// <returns>The array sequence data.</returns>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static SequenceData CreateArray([CanBeNull] DataType elementDataType, [NotNull] long[] lengths, [NotNull] Func<long, GenericData> createElementFunction)
    {
        Always.RequiresNotNull(lengths, nameof(lengths));
        // An empty lengths array is turned down, because the recursion needs at least one
        // dimension to end on.
        Always.Requires(lengths.Length != 0, "lengths.Length");
        Always.RequiresNotNull(createElementFunction, nameof(createElementFunction));
        return CreateArray(elementDataType, lengths, 0, createElementFunction);
    }
    /// <summary>
    /// Creates a sequence data from primitive values.
    /// </summary>
    /// <param name="primitiveValues">The primitive values.</param>
    /// <returns>The sequence data.</returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static SequenceData FromPrimitiveValues([NotNull] IEnumerable primitiveValues)
    {
        Always.RequiresNotNull(primitiveValues, nameof(primitiveValues));
        return FromPrimitiveValues(sequenceDataType: null, primitiveDataType: null, primitiveValues: primitiveValues);
    }
    /// <summary>
    /// Creates a sequence data from primitive values of the given data type.
    /// </summary>
    /// <param name="primitiveDataType">The data type of the values, or a null reference.</param>
    /// <param name="primitiveValues">The primitive values.</param>
    /// <returns>The sequence data.</returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static SequenceData FromPrimitiveValues([CanBeNull] PrimitiveDataType primitiveDataType, [NotNull] IEnumerable primitiveValues)
    {
        Always.RequiresNotNull(primitiveValues, nameof(primitiveValues));
        // Turns the values into a list once, so that Count can size the sequence type. A list that
        // is already an IList<object> is used as it is.
        IList<object> valueList = primitiveValues as IList<object> ?? primitiveValues.Cast<object>().ToList();
        return FromPrimitiveValues(
            primitiveDataType is null ? null : new SequenceDataType((long)valueList.Count, primitiveDataType),
            primitiveDataType,
            valueList);
    }
    /// <summary>
    /// Creates a sequence data from primitive values, with the given data types.
    /// </summary>
    /// <param name="sequenceDataType">The data type of the sequence, or a null reference.</param>
    /// <param name="primitiveDataType">The data type of the values, or a null reference.</param>
    /// <param name="primitiveValues">The primitive values.</param>
    /// <returns>The sequence data.</returns>
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static SequenceData FromPrimitiveValues([CanBeNull] SequenceDataType sequenceDataType, [CanBeNull] PrimitiveDataType primitiveDataType, [NotNull] IEnumerable primitiveValues)
    {
        Always.RequiresNotNull(primitiveValues, nameof(primitiveValues));
        // Select is lazy, so the values are wrapped as PrimitiveData only when
        // GenericDataCollection enumerates them inside the constructor.
        IEnumerable<GenericData> elements = primitiveValues.Cast<object>().Select(value => new PrimitiveData(primitiveDataType, value));
        return new SequenceData(sequenceDataType, elements);
    }
    /// <summary>
    /// Creates an array sequence data for the dimensions starting at the given position in the lengths array.
    /// </summary>
    /// <param name="elementDataType">The data type of the elements, or a null reference.</param>
    /// <param name="lengths">The lengths of the dimensions.</param>
    /// <param name="firstLengthIndex">Starting position in the lengths array to process.</param>
    /// <param name="createElementFunction">Function that creates an element for the given index in the innermost dimension.</param>
    /// <returns>The array sequence data.</returns>
    [NotNull]
    [ThrowsNothing]
    private static SequenceData CreateArray([CanBeNull] DataType elementDataType, [NotNull] long[] lengths, int firstLengthIndex, [NotNull] Func<long, GenericData> createElementFunction)
    {
        SequenceData sequenceData;
        // The recursion ends at the last entry of lengths, where the leaves come from
        // createElementFunction. Every outer level holds sub-sequences whose array type covers the
        // remaining dimensions. For example, with lengths {2, 3} the outer type has 1 remaining
        // dimension and 2 elements, and each element is a 3-element sequence built from the
        // function.
        if (firstLengthIndex == lengths.Length - 1)
            sequenceData = CreateArray(elementDataType, lengths[firstLengthIndex], createElementFunction);
        else
            sequenceData = CreateArray(
                SequenceDataType.CreateArrayType(elementDataType, lengths.Length - firstLengthIndex - 1),
                lengths[firstLengthIndex],
                _ => CreateArray(elementDataType, lengths, firstLengthIndex + 1, createElementFunction));
        // Only the outermost level of a multi-dimensional array keeps IsFirstArrayDimension set.
        // Every inner level built by the recursion clears it, which lets the nesting of array
        // types be told apart from plain arrays of arrays. The check is skipped when the data type
        // is null.
        if (firstLengthIndex >= 1 && sequenceData.DataType != null)
            sequenceData.DataType.IsFirstArrayDimension = false;
        return sequenceData;
    }
    #endregion
    #region Data Access
    /// <summary>
    /// The associated sequence data type.
    /// </summary>
    #region Attributes
    [DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
    [System.ComponentModel.DefaultValue(null)]
    #region Attributes required for testing
    [PropertyBehavior(true)]
    #endregion

    #region Description attribute
    [System.ComponentModel.Description("The associated sequence data type.")]
    [System.ComponentModel.DisplayName("Data Type")]
    #endregion
    #endregion
    public new SequenceDataType DataType
    {
        [ThrowsNothing]
        get => (SequenceDataType)base.DataType;
        #region Asserts
        [Throws(typeof(ArgumentException))]
        #endregion
        set
        {
            // Any type other than SequenceDataType, or null, is turned down before the base setter
            // runs, so the cast in the getter cannot fail for values set through this property.
            ArgumentException exception = TryCheckDataType(value);
            if (exception != null)
                throw exception;
            base.DataType = value;
        }
    }
    /// <summary>
    /// The elements of the sequence data.
    /// </summary>
    #region Attributes required for testing
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    #endregion

    #region Description attribute
    [System.ComponentModel.Description("The elements of the sequence data.")]
    [System.ComponentModel.DisplayName("Elements")]
    #endregion
    public GenericDataCollection Elements
    {
        [ThrowsNothing]
        get => this._elements;
        #region Asserts
        [Throws(typeof(ArgumentNullException))]
        #endregion
        set
        {
            // A null collection is turned down, because every member uses the field without
            // checking it.
            Always.RequiresNotNull(value, nameof(value));
            this._elements = value;
        }
    }
    /// <summary>
    /// Appends a <see cref="GenericData"/> element at the end of the <see cref="Elements"/> collection.
    /// </summary>
    /// <param name="genericData">Element to be added at the end of the collection.</param>
    [ThrowsNothing]
    public void Add([CanBeNull] GenericData genericData)
    {
        this.Elements.Add(genericData);
    }
    #endregion
    #region System.Object Method Overrides
    /// <summary>Determines whether the specified object is equal to the current instance.</summary>
    /// <param name="obj">The object to compare with the current instance.</param>
    /// <returns>true if the specified object is equal to the current instance; otherwise, false.</returns>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Goes to the private typed Equals, which compares the base state and then each element.
        return (obj is SequenceData other) && Equals(other);
    }
    /// <summary>Returns a hash code for the current instance.</summary>
    /// <returns>A hash code for the current instance.</returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        unchecked
        {
            int result = base.GetHashCode();
            // The value 397 mixes the base hash with the element hash. Unchecked lets the
            // multiplication wrap instead of throwing. The hash uses the same parts as Equals, the
            // base data and the elements.
            result = (result * 397) ^ this._elements.HashCodeOfElements();
            return result;
        }
    }
    #endregion
    #region Actions
    /// <summary>
    /// Gets an array of minimum lengths for each dimension in sequence data.
    /// </summary>
    /// <returns>Lengths of all dimensions.</returns>
    [NotNull]
    [Throws(typeof(OverflowException))]
    public int[] GetMinimumLengths()
    {
        // Convert.ToInt32 throws OverflowException for any length above int.MaxValue, instead of
        // cutting the value silently.
        return this.GetMinimumLongLengths().Select(Convert.ToInt32).ToArray();
    }
    /// <summary>
    /// Gets an array of minimum lengths for each dimension in sequence data.
    /// </summary>
    /// <returns>Lengths of all dimensions.</returns>
    [ThrowsNothing]
    public long[] GetMinimumLongLengths()
    {
        // Computes the shortest length found at each nesting depth, so the returned array covers
        // only the part that every branch has. For example, elements {seq[3], seq[2], prim} give
        // {3} at the top, because the primitive element cuts the depth to zero.
        long[] lengths = null;
        foreach (GenericData data in this.Elements)
        {
            // An element that is not a sequence, or that is null, adds no further depth, so it
            // cuts the result down to the top-level count only.
            long[] subLengths = (data as SequenceData)?.GetMinimumLongLengths() ?? Array.Empty<long>();
            if (lengths == null)
            {
                lengths = subLengths;
            }
            else
            {
                // A shallower branch cuts the known depth. The extra depths are dropped rather
                // than kept, because not every element reaches them.
                if (subLengths.Length < lengths.Length)
                    Array.Resize(ref lengths, subLengths.Length);
                for (int i = 0; i < lengths.Length; i++)
                {
                    lengths[i] = Math.Min(lengths[i], subLengths[i]);
                }
            }
            // Once the depth is zero, no later element can add any, so the remaining elements need
            // not be looked at.
            if (lengths.Length == 0)
                break;
        }
        // Slot 0 always holds this sequence's own element count, so an empty sequence gives {0}
        // and a sequence whose elements are all flat gives {Count}.
        var resultLengths = new long[(lengths?.Length ?? 0) + 1];
        resultLengths[0] = this.Elements.Count;
        if (lengths != null)
            Array.Copy(lengths, sourceIndex: 0, resultLengths, destinationIndex: 1, lengths.Length);
        return resultLengths;
    }
    /// <summary>
    /// Gets a value at specified index of a sequence data.
    /// </summary>
    /// <param name="index">The index of the element in the sequence.</param>
    /// <returns>The element value.</returns>
    /// <exception cref="IndexOutOfRangeException"><paramref name="index"/> points outside of the bounds of the array.</exception>
    /// <remarks>If the element at the index is a null reference, the method returns a null reference.</remarks>
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IndexOutOfRangeException))]
    [CanBeNull]
    public GenericData GetValue(
        [ValueLimits(0, int.MaxValue)]
        int index)
    {
        Always.Requires<ArgumentOutOfRangeException>(index >= 0, nameof(index));
        // The upper bound throws IndexOutOfRangeException, while a negative index throws
        // ArgumentOutOfRangeException, so the two failures stay distinct to callers.
        if (index >= this.Elements.Count)
            throw new IndexOutOfRangeException();
        return this.GetValue((long)index);
    }
    /// <summary>
    /// Gets a value at specified index of a sequence data.
    /// </summary>
    /// <param name="index">The index of the element in the sequence.</param>
    /// <returns>The element value.</returns>
    /// <exception cref="IndexOutOfRangeException"><paramref name="index"/> points outside of the bounds of the array.</exception>
    /// <remarks>If the element at the index is a null reference, the method returns a null reference.</remarks>
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IndexOutOfRangeException))]
    [CanBeNull]
    public GenericData GetValue(
        [ValueLimits(0L, long.MaxValue)]
        long index)
    {
        Always.Requires<ArgumentOutOfRangeException>(index >= 0, nameof(index));
        if (index >= this.Elements.Count)
            throw new IndexOutOfRangeException();

        // The cast to int is in range, because index was checked against Count, which is an int.
        return this.Elements[(int)index];
    }
    /// <summary>
    /// Gets a value from a multi-dimensional sequence data.
    /// </summary>
    /// <param name="indexes">Indexes of the value.</param>
    /// <returns>The value.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="indexes"/> is a null reference.</exception>
    /// <exception cref="IndexOutOfRangeException"><paramref name="indexes"/> points outside of the bounds of the sequence.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IndexOutOfRangeException))]
    [Throws(typeof(ResultException))]
    [CanBeNull]
    public GenericData GetValue([NotNull] params int[] indexes)
    {
        Always.RequiresNotNull(indexes, nameof(indexes));
        return this.GetValue(indexes.Select(i => (long)i).ToArray());
    }
    /// <summary>
    /// Gets a value from a multi-dimensional sequence data.
    /// </summary>
    /// <param name="indexes">Indexes of the value.</param>
    /// <returns>The value.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="indexes"/> is a null reference.</exception>
    /// <exception cref="IndexOutOfRangeException"><paramref name="indexes"/> points outside of the bounds of the sequence.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IndexOutOfRangeException))]
    [Throws(typeof(ResultException))]
    [CanBeNull]
    public GenericData GetValue([NotNull] params long[] indexes)
    {
        Always.RequiresNotNull(indexes, nameof(indexes));
        return this.GetValue(indexes, 0);
    }
    /// <summary>
    /// Sets a value (or null) at a specified index in a sequence data.
    /// </summary>
    /// <param name="genericData">New value or null.</param>
    /// <param name="index">Index of the value.</param>
    /// <exception cref="IndexOutOfRangeException"><paramref name="index"/> points outside of the bounds of the sequence.</exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IndexOutOfRangeException))]
    public void SetValue(
        [CanBeNull] GenericData genericData,
        [ValueLimits(0, int.MaxValue)]
        int index)
    {
        Always.Requires<ArgumentOutOfRangeException>(index >= 0, nameof(index));
        if (index >= this.Elements.Count)
            throw new IndexOutOfRangeException();
        this.SetValue(genericData, (long)index);
    }
    /// <summary>
    /// Sets a value (or null) at a specified index in a sequence data.
    /// </summary>
    /// <param name="genericData">New value or null.</param>
    /// <param name="index">Index of the value.</param>
    /// <exception cref="IndexOutOfRangeException"><paramref name="index"/> points outside of the bounds of the sequence.</exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IndexOutOfRangeException))]
    public void SetValue(
        [CanBeNull] GenericData genericData,
        [ValueLimits(0L, long.MaxValue)]
        long index)
    {
        Always.Requires<ArgumentOutOfRangeException>(index >= 0, nameof(index));
        if (index >= this.Elements.Count)
            throw new IndexOutOfRangeException();
        // The cast to int is in range, because index was checked against Count. Storing null is
        // allowed here, although TryValidate reports it later.
        this.Elements[(int)index] = genericData;
    }
    /// <summary>
    /// Sets a value (or null) at a specified indexes in a multi-dimensional sequence data.
    /// </summary>
    /// <param name="genericData">New value (or null) to set.</param>
    /// <param name="indexes">Indexes of the value.</param>
    /// <exception cref="ArgumentNullException"><paramref name="indexes"/> is a null reference.</exception>
    /// <exception cref="IndexOutOfRangeException"><paramref name="indexes"/> points outside of the bounds of the array.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IndexOutOfRangeException))]
    [Throws(typeof(ResultException))]
    public void SetValue([CanBeNull] GenericData genericData, [NotNull] params int[] indexes)
    {
        Always.RequiresNotNull(indexes, nameof(indexes));
        this.SetValue(genericData, indexes.Select(i => (long)i).ToArray());
    }
    /// <summary>
    /// Sets a value (or null) at a specified indexes in a multi-dimensional sequence data.
    /// </summary>
    /// <param name="genericData">New value (or null) to set.</param>
    /// <param name="indexes">Indexes of the value.</param>
    /// <exception cref="ArgumentNullException"><paramref name="indexes"/> is a null reference.</exception>
    /// <exception cref="IndexOutOfRangeException"><paramref name="indexes"/> points outside of the bounds of the array.</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IndexOutOfRangeException))]
    [Throws(typeof(ResultException))]
    public void SetValue([CanBeNull] GenericData genericData, [NotNull] params long[] indexes)
    {
        Always.RequiresNotNull(indexes, nameof(indexes));
        this.SetValue(genericData, indexes, 0);
    }
    /// <summary>
    /// Validates whether the instance holds valid data that conforms to the data type that it has at the moment.
    /// Returns a null reference if the instance is valid, or an exception object to be thrown otherwise.
    /// </summary>
    /// <returns>Exception object to be thrown, or a null reference.</returns>
    [ThrowsNothing]
    public override Exception TryValidate()
    {
        Exception exception = base.TryValidate();
        if (exception != null)
            return exception;
        // SequenceData
        if (this.DataType == null)
            return null;
        var length = this.DataType.Length;
        int actualLength = this.Elements.Count;
        // A negative Length means the length is not fixed, so only a length of zero or more is
        // compared with the element count.
        if (length >= 0 && actualLength != length)
            return new CustomException(string.Format(CultureInfo.CurrentCulture, "The sequence data contain {0} elements, but the data type \"{2}\" specifies a fixed length of {1}.", actualLength, length, this.DataType)).SetErrorId("BriviNex.{9FBFF41D}");
        // Null elements are reported before the elements are validated, because the validation
        // that follows calls TryValidate on each element and would fail on a null one.
        int index = this.Elements.FindIndex(delegate(GenericData data) { return data == null; });
        if (index >= 0)
            return new CustomException(string.Format(CultureInfo.CurrentCulture, "The element (at position {0}) in sequence data of data type \"{1}\" is a null reference.", index, this.DataType)).SetErrorId("BriviNex.{8ADF7B03}");
        // Returns the first element error in order, or null when every element is valid. Select is
        // lazy, so the elements after the first error are not validated.
        return this.Elements.Select(delegate(GenericData data) { return data.TryValidate(); }).FirstOrDefault(delegate(Exception e) { return e != null; });
    }
    #endregion
    #region ICloneable Members
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
    [ThrowsNothing]
    [NotNull]
    private SequenceData DeepClone()
    {
        return new SequenceData(this);
    }
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    [ThrowsNothing]
    public override object Clone()
    {
        return this.DeepClone();
    }
    #endregion
    #region IEnumerable Members
    /// <summary>Returns an enumerator that iterates through the collection.</summary>
    /// <returns>A <see cref="IEnumerator{GenericData}"/> that can be used to iterate through the collection.</returns>
    [ThrowsNothing]
    public IEnumerator<GenericData> GetEnumerator()
    {
        return this.Elements.GetEnumerator();
    }
    /// <summary>Returns an enumerator that iterates through the collection.</summary>
    /// <returns>A <see cref="IEnumerator"/> that can be used to iterate through the collection.</returns>
    [ThrowsNothing]
    IEnumerator IEnumerable.GetEnumerator()
    {
        return ((IEnumerable<GenericData>)this).GetEnumerator();
    }
    #endregion
    #region Serialization
    /// <summary>
    /// Implements the <see cref="ISerializable"/> interface and returns the data needed to serialize the <see cref="GenericData" /> instance.
    /// </summary>
    /// <param name="info">A <see cref="SerializationInfo" /> object that holds the serialized object data.</param>
    /// <param name="context">A <see cref="StreamingContext" /> structure that contains the source and destination of the serialized stream associated with the <see cref="GenericData" />.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        info.AddValue(nameof(Elements), this.Elements);
    }
    #endregion
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string ComTypes._SequenceData.DisplayString
        => this.ToString();
    [ThrowsNothing]
    EnumerationData ComTypes._SequenceData.AsEnumerationData()
    {
        // Each As* method goes through the _GenericData interface, so COM gets the same conversion
        // as for any other data.
        return ((ComTypes._GenericData)this).AsEnumerationData();
    }
    [ThrowsNothing]
    OpaqueData ComTypes._SequenceData.AsOpaqueData()
    {
        return ((ComTypes._GenericData)this).AsOpaqueData();
    }
    [ThrowsNothing]
    PrimitiveData ComTypes._SequenceData.AsPrimitiveData()
    {
        return ((ComTypes._GenericData)this).AsPrimitiveData();
    }
    [ThrowsNothing]
    SequenceData ComTypes._SequenceData.AsSequenceData()
    {
        return ((ComTypes._GenericData)this).AsSequenceData();
    }
    [ThrowsNothing]
    StructuredData ComTypes._SequenceData.AsStructuredData()
    {
        return ((ComTypes._GenericData)this).AsStructuredData();
    }
    [ThrowsNothing]
    UnionData ComTypes._SequenceData.AsUnionData()
    {
        return ((ComTypes._GenericData)this).AsUnionData();
    }
    [ThrowsNothing]
    string ComTypes._SequenceData.ToString(string format)
    {
        // A null COM format becomes an empty string, so a COM caller does not hit a null format.
        return this.ToString(format ?? "");
    }
    [Throws(typeof(ArgumentNullException))]
    void ComTypes._SequenceData.Add(object genericData)
    {
        // A null is turned down on the COM path, although the managed Add allows it. The cast
        // throws InvalidCastException when the object is not GenericData.
        Always.RequiresNotNull(genericData, nameof(genericData));
        this.Add((GenericData)genericData);
    }
    [Throws(typeof(OverflowException))]
    object[] ComTypes._SequenceData.GetMinimumLengths()
    {
        // Each int is boxed, because COM callers get the lengths as a variant array.
        return this.GetMinimumLengths().Select(i => (object)i).ToArray();
    }
    /// <summary>
    /// The method can be overridden by derived classes to add deserialization of specific XML elements.
    /// </summary>
    /// <param name="reader">The XmlReader to read from.</param>
    /// <remarks>
    /// The method is also supposed to read past the current XML element, to leave the XmlReader positioned past it.
    /// </remarks>
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Call overridden.
        base.ReadXmlElement(reader);
        // Read own content.
        this.DataType = reader.DeserializeIfPresent<SequenceDataType>("DataType", this.XmlNs);
        // The DataType is set before the elements, so the type check runs on its own. SetRange
        // fills the existing collection instead of replacing it, and leaves it empty when the XML
        // has no Elements.
        this.Elements.SetRange(reader.DeserializeListOrEmpty<GenericData>("Elements", this.XmlNs, xmlReader => xmlReader.PolymorphicDeserialize<GenericData>("GenericData", this.XmlNs)));
    }
    /// <summary>
    /// Formats the value of the current instance, using the specified format.
    /// </summary>
    /// <param name="format">The <see cref="string"/> specifying the format to use.</param>
    /// <param name="formatProvider">The <see cref="IFormatProvider"/> to use to format the value.</param>
    /// <returns>The value of the current instance in the specified format.</returns>
    [ThrowsNothing]
    public override string ToString(string format, IFormatProvider formatProvider)
    {
        string result = base.ToString(format, formatProvider) + $"sequence[{this.Elements.Count}]";
        // The "V" format writes one line per element under a header, and each nested element is
        // indented 2 more spaces per level. Null elements print as an empty value.
        if (format == "V")
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(result);
            for (int i = 0; i < this.Elements.Count; i++)
            {
                stringBuilder.AppendFormat(formatProvider, "  [{0}] {1}", i, this.Elements[i]?.ToString("V", formatProvider).IndentLines(2, 1, true));
            }
            return stringBuilder.ToString();
        }
        return result;
    }
    /// <summary>
    /// Checks whether the value of the <see cref="GenericData.DataType"/> property is compatible with the one that this class currently supports.
    /// Returns a null reference if the value is compatible, or an exception object to be thrown otherwise.
    /// </summary>
    /// <param name="dataType">Data type to be checked.</param>
    /// <returns>Exception object to be thrown, or a null reference.</returns>
    [MustUseReturnValue]
    [ThrowsNothing]
    protected override ArgumentException TryCheckDataType(DataType dataType)
    {
        // Call overridden.
        ArgumentException exception = base.TryCheckDataType(dataType);
        if (exception != null)
            return exception;
        // SequenceData
        if (dataType != null && !(dataType is SequenceDataType))
            return new ArgumentException(string.Format(CultureInfo.CurrentCulture, "The data type \"{0}\" is not compatible with {1}.", dataType.GetType(), this.GetType().Name), nameof(dataType)).SetErrorId("BriviNex.{3D532E2F}");
        return null;
    }
    /// <summary>
    /// Writes out the XML elements specific to this class.
    /// </summary>
    /// <param name="writer">The XmlWriter to write to.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // Call overridden.
        base.WriteXmlElement(writer);
        // Write own content.
        writer.SerializeIfNotNull("DataType", this.XmlNs, this.DataType);
        // Writes nothing for an empty collection. This matches the reader, which then gives an
        // empty list.
        writer.SerializeSequenceIfNotEmpty("Elements", this.XmlNs, this.Elements, (xmlWriter, data) => xmlWriter.PolymorphicSerialize("GenericData", this.XmlNs, data));
    }
    /// <summary>
    /// Gets a value from a multi-dimensional sequence data.
    /// </summary>
    /// <param name="indexes">Indexes of the value.</param>
    /// <param name="firstIndexIndex">Starting position in the indexes array to process.</param>
    /// <returns>The value.</returns>
    /// <exception cref="IndexOutOfRangeException"><paramref name="indexes"/> points outside of the bounds of the array.</exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IndexOutOfRangeException))]
    [Throws(typeof(ResultException))]
    [CanBeNull]
    internal GenericData GetValue([NotNull] long[] indexes, int firstIndexIndex)
    {
        // Walks one index per nesting level, starting at firstIndexIndex. Only the last index
        // returns an element, which may be null. Every earlier index must land on a non-null
        // SequenceData, or GetValueNotNull throws ResultException.
        if (firstIndexIndex == indexes.Length - 1)
            return this.GetValue(indexes[firstIndexIndex]);
        else
            return this.GetValueNotNull<SequenceData>(indexes[firstIndexIndex]).GetValue(indexes, firstIndexIndex + 1);
    }
    /// <summary>
    /// Sets a value (or null) at a specified indexes in a multi-dimensional sequence data.
    /// </summary>
    /// <param name="genericData">New value (or null) to set.</param>
    /// <param name="indexes">Indexes of the value.</param>
    /// <param name="firstIndexIndex">Starting position in the indexes array to process.</param>
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IndexOutOfRangeException))]
    [Throws(typeof(ResultException))]
    internal void SetValue([CanBeNull] GenericData genericData, [NotNull] long[] indexes, int firstIndexIndex)
    {
        // Walks the indexes in the same way as GetValue. Only the last level is written, so the
        // inner sequences along the path must already exist; none are created here.
        if (firstIndexIndex == indexes.Length - 1)
            this.SetValue(genericData, indexes[firstIndexIndex]);
        else
            this.GetValueNotNull<SequenceData>(indexes[firstIndexIndex]).SetValue(genericData, indexes, firstIndexIndex + 1);
    }
    /// <summary>
    /// Implements an XML string that is present in multiple places.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ThrowsNothing]
    private string XmlNs
        => ObjectUtilities.DataContractStaticNamespace(this);
    #region Equatability
    /// <summary>
    /// Determines whether this instance is equal to another instance of <see cref="SequenceData"/>.
    /// </summary>
    /// <param name="other">Object to compare.</param>
    /// <returns>True if the objects are equal; false otherwise.</returns>
    [ThrowsNothing]
    private bool Equals([NotNull] SequenceData other)
    {
        if (!base.Equals(other))
            return false;
        // A negative index means the element sequences match. Otherwise the false result is tagged
        // with the member name and the index of the first mismatch for diagnostics, and false is
        // still returned.
        int index = this._elements.SequenceUnequalIndex(other._elements);
        return index < 0 || false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(Elements)).AnnotateWithIndexValue(Object2.EqualsAnnotationList, index);
    }
    #endregion
    #region Actions
    /// <summary>
    /// Gets a value at specified index of a sequence data.
    /// </summary>
    /// <param name="index">Index of an element in the sequence.</param>
    /// <returns>The element value.</returns>
    /// <exception cref="IndexOutOfRangeException"><paramref name="index"/> points outside of the bounds of the sequence.</exception>
    /// <exception cref="ResultException">Unexpected element value at the index.</exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IndexOutOfRangeException))]
    [Throws(typeof(ResultException))]
    [NotNull]
    private TGenericData GetValueNotNull<TGenericData>(
        [ValueLimits(0L, long.MaxValue)]
        long index)
        where TGenericData : GenericData
    {
        // The pattern match fails both for a null element and for an element of another type, so
        // both end in the same ResultException.
        if (!(this.GetValue(index) is TGenericData genericData))
            throw new ResultException($"Unexpected null element at index {index} in sequence data.").SetErrorId("BriviNex.{E437984B}");
        return genericData;
    }
    /// <summary>
    /// Validates the object's state. When the code is compiled using Code Contracts with runtime checking, this also validates the instance invariants.
    /// </summary>
    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    /// <summary>
    /// Implements a serializer for SOAP and other formatters. Resets the value of the <see cref="Elements"/> collection to its default value.
    /// </summary>
    [ThrowsNothing]
    private void ResetElements()
    {
        // The collection is cleared in place, not replaced, so the field stays non-null.
        this.Elements.Clear();
    }
    /// <summary>
    /// Implements serialization by conditional existence of properties. Determines whether the value of the <see cref="Elements"/> property
    /// should be serialized, in SOAP and other serialization methodologies.
    /// </summary>
    /// <returns>True if the value of the property should be serialized, in SOAP and other serialization methodologies.</returns>
    [ThrowsNothing]
    private bool ShouldSerializeElements()
    {
        // Serialization is skipped only when the collection is empty, the same condition the XML
        // writer uses.
        return this.Elements.Count != 0;
    }
    #endregion
    Type ComTypes._SequenceData.GetType() => this.GetType();
}
