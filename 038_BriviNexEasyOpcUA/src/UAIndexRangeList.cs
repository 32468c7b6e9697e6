/*
 * Holds one UAIndexRange per array dimension and derives array-wide values from them. The element
 * count is the product of each range's Span, and the text form joins each range's ToString with
 * commas. Equality compares elements in order, through UAIndexRange.Equals, so two lists with the
 * same ranges in a different order are unequal. Cloning builds new UAIndexRange objects, so a copy
 * shares no ranges with its source. The COM interface members cast each object argument to
 * UAIndexRange and forward it to the List<UAIndexRange> methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA
{
    /// <summary/>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAIndexRangeList))]
    [ComVisible(true)]
    [Description(@"List of index ranges. Can be used to identify the whole array, a single element of a structure or an array, or a single range of indexes for arrays.")]
    [Guid("92147D88-FA19-4C0A-B63E-9DCD30CE6DC4")]
    [Designable]
    [Instances("BriviNex.EasyOpcFactory.UA.UAIndexRangeListInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UAIndexRangeList))]
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UAIndexRangeList : List<UAIndexRange>, ComTypes._UAIndexRangeList, ICloneable
    {
        public UAIndexRangeList()
        {
        }

        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static UAIndexRangeList Empty
        {
            get
            {
                // A new list is built on every read, so a caller that adds to the returned
                // instance changes nothing seen by later readers of Empty.
                Contract.Ensures(Contract.Result<UAIndexRangeList>() != null);
                return new UAIndexRangeList();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static bool operator ==([CanBeNull] UAIndexRangeList left, [CanBeNull] UAIndexRangeList right)
        {
            // Uses the static object.Equals. Two nulls compare equal, a single null compares
            // unequal, and otherwise the call goes to the virtual Equals(object) below.
            return Equals(left, right);
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static bool operator !=([CanBeNull] UAIndexRangeList left, [CanBeNull] UAIndexRangeList right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// The length of the array (computed) this index range list specifies.
        /// </summary>
        [DefaultValue(0)]
        [Description(@"A 32-bit integer that represents the total number of elements in all the dimensions of the array described by this index range list.")]
        public int ArrayLength
        {
            // Gives the product that LongArrayLength computes, narrowed to int by a cast.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return (int)this.LongArrayLength; }
        }

        /// <summary>
        /// The OPC UA string representation of this object.
        /// </summary>
        [DefaultValue("")]
        [Description(@"The index range list expressed as a string that conforms with OPC-UA numeric range string specification.")]
        public string AsString
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Each element prints as "n" when single or "min:max" otherwise. For example,
                // ranges 2:4 and 7 give "2:4,7", and an empty list gives an empty string.
                Contract.Ensures(Contract.Result<string>() != null);
                return string.Join(",", this.Select(range => range.ToString()));
            }
        }

        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [IgnoreDataMember]
        [DefaultValue(0)]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        public new int Capacity
        {
            // The contract rejects any value below the current Count. For example, with three
            // ranges, setting 2 throws ArgumentOutOfRangeException.
            set { Contract.Requires<ArgumentOutOfRangeException>(value >= Count, "Capacity is set to a value that is less than Count."); }
        }

        /// <summary>
        /// The number of the index ranges in this list, also known as rank.
        /// </summary>
        [DefaultValue(0)]
        [Description(@"The rank of the index range list, the number of elements contained in the list.")]
        public new int Count
        {
            // Hides List.Count, so the count shows up as a described, designable property while
            // still reading the base value.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return base.Count; }
        }

        /// <summary>
        /// The length of the array (computed) this index range list specifies.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long")]
        [DefaultValue(0)]
        [Description(@"A 64-bit integer that represents the total number of elements in all the dimensions of the array described by this index range list.")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
        public long LongArrayLength
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // An empty list is reported as 0 elements. Without this check, the seed of 1 below
                // would be returned instead.
                if (this.Count == 0)
                    return 0;
                // Multiplies in long, starting from 1. For example, ranges 2:4 and 0:9 have spans
                // 3 and 10, which gives 30.
                return this.Aggregate(1L, ((current, indexRange) => current * indexRange.Span));
            }
        }

        public override bool Equals([CanBeNull] object obj)
        {
            // A null argument is unequal to this instance, which cannot be null.
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires the exact runtime type before the cast that follows. The class is sealed,
            // so this admits only UAIndexRangeList instances.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAIndexRangeList)obj);
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public bool Equals([CanBeNull] UAIndexRangeList other)
        {
            if (ReferenceEquals(other, null))
                return false;
            // Compares element by element in order through the default comparer, which reaches
            // UAIndexRange's Equals(object) override on Minimum and Maximum. Lists of different
            // lengths are never equal.
            return this.SequenceEqual(other);
        }

        public override int GetHashCode()
        {
            // Built from the elements rather than the list reference, in keeping with the
            // element-wise Equals.
            return this.HashCodeOfElements();
        }

        public override string ToString()
        {
            Contract.Ensures(Contract.Result<string>() != null);
            // Gives the same text as AsString, so the display text and the comma-separated range
            // string are identical.
            return this.AsString;
        }

        // Copying

        /// <summary>
        /// Generates a copy of this instance with a type compatible with <see cref="ICloneable"/> interface.
        /// </summary>
        /// <returns>
        /// A copy of this instance.
        /// </returns>
        public object Clone()
        {
            // Returns a deep copy, so the ICloneable contract yields a list whose ranges can
            // change independently of this one.
            return DeepClone();
        }

        // ComTypes._UAIndexRangeList implementation

        void ComTypes._UAIndexRangeList.Add(object item)
        {
            // The cast throws InvalidCastException for an object that is not a UAIndexRange. A
            // null argument casts to null and is passed on.
            this.Add((UAIndexRange)item);
        }

        bool ComTypes._UAIndexRangeList.Contains(object item)
        {
            return this.Contains((UAIndexRange)item);
        }

        IEnumerator ComTypes._UAIndexRangeList.GetEnumerator()
        {
            Contract.Ensures(Contract.Result<IEnumerator>() != null);
            // Goes through the non-generic IList interface so that the COM caller receives a plain
            // IEnumerator over the same elements.
            return ((IList)this).GetEnumerator();
        }

        int ComTypes._UAIndexRangeList.IndexOf(object item)
        {
            return this.IndexOf((UAIndexRange)item);
        }

        void ComTypes._UAIndexRangeList.Insert(int index, object item)
        {
            this.Insert(index, (UAIndexRange)item);
        }

        bool ComTypes._UAIndexRangeList.Remove(object item)
        {
            return this.Remove((UAIndexRange)item);
        }

        /// <summary>
        /// Converts this instance to a string that the SDK recognizes as its NumericRange type.
        /// </summary>
        /// <returns>
        /// The string, or a null reference if <see cref="UAIndexRangeList"/> instance does not hold any elements.
        /// </returns>
        [CanBeNull]
        internal string ToSdkIndexRangeString()
        {
            // An empty list maps to null rather than to the empty string AsString would give, so
            // the SDK receives no range at all.
            return this.Count == 0 ? null : this.AsString;
        }

        // Deep cloning

        /// <summary>
        /// Creates a deep copy of the instance.
        /// </summary>
        /// <returns>
        /// The copy.
        /// </returns>
        [NotNull]
        private UAIndexRangeList DeepClone()
        {
            Contract.Ensures(Contract.Result<UAIndexRangeList>() != null);
            var indexRangeList = new UAIndexRangeList();
            // Each element is copied with the UAIndexRange copy constructor. That constructor
            // rechecks 0 <= Minimum <= Maximum, so an element whose bounds were stored through
            // SetRange outside that rule makes cloning throw.
            indexRangeList.AddRange(this.Select(range => new UAIndexRange(range)));
            return indexRangeList;
        }
    }
}
