/*
 * Extension methods for DataGridView that size columns by a mode chosen per column and scroll the
 * grid so that a given row is fully in view. Both methods check the grid with
 * Always.RequiresNotNull and then work only through the grid's own column, row and scrolling
 * members.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Extensions
{

[ComVisible(false)]
public static class DataGridViewExtension
{
    public static void AutoResizeColumns(
        [NotNull] this DataGridView dataGridView,
        [NotNull] System.Func<DataGridViewColumn, DataGridViewAutoSizeColumnMode> autoSizeColumnModeFunction)
    {
        Always.RequiresNotNull(dataGridView, nameof(dataGridView));
        Always.RequiresNotNull(autoSizeColumnModeFunction, nameof(autoSizeColumnModeFunction));

        foreach (DataGridViewColumn dataGridViewColumn in dataGridView.Columns)
        {
            var autoSizeColumnMode = autoSizeColumnModeFunction(dataGridViewColumn);
            if (autoSizeColumnMode == DataGridViewAutoSizeColumnMode.NotSet)
            {
                // NotSet means the column defers to the grid-wide setting, and the cast works
                // because the two WinForms enums give their shared modes the same numeric values.
                autoSizeColumnMode = (DataGridViewAutoSizeColumnMode)dataGridView.AutoSizeColumnsMode;
            }
            // AutoResizeColumn does not accept None or Fill, so those columns are left as they
            // are.
            if (autoSizeColumnMode != DataGridViewAutoSizeColumnMode.None &&
                autoSizeColumnMode != DataGridViewAutoSizeColumnMode.Fill)
            {
                dataGridView.AutoResizeColumn(dataGridViewColumn.Index, autoSizeColumnMode);
            }
        }
    }



    public static void EnsureRowDisplayed([NotNull] this DataGridView dataGridView, int rowIndex)
    {
        Always.RequiresNotNull(dataGridView, nameof(dataGridView));

        var firstDisplayedScrollingRowIndex = dataGridView.FirstDisplayedScrollingRowIndex;

        // The row lies above the view, so it becomes the top row; an index below 0 or past the
        // last row is ignored.
        if (rowIndex < firstDisplayedScrollingRowIndex)
        {
            // Scroll up 
            if (0 <= rowIndex && rowIndex < dataGridView.Rows.Count)
                dataGridView.FirstDisplayedScrollingRowIndex = rowIndex;
        }
        else
        {
            var displayedRowCount = dataGridView.DisplayedRowCount(includePartialRow: false);
            // Example: the first shown row is 10 with 5 whole rows visible (10 to 14); for row 20
            // the new first row is 20 - 5 + 1 = 16, which shows rows 16 to 20.
            if (rowIndex >= firstDisplayedScrollingRowIndex + displayedRowCount)
            {
                // Scroll down.
                var newFirstDisplayedScrollingRowIndex = rowIndex - displayedRowCount + 1;
                if (0 <= newFirstDisplayedScrollingRowIndex && newFirstDisplayedScrollingRowIndex < dataGridView.Rows.Count)
                    dataGridView.FirstDisplayedScrollingRowIndex = newFirstDisplayedScrollingRowIndex;
            }
        }
    }



}

}
