using System.Collections;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Sorts the items of parallel notifiers first sorting them by <see cref="ResultNotification.TimeRemainingMilliseconds"/>
    /// and then lexicographically among those whose <see cref="ResultNotification.TimeRemainingMilliseconds"/> is the same
    /// </summary>
    internal class ParallelNotifierListViewItemComparer : IComparer
    {
        /// <summary>
        /// Marked safe-critical because it calls a native string comparison from a managed
        /// comparer.
        /// </summary>
        [SecuritySafeCritical]
        public int Compare([CanBeNull] object x, [CanBeNull] object y)
        {
            //first parameter casting
            if (!(x is ListViewItem item1))
            {
                //if both first and second are null then considered equal (0)
                if (!(y is ListViewItem))
                {
                    // Non-items sort before items and tie with each other, so the order stays
                    // consistent for mixed content.
                    return 0;
                }
                //first is null but second is not -> first is less than second
                return -1; 
            }

            //first parameter is cast/handled so no first -> second is not null
            if (!(y is ListViewItem item2))
            {
                //first is defined so is greater than undefined second
                return 1;
            }

            // A Tag that is not a ResultNotification is treated the same as a missing one.
            var rn1 = item1.Tag as ResultNotification;
            var rn2 = item2.Tag as ResultNotification;
            
            //same checks as above
            if (rn1 == null)
            {
                if (rn2 == null)
                {
                    return 0;
                }
                // Items without a notification sort first, mirroring the rule for non-items above.
                return -1;
            }
            if (rn2 == null)
            {
                return 1;
            }

            //then start actual comparison
            if (rn1.TimeRemainingMilliseconds == rn2.TimeRemainingMilliseconds)
            {
                //always check Text for null values, all the times
                if (item1.Text == null)
                {
                    if(item2.Text == null)
                    {
                        return 0;
                    }
                    return -1;
                }
                if((item2.Text == null))
                {
                        return 1;
                }
                // Natural ordering: "Item2" sorts before "Item10", unlike an ordinal comparison.
                return SafeNativeMethods.StrCmpLogicalW(item1.Text, item2.Text);
            }

            // -1 means no timeout, so such items always sort after any item with a finite
            // remaining time.
            if (rn1.TimeRemainingMilliseconds == -1)
            {
                return 1;
            }

            if(rn2.TimeRemainingMilliseconds == -1)
            {
                return -1;
            }

            // Shorter remaining time first, e.g. 500 ms before 2000 ms; equal values were already
            // handled above.
            if( rn1.TimeRemainingMilliseconds >= rn2.TimeRemainingMilliseconds)
            {
                return 1;
            }

            return -1;          
        }
    }
}
