using System;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// An {IComparer} that implements comparison based on group header text.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class ListViewGroupHeaderComparer : System.Collections.Generic.IComparer<ListViewGroup>
    {
        #region Private fields

        private readonly bool _ascending;

        #endregion

        /// <summary>
        /// .Ctor
        /// </summary>
        public ListViewGroupHeaderComparer()
            : this(true)
        {
        }

        /// <summary>
        /// .Ctor
        /// </summary>
        /// <param name="ascending">
        /// Whether to use ascending order.
        /// </param>
        public ListViewGroupHeaderComparer(bool ascending)
        {
            _ascending = ascending;
        }

        /// <summary>
        /// Compares the strings with ListView.Sorting Ascending and Descending.
        /// </summary>
        public int Compare([CanBeNull] ListViewGroup x, [CanBeNull] ListViewGroup y)
        {
            // Nulls sort before any group, and two nulls compare equal. This holds in both
            // directions, because only the header comparison is inverted.
            if (x == null)
            {
                return y == null ? 0 : -1;
            }
            if (y == null)
            {
                return 1;
            }
            // Descending order negates the current-culture comparison result.
            return (String.Compare(x.Header, y.Header, StringComparison.CurrentCulture) * (_ascending ? 1 : -1));
        }
    }
}
