using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Extension methods for the <see cref="ListView"/> class.
    /// </summary>
    internal static class ListViewExtension
    {
        /// <summary>
        /// Sorts the groups in control.
        /// </summary>
        /// <param name="listView">
        /// The <see cref="ListView" /> control.</param>
        /// <param name="ascending">
        /// A flag indicating whether the order should be ascending.
        /// </param>
        public static void SortGroups([NotNull] this ListView listView, bool ascending)
        {
            // Begin and end updates bracket the rebuild so the control repaints once rather than
            // on each removal and addition.
            listView.BeginUpdate();
                {
                var list = listView.Groups.Cast<ListViewGroup>().ToList();
                // The groups are cleared and added back in sorted order, because the collection
                // cannot be sorted where it stands.
                listView.Groups.Clear();
                list.Sort(new ListViewGroupHeaderComparer(ascending));
                listView.Groups.AddRange(list.ToArray());
                }
            listView.EndUpdate();
        }
    }
}
