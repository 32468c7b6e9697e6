/*
 * Reorders a ListView's groups: it takes them all out, sorts them with ListViewGroupHeaderComparer
 * in the chosen direction, and re-adds them within a single update batch.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common;

internal static class ListViewExtension2
{
    public static void SortGroups([NotNull] this ListView listView, bool ascending)
    {
        listView.BeginUpdate();
        var listViewGroups = listView.Groups.Cast<ListViewGroup>().ToList();
        // The groups are removed before AddRange so that AddRange does not add them a second time.
        listView.Groups.Clear();
        listViewGroups.Sort(new ListViewGroupHeaderComparer(ascending));
        listView.Groups.AddRange(listViewGroups.ToArray());
        listView.EndUpdate();
    }
}
