using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.Portable
{
    // Platform-independent version of System.Collections.SortedList.
    // Missing constructors: ArrayClone has non-portable attributes, IComparerClone is internal
    /// <summary>
    /// Extends <see cref="System.Collections.SortedList"/> with ICloneable support.
    /// </summary>
    /// <remarks>
    /// This type is necessary to achieve 100% testability of all classes that contain Hashtable properties
    /// in DataAccess and Configuration namespaces. This can be removed at version 3.0 (i.e. merged into *2 types).
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1039:ListsAreStronglyTyped")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("Microsoft.Design", "CA1058:TypesShouldNotExtendCertainBaseTypes")]
    [SuppressMessage("Microsoft.Design", "CA1035:ICollectionImplementationsHaveStronglyTypedMembers")]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class SortedList2 : SortedList
    {
        /// <summary>
        /// Creates a shallow copy of the <see cref="SortedList2" />.
        /// </summary>
        /// <returns>
        /// A shallow copy of the <see cref="SortedList2" />.
        /// </returns>
        public override object Clone()
        {
            // The clone is rebuilt entry by entry with the default comparer, so a custom comparer
            // on the source is not kept. Because the source keys are already unique, Add cannot
            // hit a duplicate.
            var clone = new SortedList2();
            foreach (DictionaryEntry entry in this)
                clone.Add(entry.Key, entry.Value);
            return clone;
        }
    }
}
