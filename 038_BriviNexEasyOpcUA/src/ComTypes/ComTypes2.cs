/*
 * Declares the COM-visible interfaces for OPC UA index ranges. _UAIndexRange is one inclusive
 * Minimum-to-Maximum span in a single array dimension, and _UAIndexRangeList holds a sequence of
 * such ranges, one per dimension. The list can report how many elements the array it describes
 * contains and can render itself as an OPC UA numeric range string. List members take object so
 * automation clients can pass elements as variants, while the Collection attribute fixes the
 * element type to UAIndexRange. The contracts for both interfaces live in the classes named by
 * ContractClass.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

#endregion

// ReSharper disable InconsistentNaming
namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// An index range.
    /// Determines a continuous span of elements for a single dimension of an array.
    /// </summary>
    [CLSCompliant(false)]
    [Description("An index range. Determines a continuous span of elements for a single dimension of an array.")]
    [Guid("7EC9D06E-F36E-466E-9213-ADAFFC0B9789")]
    [InterfaceKind(ComInterfaceKind.Wrapper)]
    [ComVisible(true)]
    [MembersFrom(typeof(_Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    // ReSharper restore InconsistentNaming
    [ContractClass(typeof(_UAIndexRangeContract))]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper disable once InconsistentNaming
    public interface _UAIndexRange
    {
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// True when the range holds one integer, as in 7 to 7. In that case Minimum and Maximum
        /// coincide and Span is 1.
        /// </summary>
        bool IsSingle
        {
            [Description("Determines whether the index range holds a single integer only.")]
            get;
        }

        /// <summary>
        /// An inclusive bound: with Minimum 2 and Maximum 5 the range covers indexes 2, 3, 4 and 5.
        /// </summary>
        int Maximum
        {
            [Description("A maximum value of the range (i.e. an upper bound).")]
            get;
            set;
        }

        int Minimum
        {
            [Description("A minimum value of the range (i.e. a lower bound).")]
            get;
            set;
        }

        /// <summary>
        /// A derived value. By the described formula, Minimum 2 and Maximum 5 give 5 - 2 + 1 = 4.
        /// </summary>
        int Span
        {
            [Description("The number of elements specified by the range (Maximum - Minimum + 1).")]
            get;
        }

        /// <summary>
        /// Moves both bounds in one call. Setting Minimum and Maximum one after the other can pass
        /// through a state where Minimum exceeds Maximum, for example when shifting 2 to 5 up to 8
        /// to 10.
        /// </summary>
        [Description("Modifies the minimum and maximum of the range at the same time.")]
        void SetRange(int minimum, int maximum);
    }

    /// <summary>
    /// List of index ranges. Can be used to identify the whole array, a single
    /// element of a structure or an array, or a single range of indexes for arrays.
    /// </summary>
    // ReSharper restore InconsistentNaming
    [CLSCompliant(false)]
    [Description("List of index ranges. Can be used to identify the whole array, a single element of a structure or an array, or a single range of indexes for arrays.")]
    [Guid("1C890D25-D1FA-49EF-A5DB-077F9176324F")]
    [InterfaceKind(ComInterfaceKind.ListWrapper, AllowWiderInputs = true)]
    [Collection(typeof(UAIndexRange))]
    [ComVisible(true)]
    [ContractClass(typeof(_UAIndexRangeListContract))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    // ReSharper disable once InconsistentNaming
    public interface _UAIndexRangeList
    {
        /// <summary>
        /// The setter rejects null, which is listed as an invalid value paired with
        /// ArgumentNullException. The getter is annotated never to return null.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UAIndexRange this[int index]
        {
            [Description("Gets or sets the element at the specified index.")]
            get;
            set;
        }

        int Count
        {
            [Description("Gets the number of elements actually contained in the collection.")]
            get;
        }

        [Description("Returns an enumerator that iterates through a collection.")]
        [NotNull]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Item is typed object so variants from automation clients fit. Per the Collection
        /// attribute the element type is UAIndexRange, and null items are annotated as not allowed.
        /// </summary>
        [Description("Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        [Description("Removes all elements from the collection.")]
        void Clear();

        [Description("Determines whether an element is in the collection.")]
        bool Contains([NotNull] object item);

        [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
        int IndexOf([NotNull] object item);

        [Description("Inserts an element into the collection at the specified index.")]
        void Insert(int index, [NotNull] object item);

        /// <summary>
        /// Returns false when no matching range is in the list, and leaves the list unchanged.
        /// </summary>
        [Description("Removes the first occurrence of a specific object from the collection.")]
        bool Remove([NotNull] object item);

        [Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);

        /// <summary>
        /// The count multiplies the spans of the dimensions: ranges 0 to 2 and 1 to 4 have spans 3
        /// and 4 and describe 3 * 4 = 12 elements. Being 32-bit, this count can be too small for
        /// very large arrays, which is what LongArrayLength is for.
        /// </summary>
        int ArrayLength
        {
            [Description("A 32-bit integer that represents the total number of elements in all the dimensions of the array described by this index range list.")]
            get;
        }

        /// <summary>
        /// In OPC UA numeric range notation each dimension is written min:max, or as a single
        /// index, and dimensions are separated by commas. The ranges 0 to 2 and 5 to 5 therefore
        /// read "0:2,5".
        /// </summary>
        [NotNull]
        string AsString
        {
            [Description("The index range list expressed as a string that conforms with OPC-UA numeric range string specification.")]
            get;
        }

        /// <summary>
        /// The VBScript compatibility warning is suppressed because VBScript has no 64-bit integer
        /// subtype. Script clients read ArrayLength instead.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        long LongArrayLength
        {
            [Description("A 64-bit integer that represents the total number of elements in all the dimensions of the array described by this index range list.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();
    }
}
