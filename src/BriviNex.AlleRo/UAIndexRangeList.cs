using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.Parsing;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// List of index ranges. Can be used to identify the whole array, a single element of a structure or an array,
    /// or a single range of indexes for arrays.
    /// </summary>
    [Serializable, ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_UAIndexRangeList)),
     ComVisible(true), Guid("92147D88-FA19-4C0A-B63E-9DCD30CE6DC4"),
     TypeConverter(typeof (UAIndexRangeListConverter)), Designable, Instances(typeof(UAIndexRangeList))]
    [Instances("BriviNex.EasyOpcFactory.UA.UAIndexRangeListInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName("OPC-UA Index Range List")]
    [Description("List of index ranges. Can be used to identify the whole array, a single element of a structure "
        + "or an array, or a single range of indexes for arrays.")]
    [DebuggerDisplay("{ToString()}")]
    public sealed class UAIndexRangeList : List<UAIndexRange>, _UAIndexRangeList, ICloneable
    {
        #region Public constructors and destructors

        /// <summary>
        /// <c>List(IEnumerable{UAIndexRange})</c> constructor.
        /// </summary>
        /// <remarks>
        /// If any element of the enumerable is null, <see cref="ArgumentNullException"/> is thrown.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public UAIndexRangeList([NotNull] IEnumerable<UAIndexRange> indexRangeEnumerable)
            : base(BriviNex.BaseLib.Diagnostics.Always.PassThroughAllNonNull(indexRangeEnumerable, "indexRangeEnumerable")
            .Select((range) => new UAIndexRange(range)))
        {
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        [ThrowsNothing]
        public UAIndexRangeList()
        {
        }

        #endregion

        /// <summary>
        /// Gets an <see cref="UAIndexRangeList"/> instance that is empty. This is a constant, providing clarity
        /// in the code.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull, NotNull]
        public static UAIndexRangeList Empty
        {
            // Each access builds a new list, so callers may add to the result without changing
            // what later callers of Empty receive.
            [ThrowsNothing]
            get { return new UAIndexRangeList(); }
        }

        #region Public operators

        /// <summary>
        /// Implements the equality (<c>==</c>) operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([ItemNotNull, CanBeNull] UAIndexRangeList left,
            [ItemNotNull, CanBeNull] UAIndexRangeList right)
        {
            // Both operands are checked so that a list with a null element fails before Equals
            // walks it.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(left, nameof(left));
            BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(right, nameof(right));

            // Static object.Equals handles both-null and one-null, then calls the override, which
            // reaches the typed Equals.
            return Equals(left, right);
        }


        /// <summary>
        /// Implements the inequality (<c>!=</c>) operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([ItemNotNull, CanBeNull] UAIndexRangeList left,
            [ItemNotNull, CanBeNull] UAIndexRangeList right)
        {
            // Same rule as ==, so the two operators always disagree on any input they accept.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(left, nameof(left));
            BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(right, nameof(right));

            return !Equals(left, right);
        }

        #endregion

        #region Public static methods

        /// <summary>
        /// Creates an object that defines a single index.
        /// </summary>
        [ItemNotNull, NotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static UAIndexRangeList OneDimension([ValueLimits(0, int.MaxValue)] int single)
        {
            // Negative indexes are rejected; zero is the first element.
            BriviNex.BaseLib.Diagnostics.Always.Requires<ArgumentOutOfRangeException>(single >= 0, nameof(single));

            // The explicit conversion from int builds a range that holds only this index.
            return new UAIndexRangeList { (UAIndexRange)single };
        }


        /// <summary>
        /// Creates an object that defines a range of indexes with a minimum and a maximum.
        /// </summary>
        [ItemNotNull, NotNull]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ArgumentException))]
        public static UAIndexRangeList OneDimension(
            [ValueLimits(0, int.MaxValue)] int minimum,
            [ValueLimits(0, int.MaxValue)] int maximum)
        {
            BriviNex.BaseLib.Diagnostics.Always.Requires<ArgumentOutOfRangeException>(minimum >= 0, nameof(minimum));
            BriviNex.BaseLib.Diagnostics.Always.Requires<ArgumentOutOfRangeException>(maximum >= 0, nameof(maximum));
            // An equal minimum and maximum is allowed and gives a range of one index.
            BriviNex.BaseLib.Diagnostics.Always.Requires(minimum <= maximum);

            return new UAIndexRangeList { new UAIndexRange(minimum, maximum) };
        }

        /// <summary>
        /// Creates a new instance from a formatted string.
        /// </summary>
        [ItemNotNull, NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAIndexRangeListFormatException))]
        public static UAIndexRangeList Parse([NotNull] string formattedText)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(formattedText, nameof(formattedText));

            var parser = new UAIndexRangeListParser();
            // A new parser is created for every call, so no parsing state is shared between calls.
            return parser.Parse(formattedText);
        }

        /// <summary>
        /// Creates a new instance from a formatted string, or returns an error.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public static IStringParsingError TryParse([NotNull] string input,
            [ItemNotNull, CanBeNull] out UAIndexRangeList resultList)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(input, nameof(input));

            var parser = new UAIndexRangeListParser();
            // A null return means success and resultList is set; otherwise the returned error
            // describes the problem.
            return parser.TryParse(input, out resultList);
        }

        #endregion

        /// <summary>
        /// A 32-bit integer that represents the total number of elements in all the dimensions of the array described
        /// by this index range list.
        /// </summary>
        [Description("A 32-bit integer that represents the total number of elements in all the dimensions "
            + "of the array described by this index range list.")]
        [DisplayName("Array Length")]
        [DefaultValue(0)]
        public int ArrayLength
        {
            // The 64-bit product is cast without a check, so a total above int.MaxValue wraps
            // here; LongArrayLength keeps the full value.
            [Pure, ThrowsNothing]
            get { return (int) this.LongArrayLength; }
        }

        /// <summary>
        /// The index range list expressed as a string that conforms with OPC-UA numeric range string specification.
        /// </summary>
        [Description("The index range list expressed as a string that conforms with OPC-UA numeric range "
            + "string specification.")]
        [DisplayName("As String")]
        [DefaultValue("")]
        public string AsString
        {
            [Pure, ThrowsNothing]
            get
            {
                // Ranges are joined with a bare comma and no brackets, the form Parse reads back;
                // ToString uses ", " inside brackets and is for display only.
                return String.Join(",", this.Select((range) => range.ToString()));
            }
        }

        /// <summary>
        /// Gets or sets the number of elements that the <see cref="UAIndexRangeList"/> can contain.
        /// </summary>
        /// <remarks>
        /// This property is shadowing the base property to take advantage of new possibilities
        /// offered by the <see cref="InvalidValueAttribute"/>+<see cref="InvalidValueAttribute.ExpectedException"/>.
        /// </remarks>
        [ValueLimits(0, int.MaxValue)]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [PropertyBehavior(true)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(0)]
        [IgnoreDataMember]
        public new int Capacity
        {
            [Pure, ThrowsNothing]
            get { return base.Capacity; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // List<T> already rejects a capacity below Count; this check repeats that rule so
                // the thrown exception carries this message.
                BriviNex.BaseLib.Diagnostics.Always.Requires<ArgumentOutOfRangeException>(value >= this.Count,
                    "Capacity cannot be set to a value that is less than Count.");
                base.Capacity = value;
            }
        }

        /// <summary>
        /// The rank of the index range list, the number of elements contained in the list.
        /// </summary>
        [Description("The rank of the index range list, the number of elements contained in the list.")]
        [DisplayName("Count")]
        [DefaultValue(0)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public new int Count
        {
            [Pure, ThrowsNothing]
            get { return base.Count; }
        }

        /// <summary>
        /// A 64-bit integer that represents the total number of elements in all the dimensions of the array
        /// described by this index range list.
        /// </summary>
        [Description("A 64-bit integer that represents the total number of elements in all the dimensions "
            + "of the array described by this index range list.")]
        [DisplayName("Long Array Length")]
        [DefaultValue(0)]
        public long LongArrayLength
        {
            [Pure, ThrowsNothing]
            get
            {
                if (this.Count == 0)
                    return 0;
                // Rank is the product of each range's Span, seeded with 1, so [2:4],[0:1] gives 3
                // * 2 = 6. The empty list is handled above because the seed alone would report 1
                // element for no dimensions.
                return this.Aggregate(1L, (current, indexRange) => current * indexRange.Span);
            }
        }

        #region Public override methods

        /// <summary>
        /// Returns a value indicating whether the object given as an argument equals this object.
        /// </summary>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null) return false;
            if ((object) this == obj) return true;
            if (obj.GetType() != this.GetType()) return false;
            return this.Equals((UAIndexRangeList) obj);
        }


        /// <summary>
        /// Returns a value indicating whether the object given as an argument equals this object.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public bool Equals([ItemNotNull, CanBeNull] UAIndexRangeList other)
        {
            // A non-null list holding a null range is rejected here before any comparison runs.
            BriviNex.BaseLib.Diagnostics.Always.RequiresNullOrAllNotNull(other, nameof(other));

            // Reached only when other is null, because a non-null list passes the check above.
            if (other is null)
                return false;
            // Order matters: the same ranges in a different order describe different dimensions
            // and compare unequal.
            return this.SequenceEqual(other);
        }


        /// <summary>
        /// Returns a hash code.
        /// </summary>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Hashes the elements, so lists that are equal under SequenceEqual also hash alike.
            return this.HashCodeOfElements();
        }



        /// <summary>
        /// Returns a string representation for this object.
        /// </summary>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override string ToString()
        {
            // Display form, for example "[1:3, 5]"; feed AsString, not this, back to Parse.
            return "[" + String.Join(", ", this.Select((range) => range.ToString())) + "]";
        }


        #endregion

        #region Public methods

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [ThrowsNothing]
        public object Clone()
        {
            // The copy holds new UAIndexRange objects, so editing a range in the copy leaves this
            // list unchanged.
            return this.DeepClone();
        }

        #endregion

        #region _UAIndexRangeList Members

        // COM callers pass untyped objects. Null is rejected here and any other type fails the
        // cast with InvalidCastException.
        void _UAIndexRangeList.Add(object item)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

            this.Add((UAIndexRange) item);
        }


        // Contains compares ranges by equality, not by reference, using UAIndexRange's own Equals.
        bool _UAIndexRangeList.Contains(object item)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

            return this.Contains((UAIndexRange) item);
        }


        // The non-generic enumerator returned here is the one COM clients iterate.
        IEnumerator _UAIndexRangeList.GetEnumerator()
        {
            return this.GetEnumerator();
        }


        // Returns -1 when the range is missing, following List<T>.IndexOf.
        int _UAIndexRangeList.IndexOf(object item)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

            return this.IndexOf((UAIndexRange) item);
        }


        // The index is not checked here; List<T>.Insert throws on a value out of range.
        void _UAIndexRangeList.Insert(int index, object item)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

            this.Insert(index, (UAIndexRange) item);
        }


        // Removes only the first matching range and returns false when none matches.
        bool _UAIndexRangeList.Remove(object item)
        {
            BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(item, nameof(item));

            return this.Remove((UAIndexRange) item);
        }

        #endregion

        #region Other private methods

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        [ItemNotNull, NotNull]
        private UAIndexRangeList DeepClone()
        {
            // The enumerable constructor copies each range and throws if any range is null.
            return new UAIndexRangeList(this);
        }

        #endregion

        #region _UAIndexRangeList Members

        /// <summary>
        /// Gets the <see cref="Type"/> of the current instance.
        /// </summary>
        Type _UAIndexRangeList.GetType()
        {
            // Gives COM clients the runtime type, which they cannot reach through object.GetType.
            return this.GetType();
        }

        #endregion
    }
}
