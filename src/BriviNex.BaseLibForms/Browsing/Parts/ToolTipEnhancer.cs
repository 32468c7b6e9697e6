/*
 * Adjusts tooltips on tool strip drop-down items that open sideways. The tooltip is moved to the
 * item's left edge and, when it is wider than the item, word-wrapped to the item's width. AddTo
 * hooks the strip's non-public ToolTip Popup event and each drop-down item's DropDownOpened, and
 * ItemAdded/ItemRemoved keep those item hooks in step. When a drop-down opens, AddTo is applied to
 * its DropDown, and DropDownClosed undoes it with RemoveFrom, so nested menus are handled one
 * level at a time as they open. The class keeps no fields; all its state lives in event
 * subscriptions.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal static class ToolTipEnhancer
    {
        public static void AddTo([NotNull] System.Windows.Forms.ToolStrip toolStrip)
        {
	        // The tool tip is a non-public ToolStrip property read by reflection. If it is not
	        // found, only the item hooks are added.
	        var toolTip = typeof(System.Windows.Forms.ToolStrip).GetProperty("ToolTip",
		        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(toolStrip) as System.Windows.Forms.ToolTip;
	        if (toolTip != null)
    	        toolTip.Popup += ToolTip_Popup;

	        // Items that are not ToolStripDropDownItem become null here and EnhanceItem skips
	        // them.
	        foreach (var item in toolStrip.Items)
    		    EnhanceItem(item as System.Windows.Forms.ToolStripDropDownItem, add: true);

	        toolStrip.ItemAdded += ToolStrip_ItemAdded;
	        toolStrip.ItemRemoved += ToolStrip_ItemRemoved;
        }

        /// <summary>
        /// Mirrors AddTo and must be called with the same strip to remove the handlers AddTo added.
        /// </summary>
        public static void RemoveFrom([NotNull] System.Windows.Forms.ToolStrip toolStrip)
        {
	        var toolTip = typeof(System.Windows.Forms.ToolStrip).GetProperty("ToolTip",
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(toolStrip) as System.Windows.Forms.ToolTip;
	        if (toolTip != null)
				toolTip.Popup -= ToolTip_Popup;

	        toolStrip.ItemRemoved -= ToolStrip_ItemRemoved;
	        toolStrip.ItemAdded -= ToolStrip_ItemAdded;

  	        foreach (var item in toolStrip.Items)
				EnhanceItem(item as System.Windows.Forms.ToolStripDropDownItem, add: false);
        }

        private static void ToolStrip_ItemRemoved([NotNull] object sender, [NotNull] System.Windows.Forms.ToolStripItemEventArgs e)
        {
	        EnhanceItem(e.Item as System.Windows.Forms.ToolStripDropDownItem, add: false);
        }

        private static void ToolStrip_ItemAdded([NotNull] object sender, [NotNull] System.Windows.Forms.ToolStripItemEventArgs e)
        {
	        EnhanceItem(e.Item as System.Windows.Forms.ToolStripDropDownItem, add: true);
        }

        private static void EnhanceItem([CanBeNull] System.Windows.Forms.ToolStripDropDownItem toolStripDropDownItem, bool add)
        {
	        if (toolStripDropDownItem == null)
		        return;
	        if (add)
	        {
		        toolStripDropDownItem.DropDownOpened += ToolStripDropDownItem_DropDownOpened;
	        }
	        else
	        {
		        toolStripDropDownItem.DropDownOpened -= ToolStripDropDownItem_DropDownOpened;
	        }
        }

        private static void ToolStripDropDownItem_DropDownOpened([NotNull] object sender, [NotNull] System.EventArgs e)
        {
	        var sourceToolStripDropDownItem = sender as System.Windows.Forms.ToolStripDropDownItem;
	        if (sourceToolStripDropDownItem != null)
	        {
		        // The drop-down is hooked only while it is open. The closed handler unsubscribes
		        // itself before unhooking the drop-down.
		        AddTo(sourceToolStripDropDownItem.DropDown);
		        sourceToolStripDropDownItem.DropDownClosed += ToolStripDropDownItem_DropDownClosed;
	        }
        }

        private static void ToolStripDropDownItem_DropDownClosed([NotNull] object sender, [NotNull] System.EventArgs e)
        {
	        var sourceToolStripDropDownItem = sender as System.Windows.Forms.ToolStripDropDownItem;
	        if (sourceToolStripDropDownItem != null)
	        {
		        sourceToolStripDropDownItem.DropDownClosed -= ToolStripDropDownItem_DropDownClosed;
		        RemoveFrom(sourceToolStripDropDownItem.DropDown);
	        }
        }

        /// <summary>
        /// Reads ToolTip and ToolStrip internals by reflection. Any exception abandons the
        /// adjustment and leaves the tooltip as the framework prepared it.
        /// </summary>
        private static void ToolTip_Popup([NotNull] object sender, [NotNull] System.Windows.Forms.PopupEventArgs e)
        {
	        try
	        {
		        var control = e.AssociatedControl;
		        if (control == null)
			        return;
				var dictionary = typeof(System.Windows.Forms.ToolTip).GetFieldValueOrNull67(sender, "tools") as System.Collections.IDictionary;
		        if (dictionary == null)
			        return;
		        // The "tools" dictionary maps the associated control to its tool info. Its caption
		        // is compared with the active item's ToolTipText, so only that item's own tooltip
		        // is changed.
		        var info = dictionary[control];
				var currentlyActiveTooltipItem = typeof(System.Windows.Forms.ToolStrip).GetFieldValueOrNull67(control, "currentlyActiveTooltipItem") as System.Windows.Forms.ToolStripDropDownItem;
		        if (currentlyActiveTooltipItem != null)
		        {
			        var tooltipText = info?.GetFieldValueOrNull67("caption") as string;
			        if (string.Equals(tooltipText, currentlyActiveTooltipItem.ToolTipText))
			        {
				        if (!ItemToEnhanceToolTip(currentlyActiveTooltipItem))
					        return;
				        // Position is looked up as a field first, and as a property only when no
				        // such field exists.
				        var positionfieldInfo = info != null ? TypeExtensionR.GetField67(info.GetType(), "Position") : null;
				        var positionpropertyInfo = positionfieldInfo != null ? null
					        : info?.GetType().GetProperty("Position", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
				        var position = positionfieldInfo?.GetValue(info) ?? positionpropertyInfo?.GetValue(info);
				        // Point is a value type, so the modified copy has to be written back into
				        // the tool info.
				        if (position is System.Drawing.Point point)
				        {
					        point.X = control.PointToScreen(new System.Drawing.Point(0, 0)).X;
					        positionfieldInfo?.SetValue(info, point);
					        positionpropertyInfo?.SetValue(info, point);

					        var size = e.ToolTipSize;
					        if (size.Width > currentlyActiveTooltipItem.Width)
					        {
						        System.Drawing.Font font = null;
						        try
						        {
							        // Asks the tooltip window for its font with WM_GETFONT. If no
							        // handle is found or the Font cannot be created,
							        // Control.DefaultFont is used.
							        var handleValue = typeof(System.Windows.Forms.ToolTip).GetProperty("Handle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(sender);
							        if (handleValue is System.IntPtr handle)
							        {
								        var ptr = Common.NativeMethods.SendMessage(new System.Runtime.InteropServices.HandleRef(sender, handle), Common.Win32Message.WM_GETFONT, System.IntPtr.Zero, System.IntPtr.Zero);
								        font = System.Drawing.Font.FromHfont(ptr);
							        }
						        }
						        catch (System.ArgumentException)
						        {
							        font = null;
						        }
						        if (font == null)
						        {
							        font = System.Windows.Forms.Control.DefaultFont;
						        }

						        // Example: for an item 120 wide and a tooltip 300 wide, the text
						        // is measured with word wrap at width 120 and then padded by 3
						        // horizontally and 5 vertically.
						        size.Width = currentlyActiveTooltipItem.Width;
						        var preferredSize = System.Windows.Forms.TextRenderer.MeasureText(tooltipText, font, size, System.Windows.Forms.TextFormatFlags.WordBreak);
						        preferredSize.Width += 3;
						        preferredSize.Height += 5;
						        e.ToolTipSize = preferredSize;
					        }
				        }
			        }
		        }
	        }
	        catch (System.Exception)
	        {
		        //NOP
	        }
        }

        /// <summary>
        /// Only items that have sub-items opening to the left or right qualify. Items opening in
        /// other directions keep the default tooltip.
        /// </summary>
        private static bool ItemToEnhanceToolTip([NotNull] System.Windows.Forms.ToolStripDropDownItem item)
        {
	        if (!item.HasDropDownItems)
		        return false;
	        var direction = item.DropDownDirection;
	        switch (direction)
	        {
		        case System.Windows.Forms.ToolStripDropDownDirection.Left:
		        case System.Windows.Forms.ToolStripDropDownDirection.Right:
			        return true;
		        default:
			        return false;
	        }
        }
	}
}
