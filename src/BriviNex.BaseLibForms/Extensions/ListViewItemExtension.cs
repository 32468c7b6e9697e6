using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Internal;

namespace BriviNex.BaseLib.Forms.Extensions
{

[ComVisible(false)]
public static class ListViewItemExtension
{
    /// <summary>
    /// True only when the point hits the icon or the actual drawn text, not empty space inside the
    /// label or a column.
    /// </summary>
    public static bool IsTextOrIconAt([NotNull] this ListViewItem listViewItem, int x, int y)
    {
        Always.RequiresNotNull(listViewItem, nameof(listViewItem));

        var fullBounds = listViewItem.Bounds;
        if (!fullBounds.Contains(x, y))
            return false;
        
        // The icon is tested first so a hit there counts even when the item has no text.
        var iconBounds = listViewItem.GetBounds(ItemBoundsPortion.Icon);
        if (iconBounds.Contains(x, y))
            return true;

        var labelBounds = listViewItem.GetBounds(ItemBoundsPortion.Label);
        if (labelBounds.Contains(x, y))
        {
            // Precisely positioned?

            // If the text is empty, return false
            if (String.IsNullOrEmpty(listViewItem.Text))
                return false;

            using (Graphics graphics = listViewItem.ListView?.CreateGraphics())
            {
                if (graphics is null)
                    return false;

                // Coordinates are made relative to the label so they compare directly with the
                // measured text size.
                x -= labelBounds.X;
                y -= labelBounds.Y;

                // Uses the first sub-item's font, falling back to the item font, to measure the
                // text the way it is drawn.
                Size textSize = graphics.MeasureString(
                    listViewItem.Text, listViewItem.SubItems[0]?.Font ?? listViewItem.Font).ToSize();
                if (x < textSize.Width && y < textSize.Height)
                    return true;

                return false;
            }
        }

        // Index 0 is the item's own label, handled above, so the columns start at 1.
        for (int subItemIndex = 1; subItemIndex < listViewItem.SubItems.Count; subItemIndex++)
        {
            var subItem = listViewItem.SubItems[subItemIndex];
            if (subItem != null && subItem.Bounds.Contains(x, y))
            {
                // Precisely positioned?

                // If the text is empty, return false
                if (String.IsNullOrEmpty(subItem.Text))
                    return false;

                using (Graphics graphics = listViewItem.ListView?.CreateGraphics())
                {
                    if (graphics is null)
                        return false;

                    // The 4 pixels account for the text inset inside a column cell; points in that
                    // margin count as a miss.
                    x = x - subItem.Bounds.X - 4;
                    if (x < 0)
                        return false;
                    y -= subItem.Bounds.Y;

                    Size textSize = graphics.MeasureString(
                        subItem.Text, listViewItem.SubItems[subItemIndex]?.Font ?? listViewItem.Font).ToSize();
                    if (x < textSize.Width && y < textSize.Height)
                        return true;

                    return false;
                }
            }
        }

        return false;
    }


    /// <summary>
    /// Makes the item's sub-items match the list, replacing only entries that differ, and reports
    /// whether anything changed.
    /// </summary>
    public static bool UpdateSubItems(
        [NotNull] this ListViewItem listViewItem, [ItemNotNull, NotNull] IReadOnlyList<ListViewItem.ListViewSubItem> subItemList)
    {
        Always.RequiresNotNull(listViewItem, nameof(listViewItem));
        Always.RequiresAllNotNull(subItemList, nameof(subItemList));

        // First, handle the special case where there are no sub-items in the sub-item list.
        if (subItemList.Count == 0)
        {
            // The same applies to the sub-item collection; if it is empty, nothing needs to be done.
            if (listViewItem.SubItems.Count == 0)
            {
                return false;
            }

            // Clear the sub-item collection, completing the update. 
            listViewItem.SubItems.Clear();
            return true;
        }

        var changed = false;

        // Update sub-items that are already in the collection.
        for (int subItemIndex = 0; subItemIndex < subItemList.Count; subItemIndex++)
        {
            // Positions already present are compared and replaced in place; positions beyond the
            // current count are appended.
            if (subItemIndex < listViewItem.SubItems.Count)
            {
                // Existing sub-item; Is it equal to the new one?
                if (!ListViewSubItemEqualityComparer.Default.Equals(subItemList[subItemIndex], listViewItem.SubItems[subItemIndex]))
                {
                    // Replace the sub-item.
                    listViewItem.SubItems[subItemIndex] = subItemList[subItemIndex];
                    changed = true;
                }
            }
            else
            {
                // This is a sub-item being added.
                listViewItem.SubItems.Add(subItemList[subItemIndex]);
                changed = true;
            }
        }

        // Cut off sub-items that are no longer in the list.
        while (listViewItem.SubItems.Count > subItemList.Count)
        {
            // Removing at the list's count repeatedly trims the tail, e.g. 5 sub-items against a
            // list of 3 removes index 3 twice.
            listViewItem.SubItems.RemoveAt(subItemList.Count);
            changed = true;
        }

        return changed;
    }

}

}
