using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using ListViewSubItem = System.Windows.Forms.ListViewItem.ListViewSubItem;

namespace BriviNex.BaseLib.Forms.Internal
{
    /// <summary>
    /// ListViewSubItem equality comparer.
    /// </summary>
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [CLSCompliant(true), ComVisible(false)]
    public class ListViewSubItemEqualityComparer : IEqualityComparer<ListViewSubItem>
    {
        #region Public methods

        /// <summary>
        /// Determines if specified item instances are considered equal.
        /// </summary>
        /// <param name="x">First item instance to compare.</param>
        /// <param name="y">Second item instance to compare.</param>
        /// <returns>
        /// <c>true</c> if specified item instances are considered equal; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(ListViewSubItem x, ListViewSubItem y)
        {
            // This also covers two null arguments, which count as equal.
            if (ReferenceEquals(x, y)) return true;

            // A single null against a non-null item is never equal.
            if ((x == null) || (y == null))
            {
                return false;
            }

            // Font and Tag are compared by reference, so two separate instances with the same
            // values make the items unequal. The cheaper text check runs first.
            return
                (x.Text == y.Text) &&
                (x.BackColor == y.BackColor) &&
                (x.SafeGetBounds() == y.SafeGetBounds()) &&
                (ReferenceEquals(x.Font, y.Font)) &&
                (x.ForeColor == y.ForeColor) &&
                (x.Name == y.Name) &&
                (x.Tag == y.Tag);
        }

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <param name="obj">Item for which a hash code is to be returned.</param>
        /// <returns>A hash code for the specified item.</returns>
        public int GetHashCode(ListViewSubItem obj)
        {
            Always.RequiresNotNull(obj, nameof(obj));

            // Hashing only Text stays consistent with Equals, because items that compare equal
            // always share the same Text. Items that differ only in colour, font or tag land in
            // the same bucket. A null item hashes to 0 if it gets past the check above.
            return (obj != null) ? ObjectUtilities.GetHashCode(obj.Text) : 0;
        }

        #endregion

        #region Shared variables

        /// <summary>
        /// Default instance.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly ListViewSubItemEqualityComparer Default = new ListViewSubItemEqualityComparer();

        #endregion
    }
}
