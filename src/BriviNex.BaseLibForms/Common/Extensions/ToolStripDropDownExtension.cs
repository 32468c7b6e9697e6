using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common.Extensions
{
    /// <summary>
    /// Provides extension methods for the ToolStripDropDown class.
    /// </summary>
    internal static class ToolStripDropDownExtension
    {
        /// <summary>
        /// Shows a drop down menu adjacent to another control.
        /// </summary>
        /// <param name="dropDown">The drop down.</param>
        /// <param name="control">The control.</param>
        public static void Show([NotNull] this ToolStripDropDown dropDown, [NotNull] Control control)
        {
            // Passing the whole client area places the menu directly below the control, with the
            // control's height used when flipping it above.
            dropDown.Show(control, control.ClientRectangle);
        }

        /// <summary>
        /// Shows a drop down menu adjacent to an area of specified control.
        /// </summary>
        /// <param name="dropDown">The drop down.</param>
        /// <param name="control">The control.</param>
        /// <param name="area">The area; usually provides the size of the drop down menu.</param>
        public static void Show([NotNull] this ToolStripDropDown dropDown, [NotNull] Control control,
            Rectangle area)
        {
            // Despite its name, this flag stays true only when no ancestor exposes a ToolStripItem
            // through a property named Owner.
            bool ownerItemSet = true;
            for (var parent = control; parent != null; parent = parent.Parent)
            {
                // Reflection is used because Owner is not a member of Control; any control type
                // with an Owner property returning a ToolStripItem qualifies, and the nearest such
                // ancestor wins.
                var parentOwner = parent.GetType().GetProperty("Owner")?.GetValue(parent)
                    as ToolStripItem;
                if (parentOwner != null)
                {
                    dropDown.OwnerItem = parentOwner;
                    ownerItemSet = false;
                    break;
                }
            }
            if (ownerItemSet)
            {
                // This is for cases when ToolStripSplitButton drop-down is used;
                // otherwise it blinks when a command re-populate the menu.
                dropDown.OwnerItem = null;
            }

            // Calculate the coordinates of the control

            // Position the context menu either below or above the tool bar button, ensuring maximum
            // visibility of the drop down menu with context menu.

            // Point of left bottom position of button, transformed to screen coordinates
            Point topLeft = control.PointToScreen(new Point(area.Left, area.Top + area.Height));

            // Screen
            Screen theScreen = Screen.FromControl(control);
            // Screen working area rectangle
            Rectangle myDisplayRectangle = theScreen.WorkingArea;

            // If the ending X + context menu is out of the screen area, then compromise by showing
            // it right-aligned with the button
            if (topLeft.X + dropDown.Size.Width > myDisplayRectangle.Left +
                myDisplayRectangle.Width)
            {
                // Right-aligns the menu with the working area's right edge; for example, with a
                // working area 0..1920 and a 300-wide menu, X becomes 1620.
                topLeft.X = myDisplayRectangle.Left + myDisplayRectangle.Width -
                    dropDown.Size.Width;
            }

            // If the ending Y + control height + context menu is off the screen, then shows it
            // above the button
            if (topLeft.Y + dropDown.Size.Height > myDisplayRectangle.Top +
                myDisplayRectangle.Height)
            {
                // Moves the menu above the area by its own height plus the area height; for
                // example, bottom Y 500, menu 200, area 30 gives Y 270.
                topLeft.Y = topLeft.Y - (dropDown.Size.Height + area.Height);
            }

            // Display menu just below button. Will result in above due the check above.
            topLeft = control.PointToClient(topLeft);
            // The position was already adjusted for the screen, so BelowRight is always passed and
            // the menu opens exactly at the computed point.
            dropDown.Show(control, topLeft, ToolStripDropDownDirection.BelowRight);
        }
    }
}
