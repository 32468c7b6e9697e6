using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods for DataGridView class.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>This whole class is a subject of experimentation.</b>
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public static class DataGridViewExtension
    {
        /// <summary>
        /// Ensures that a specified row is fully visible in a DataGridView.
        /// </summary>
        /// <param name="dataGridView">An instance of the DataGridView class.</param>
        /// <param name="rowIndex">Zero-relative index of the row.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void EnsureRowDisplayed([NotNull] this DataGridView dataGridView, int rowIndex)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(dataGridView, nameof(dataGridView));

            if (rowIndex < dataGridView.FirstDisplayedScrollingRowIndex)
                dataGridView.FirstDisplayedScrollingRowIndex = rowIndex;
            else
            {
                // Every row is assumed to have the template height. For example, a height of 20, 3
                // rows below the top, and a header of 25 give a bottom edge of 20*3+25+20=105.
                int bottomY = dataGridView.RowTemplate.Height*(rowIndex - dataGridView.FirstDisplayedScrollingRowIndex) +
                              dataGridView.ColumnHeadersHeight + dataGridView.RowTemplate.Height;
                // A positive difference means the row's bottom edge lies below the grid.
                int yDiff = bottomY - dataGridView.Height;
                if (yDiff > 0)
                {
                    // The integer division rounds down, and the added 1 scrolls one more row. For
                    // example, a difference of 30 with a height of 20 gives 30/20+1=2 rows.
                    int newFirstDisplayedScrollingRowIndex = dataGridView.FirstDisplayedScrollingRowIndex + yDiff/
                                                             dataGridView.RowTemplate.Height + 1;
                    dataGridView.FirstDisplayedScrollingRowIndex = newFirstDisplayedScrollingRowIndex;
                }
            }
        }
    }
}
