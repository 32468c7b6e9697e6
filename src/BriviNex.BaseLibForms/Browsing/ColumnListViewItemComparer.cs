/*
 * Sorts ListView items by a chosen column and order, leaving the item comparison itself to
 * subclasses through the four-argument Compare. The constructor hooks the list view's ColumnClick
 * event; a click on a header then either cycles the order through AllowedSortOrders or switches to
 * the clicked column with the default order, and re-sorts. SaveSettings records the sorted column
 * by index and header name, and a later RestoreSettings finds that column again by name, falls
 * back to the default column when it is gone, and refreshes the sort and the header icon.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

// ReSharper disable ReplaceWithStringIsNullOrEmpty
#pragma warning disable 1591

namespace BriviNex.BaseLib.Forms.Browsing
{

/// <summary>
/// A list view item comparer that is capable of inverting sort on column click.
/// The concrete comparer algorithm is supposed to be supplied in descendant classes.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
internal abstract class ColumnListViewItemComparer: IComparer
{
    [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
    public SortOrder[] AllowedSortOrders { get; set; }

    public SortOrder SortOrder { get; private set; }
    public int SortedColumn { get; private set; }

    [NotNull]
    public ListView ListView { get; private set; }

    public abstract int Compare([CanBeNull] object x, [CanBeNull] object y, int sortedColumn,
        SortOrder sortOrder);

    protected ColumnListViewItemComparer([NotNull] ListView listView, int defaultSortedColumn,
        SortOrder defaultSortOrder)
    {
        Debug.Assert(listView != null);

        // The default cycle is ascending then descending, so repeated clicks never reach
        // SortOrder.None unless the caller adds it.
        AllowedSortOrders = new[] {SortOrder.Ascending, SortOrder.Descending};
        ListView = listView;
        listView.ColumnClick += ListView_ColumnClick;
        _defaultSortedColumn = defaultSortedColumn;
        _defaultSortOrder = defaultSortOrder;
        SortedColumn = _defaultSortedColumn;
        SortOrder = _defaultSortOrder;
    }
    
    /// <summary>
    /// IComparer entry point called by ListView.Sort when this object is the list view's
    /// ListViewItemSorter; it forwards the current column and order to the subclass.
    /// </summary>
    public int Compare([CanBeNull] object x, [CanBeNull] object y)
    {
        return Compare(x, y, SortedColumn, SortOrder);
    }

    public void SaveSettings()
    {
        _savedSortedColumn = SortedColumn;

        // The name is taken only for an index within the current columns; otherwise any earlier
        // saved name is kept.
        if ((_savedSortedColumn >= 0) && (_savedSortedColumn < ListView.Columns.Count))
        {
            var columnHeader = ListView.Columns[_savedSortedColumn];
            if (columnHeader != null)
                _savedSortedColumnName = columnHeader.Name;
        }
    }

    public void RestoreSettings(bool forceSort)
    {
        // Get new sorted column
        var newSortedColumn = -1;
        // ReSharper disable once ConditionIsAlwaysTrueOrFalse
        if (!String.IsNullOrEmpty(_savedSortedColumnName))
        {
            // Matching by name finds the column even if columns were added or removed since
            // SaveSettings shifted its index.
            foreach (ColumnHeader columnHeader in ListView.Columns)
            {
                if (String.Equals(_savedSortedColumnName, columnHeader.Name, StringComparison.CurrentCulture))
                {
                    newSortedColumn = columnHeader.Index;
                    break;
                }
            }
        }
        else
        {
            newSortedColumn = _savedSortedColumn;
        }

        bool columnAutoChange = false;
        if (newSortedColumn < 0)
        {
            // Example: with a default column of 2, the default is used only when at least three
            // columns exist; otherwise sorting is turned off with -1.
            newSortedColumn = (ListView.Columns.Count > _defaultSortedColumn) ? _defaultSortedColumn : -1;
            SortOrder = _defaultSortOrder;
            columnAutoChange = true;
        }

        // Set the property, if the column has changed
        if (_savedSortedColumn != newSortedColumn)
            SortedColumn = newSortedColumn;

        // Perform the sort
        if (newSortedColumn >= 0)
        {
            // A sort runs only when the column changed or forceSort is set, and is skipped on an
            // empty list.
            if (columnAutoChange || (_savedSortedColumn != newSortedColumn) || forceSort)
            {
                if (ListView.Items.Count > 0)
                    ListView.Sort();
            }
            if (ListView.HeaderStyle == ColumnHeaderStyle.Clickable)
                ListView.SetSortIcon(newSortedColumn, SortOrder);
        }
        else
        {
            // Disabled sorting
            if (_savedSortedColumn >= 0)
            {
                // Previously sorted by this column header, remove the icon
                if ((_savedSortedColumn < ListView.Columns.Count) && (ListView.HeaderStyle == ColumnHeaderStyle.Clickable))
                    ListView.SetSortIcon(_savedSortedColumn, SortOrder.None);
            }
        }
    }

    private void ListView_ColumnClick([NotNull] object sender, [NotNull] ColumnClickEventArgs e)
    {
        // Process only our comparer
        // ReSharper disable once SuspiciousTypeConversion.Global
        var browseListViewItemComparer = ListView.ListViewItemSorter as BrowseListViewItemComparer;
        // Clicks are handled only while the list view's sorter is a BrowseListViewItemComparer.
        if (browseListViewItemComparer == null)
            return;

        ListViewItem focusedItemSaved = ListView.FocusedItem;

        // Update sort order based on user action
        if (e.Column == browseListViewItemComparer.SortedColumn)
        {
            // Example with {Ascending, Descending}: from Descending the index goes 1 to 2, past
            // the end, so the order wraps to Ascending; an order not in the array starts at Length
            // and also wraps to the first entry.
            var index = AllowedSortOrders.Length;
            for (var i = 0; i < AllowedSortOrders.Length; i++)
            {
                if (AllowedSortOrders[i] == SortOrder)
                {
                    index = i;
                    break;
                }
            }
            index++;
            if (AllowedSortOrders.Any())
             SortOrder = index < AllowedSortOrders.Length ? AllowedSortOrders[index] : AllowedSortOrders[0];
        }
        else
        {
            // Set the sort column to the selected column
            browseListViewItemComparer.SortedColumn = e.Column;
            SortOrder = _defaultSortOrder; 
        }

        // Set sort indicator (small arrow)
        if (ListView.HeaderStyle == ColumnHeaderStyle.Clickable)
            ListView.SetSortIcon(e.Column, SortOrder);    

        // Sort and redisplay
        ListView.BeginUpdate();
        ListView.Sort();
        ListView.EndUpdate();

        // The focused item is restored and scrolled into view, since sorting moves items.
        ListView.FocusedItem = focusedItemSaved;
        if (focusedItemSaved != null)
            ListView.EnsureVisible(focusedItemSaved.Index);
    }

    private int _savedSortedColumn;
    [CanBeNull] private string _savedSortedColumnName;

    private readonly int _defaultSortedColumn;
    private readonly SortOrder _defaultSortOrder;
}

}
