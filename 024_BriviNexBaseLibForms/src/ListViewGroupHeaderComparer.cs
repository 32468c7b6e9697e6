using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Comparer of <see cref = "ListViewGroup"/> header strings.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public class ListViewGroupHeaderComparer : IComparer<ListViewGroup>
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ListViewGroupHeaderComparer() : this(true)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name = "ascending">Ascending order; otherwise, descending order.</param>
        public ListViewGroupHeaderComparer(bool ascending)
        {
            _ascending = ascending;
        }

        #endregion

        #region Private Fields

        private readonly bool _ascending;

        #endregion

        #region Public Methods

        /// <summary>
        /// Compares two <see cref="ListViewGroup"/> headers.
        /// </summary>
        /// <param name = "x">The first <see cref="ListViewGroup"/> to compare.</param>
        /// <param name = "y">The second <see cref="ListViewGroup"/> to compare.</param>
        public int Compare([CanBeNull] ListViewGroup x, [CanBeNull] ListViewGroup y)
        {
            // Null groups sort before all non-null ones. Descending order negates only the header
            // comparison, so nulls stay first either way.
            if (x == null)
            {
                if (y == null)
                    return 0;
                return -1;
            }
            if (y == null)
                return 1;
            // The comparison is culture-sensitive, so the order depends on the current thread
            // culture. String.Compare treats a null header as less than any string.
            return String.Compare(x.Header, y.Header, StringComparison.CurrentCulture) * (_ascending ? 1 : -1);
        }

        #endregion
    }
}
