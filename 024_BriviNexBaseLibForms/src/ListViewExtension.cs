/*
 * Reorders a ListView's groups by header text: it copies the groups, clears the collection, sorts
 * the copy with ListViewGroupHeaderComparer and adds the groups back, all between BeginUpdate and
 * EndUpdate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Various extension methods for <see cref="ListView"/>.
    /// </summary>
    [ComVisible(false)]
    public static class ListViewExtension
    {
        /// <summary>
        /// Sorts groups according to the headers.
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="ascending"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void SortGroups([NotNull] this ListView listView, bool ascending)
        {

            // Code Contracts
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(listView != null, "listView");
    
    

            listView.BeginUpdate();

            // The groups are copied into a separate list first, because clearing the collection
            // next would otherwise leave nothing to sort.
            List<ListViewGroup> groups = listView.Groups.Cast<ListViewGroup>().ToList();
            listView.Groups.Clear();
            // Headers compare by current culture; descending negates each result.
            groups.Sort(new ListViewGroupHeaderComparer(ascending));
            listView.Groups.AddRange(groups.ToArray());

            // Lets the control repaint once, with the groups in their new order.
            listView.EndUpdate();
        }
    }
}
