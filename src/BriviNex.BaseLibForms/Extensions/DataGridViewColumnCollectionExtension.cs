/*
 * Returns a grid's columns in on-screen order by putting each column straight into the array slot
 * its DisplayIndex names, without a comparison sort.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="DataGridViewColumnCollection" />.
    /// </summary>
    [ComVisible(false)]
    public static class DataGridViewColumnCollectionExtension
    {
        /// <summary>
        /// Gets the columns, sorted by display index.
        /// </summary>
        [NotNull, ItemNotNull]
        public static DataGridViewColumn[] GetSortedByDisplayIndex(
            [NotNull, ItemNotNull] this DataGridViewColumnCollection collection)
        {
            Always.RequiresAllNotNull(collection, nameof(collection));

            DataGridViewColumn[] result = new DataGridViewColumn[collection.Count];
            foreach (DataGridViewColumn item in collection)
            {
                int displayIndex = item.DisplayIndex;
                // For example, columns A, B, C with display indices 2, 0 and 1 end up as
                // result[0]=B, result[1]=C and result[2]=A.
                result[displayIndex] = item;
            }
            return result;
        }
    }
}
