using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Xml.Serialization.Mvp
{
    /// <summary>
    /// Provides methods for sorting strings.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class StringSorter
    {
        /// <summary>
        /// Adds the string to the list of strings to be sorted.
        /// </summary>
        /// <param name="s">The string to add.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "s")]
        public void AddString([NotNull] string s)
        {
            ContractUtils.RequiresNotNull(s, "s");
            _list.Add(s);
        }

        /// <summary>
        /// Gets the ordered array of strings.
        /// </summary>
        /// <returns>The ordered array.</returns>
        [NotNull]
        public string[] GetOrderedArray()
        {
            ContractUtils.EnsuresNotNullResult<string[]>();
            // Sorting a copy leaves the stored list in insertion order, so later AddString calls
            // and repeated GetOrderedArray calls work on the full list. Duplicates are kept.
            string[] array = _list.ToArray();
            // InvariantCulture gives the same order on every machine, whatever the current
            // culture. The comparison is linguistic, not ordinal, so the order can differ from a
            // plain char-by-char sort.
            Array.Sort(array, StringComparer.InvariantCulture);
            return array;
        }

        /// <exclude/>
        [ContractInvariantMethod]
        [UsedImplicitly]
        // ReSharper disable UnusedMember.Local, UnusedPrivateMember
        private void ObjectInvariant()
        {
            Contract.Invariant(_list != null);
        }
        // ReSharper restore UnusedMember.Local, UnusedPrivateMember

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        // ReSharper restore FieldCanBeMadeReadOnly.Local
        private readonly List<string> _list = new List<string>();
    }
}
