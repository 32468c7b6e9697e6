/*
 * Orders list view items for sorting. Values that are not a ListViewItem come first, then items
 * whose Tag is not a ResultNotification. Notifications follow by ascending remaining time, and a
 * remaining time of -1 sorts after every other time. Items with equal times are ordered by a
 * logical comparison of their text.
 */
using System.Collections;
using System.Windows.Forms;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Internal;


namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Comparer for ParallelNotifier's listViews items.
    /// </summary>
    internal class ParallelNotifierListViewItemComparer : IComparer
    {
        [SecuritySafeCritical]
        public int Compare([CanBeNull] object x, [CanBeNull] object y)
        {
            ListViewItem itemX = x as ListViewItem;
            ListViewItem itemY = y as ListViewItem;

            if (itemX == null)
            {
                if (itemY == null)
                    return 0;
                else
                    return -1;
            }
            if (itemY == null)
                return 1;

            ResultNotification xResult = itemX.Tag as ResultNotification;
            ResultNotification yResult = itemY.Tag as ResultNotification;
            if (xResult == null)
            {
                if (yResult == null)
                    return 0;
                else
                    return -1;
            }
            if (yResult == null)
                return 1;

            // Equal times, including both being -1, fall through to a comparison of the item text.
            if (xResult.TimeRemainingMilliseconds == yResult.TimeRemainingMilliseconds)
                return StringLogicalComparer.Compare(itemX.Text, itemY.Text);

            // A -1 time sorts after any other time; for example, -1 against 500 returns 1.
            if (xResult.TimeRemainingMilliseconds == -1)
                return 1;

            if (yResult.TimeRemainingMilliseconds == -1)
                return -1;

            // Equality is already handled above, so >= behaves as >; for example, 800 against 300
            // returns 1.
            if (xResult.TimeRemainingMilliseconds >= yResult.TimeRemainingMilliseconds)
                return 1;
            else
                return -1;
        }

    }
}
