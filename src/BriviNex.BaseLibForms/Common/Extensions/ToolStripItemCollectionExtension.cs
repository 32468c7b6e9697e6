using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common.Extensions
{
    /// <summary>
    /// Provides extension methods for the ToolStripItemCollection class.
    /// </summary>
    internal static class ToolStripItemCollectionExtension
    {
        /// <summary>
        /// Hides undesirable ToolStrip items, like separators that are redundant.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <returns>true if at least one item is left visible; otherwise, false.</returns>
        public static bool HideUndesirableSeparators([NotNull, ItemNotNull] this
            ToolStripItemCollection items)
        {
            // True while no visible non-separator item has been seen since the start or since the
            // last kept separator, so separators in that state are leading or doubled.
            bool firstItem = true;
            ToolStripSeparator lastSeparatorVisible = null;
            int countVisible = 0;
            foreach (ToolStripItem item in items)
            {
                // Unavailable items are ignored entirely, so they neither end a run of separators
                // nor count toward the result.
                if (!item.Available)
                {
                    continue;
                }
                var itemSeparator = item as ToolStripSeparator;
                if (itemSeparator != null)
                {
                    // The current item is a separator: Either hide it or show it later

                    if (firstItem)
                    {
                        // A separator at the start or directly after another kept separator is
                        // hidden.
                        itemSeparator.Visible = false;
                    }
                    else
                    {
                        // Counted for now; this is undone below if no visible item follows it.
                        countVisible++;
                        lastSeparatorVisible = itemSeparator;
                        firstItem = true;
                    }
                    continue;
                }

                // The current item is not a separator
                firstItem = false;
                countVisible++;
                // A following visible item confirms the pending separator, so it is no longer
                // trailing.
                lastSeparatorVisible = null;
            }

            // Hide the last separator (which would otherwise be at the end of the menu)
            if (lastSeparatorVisible != null)
            {
                lastSeparatorVisible.Visible = false;
                countVisible--;
            }

            // False when every available item was a separator or nothing was available, so the
            // caller can tell that the menu would be empty.
            return (countVisible > 0);
        }

        /// <summary>
        /// Repairs the width.
        /// </summary>
        /// <param name="items">The ToolStripItemCollection object.</param>
        /// <remarks>
        /// Works around a bug in the parent container sizing when drop-down button widths
        /// are changed - at least for ToolStrips with Flow direction set to right to left.
        /// </remarks>
        public static void RepairWidth([NotNull, ItemNotNull] this ToolStripItemCollection items)
        {
            // Removing an item that was never added leaves the collection unchanged; the call is
            // kept only for its side effect on the container's layout.
            using (var temp = new ToolStripMenuItem())
            {
                items.Remove(temp);
            }
        }
    }
}
