/*
 * An ArrayList whose searches match items by reference identity instead of Equals. Contains and
 * every IndexOf and LastIndexOf overload compare with == on object, so two distinct but equal
 * strings do not match. The shorter search overloads forward to the three-argument forms, and
 * Clone copies through the ICollection constructor so the copy keeps these semantics.
 */
using System.Collections;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.Internal
{
    /// <summary>
    /// ArrayList based collection of reference types, where every item is compared to (and found by) it's reference.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ArrayReferenceList : ArrayList
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ArrayReferenceList()
            : base()
        {
        }

        /// <summary>
        /// The constructor that takes any Collection and converts it to the ArrayReferenceList.
        /// </summary>
        [Throws(typeof(System.ArgumentNullException))]
        public ArrayReferenceList([ItemCanBeNull, NotNull] ICollection c)
            : base(Always.PassThroughNonNull(c, nameof(c)))
        {
        }

        /// <summary>
        /// The constructor that takes initial capacity as an argument.
        /// </summary>
        /// <param name="capacity">Initial capacity of the list</param>
        public ArrayReferenceList(int capacity): base(capacity)
        {
            Always.Requires<System.ArgumentOutOfRangeException>(capacity >= 0, nameof(capacity));
        }

        public override bool Contains(object item)
        {
            // Cast<object>() enumerates the list itself, and a null argument matches null entries.
            return this.Cast<object>().Any(value => value == item);
        }

        [MustUseReturnValue]
        public override int IndexOf(object value, int startIndex, int count)
        {
            // Scans the half-open range [startIndex, startIndex + count), and the indexer throws
            // if that range runs past Count; an empty list searched from 0 with count 0 returns
            // -1.
            int endIndexPlus1 = startIndex + count;
            for (int index = startIndex; index < endIndexPlus1; index++)
            {
                if (this[index] == value)
                    return index;
            }

            return -1;
        }

        [MustUseReturnValue]
        public override int IndexOf(object value, int startIndex)
        {
            return IndexOf(value, startIndex, Count - startIndex);
        }

        public override int IndexOf(object value)
        {
            return IndexOf(value, 0);
        }

        [MustUseReturnValue]
        public override int LastIndexOf(object value, int startIndex, int count)
        {
            // Walks backward from startIndex over count items; for example, Count 3 gives
            // startIndex 2, count 3 and endIndex1 -1, visiting 2, 1, 0.
            int endIndex1 = startIndex - count;
            for (int index = startIndex; index > endIndex1; index--)
            {
                // Stops before a negative index reaches the indexer.
                if (index < 0)
                    break;
                if (this[index] == value)
                    return index;
            }

            return -1;
        }

        [MustUseReturnValue]
        public override int LastIndexOf(object value, int startIndex)
        {
            return LastIndexOf(value, startIndex, startIndex + 1);
        }

        [MustUseReturnValue]
        public override int LastIndexOf(object value)
        {
            // On an empty list this passes -1 and then count 0, so the loop never runs and -1 is
            // returned.
            return LastIndexOf(value, Count - 1);
        }

        public override object Clone()
        {
            // ArrayList.Clone would return a plain ArrayList, while this keeps the type; the items
            // themselves are shared, not copied.
            return new ArrayReferenceList(this);
        } 
    }
}
