/*
 * Orders ListView groups by their Header text under current-culture rules, in either direction,
 * for any sort that takes an IComparer of ListViewGroup.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{

#region Testers

[Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, " +
    @"PublicKeyToken=6faddca41dacb409")]

#endregion

internal class ListViewGroupHeaderComparer : IComparer<System.Windows.Forms.ListViewGroup>
{

    /// <summary>
    /// Construction;
    /// </summary>
    public ListViewGroupHeaderComparer()
        : this(true)
    {
    }

    /// <summary>
    /// Construction;
    /// </summary>
    public ListViewGroupHeaderComparer(bool ascending)
    {
        _ascending = ascending;
    }

    /// <summary>
    /// Compara two objects.
    /// </summary>
    public int Compare([CanBeNull] System.Windows.Forms.ListViewGroup x, [CanBeNull] System.Windows.Forms.ListViewGroup y)
    {
        // Null groups sort before every non-null group, and two nulls are equal; these branches
        // return before the direction factor, so nulls stay first even when descending.
        if (x == null)
        {
            if (y == null)
                return 0;
            else
                return -1;
        }
        if (y == null)
            return 1;

        // The culture-aware result is negated when descending: headers "Apple" and "Banana" give a
        // negative value when ascending and a positive one when descending.
        return string.Compare(x.Header, y.Header, StringComparison.CurrentCulture) * (_ascending ? 1 : -1);
    }

    private readonly bool _ascending;

} // class ListViewGroupHeaderComparer

} // namespace BriviNex.BaseLib.Forms.Common
