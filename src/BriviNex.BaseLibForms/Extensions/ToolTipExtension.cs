using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Contains extension methods for the <see cref="System.Windows.Forms.ToolTip"/> class.
    /// </summary>

    [ComVisible(false)]
    public static class ToolTipExtension
    {
        /// <summary>
        /// Presents a tooltip in form of a Balloon.
        /// </summary>
        /// <param name="toolTip">The <see cref="ToolTip" /> object extended.</param>
        /// <param name="text">The tooltip text.</param>
        /// <param name="control">Parent control, over which the tooltip should appear.</param>
        /// <param name="duration">Duration, in milliseconds, how long the tooltip should stay.</param>
        public static void ShowBetter([NotNull] this ToolTip toolTip, [NotNull] string text,
            [NotNull] Control control, int duration)
        {
            Always.RequiresNotNull(toolTip, nameof(toolTip));
            Always.RequiresNotNull(text, nameof(text));
            Always.RequiresNotNull(control, nameof(control));

            // Declared outside the try so the catch block can dispose a balloon that was created
            // but failed later in setup or in Show.
            Balloon balloon = null;
            try
            {
                // Prevent ourselves from showing too many tooltips
                toolTip.SetToolTip(control, null);

                // The ToolTip class has a number of limitations (such as, it does not
                // accept multi-line text, and does not fit text size automatically).
                // Hence we use the Balloon class.

                balloon = new Balloon();
                // The balloon is positioned against this control; the Disposed handler below
                // captures the same control to restore its tooltip.
                balloon.ParentControl = control;
                // Balloon titles take no null, so a missing ToolTipTitle becomes an empty title
                // rather than failing.
                balloon.Title = toolTip.ToolTipTitle ?? "";
                balloon.Text = text;
                balloon.Alignment = BalloonAlignment.BottomLeft;
                balloon.IsPositionAbsolute = true;
                balloon.IsStemCentered = false;
                // The duration passes through unchanged; ShowAndSetToolTip supplies the tooltip's
                // own AutoPopDelay here.
                balloon.AutoPopDelay = duration;

                // The handler captures toolTip, control and text, so the plain tooltip comes back
                // with the balloon's text, not with the text it had before the call.
                balloon.Disposed += (a, b) =>
                {
                    // Restore the tooltip after we are gone, so we are sure the enclosing
                    // control can pop up tooltips when needed again.
                    // Skip that if the control was disposed.
                    if (!control.IsDisposed)
                    {
                        // Setting the tooltip again re-enables the hover tooltip that was cleared
                        // before the balloon was shown.
                        toolTip.SetToolTip(control, text);
                    }
                };

                // Show comes last so the Disposed handler is already attached if the balloon
                // closes right away.
                balloon.Show();
            }
            catch
            {
                // Disposing here also runs the Disposed handler, which may already have restored
                // the tooltip text.
                balloon?.Dispose();
                // If the new tooltip couldn't be created, restore the original
                // tooltip, so at least that tooltip is displayed from WinForms.
                if (!(control.IsDisposed) && string.IsNullOrEmpty(toolTip.GetToolTip(control)))
                {
                    // This restores the text only when nothing has set it yet, so a tooltip
                    // restored by the Disposed handler is not overwritten.
                    toolTip.SetToolTip(control, text);
                }
                // The caller still sees the failure; the restored tooltip only keeps the control
                // usable.
                throw; // rethrow
            }
        }

        /// <summary>
        /// Displays a tooltip in form of a Balloon and sets the text to the control.
        /// </summary>
        /// <param name="toolTip">The <see cref="ToolTip" /> object extended.</param>
        /// <param name="control">Control, for which the tooltip should appear.</param>
        /// <param name="caption">Text of the tooltip message.</param>
        public static void ShowAndSetToolTip([NotNull] this ToolTip toolTip,
            [NotNull] Control control, [LocalizationRequired(true)][NotNull] string caption)
        {
            Always.RequiresNotNull(toolTip, nameof(toolTip));
            Always.RequiresNotNull(control, nameof(control));
            Always.RequiresNotNull(caption, nameof(caption));

            // The balloon uses the tooltip's AutoPopDelay, so it stays as long as a normal tooltip
            // from the same ToolTip.
            ShowBetter(toolTip, caption, control, toolTip.AutoPopDelay);
        }

        /// <summary>
        /// Implements the logic to show a tooltip even when the mouse is over any of the child controls of a control that has tooltip set.
        /// </summary>
        /// <param name="toolTip">The tooltip.</param>
        /// <param name="control">The control.</param>
        public static void ShowToolTipOverChildControlsFor([NotNull] this ToolTip toolTip, [NotNull] Control control)
        {
            Always.RequiresNotNull(toolTip, nameof(toolTip));
            Always.RequiresNotNull(control, nameof(control));

            ToolTipOverChildControlsBase.ShowToolTipOverChildControlsFor(toolTip, control);
        }

        /// <summary>
        /// Implements the logic to show a tooltip even when the mouse is over any of the child controls of a control that has tooltip set.
        /// </summary>
        /// <param name="toolTip">The tooltip.</param>
        /// <param name="control">The control.</param>
        /// <param name="useControlFilter">if set to <c>true</c>, the tooltip control filtering will only take place for controls with queried text.</param>
        public static void ShowToolTipOverChildControlsFor([NotNull] this ToolTip toolTip, [NotNull] Control control, bool useControlFilter)
        {
            Always.RequiresNotNull(toolTip, nameof(toolTip));
            Always.RequiresNotNull(control, nameof(control));

            ToolTipOverChildControlsBase.ShowToolTipOverChildControlsFor(toolTip, control, useControlFilter);
        }

        /// <summary>
        /// Implements the logic to show a tooltip even when the mouse is over any of the child controls of a control that has tooltip set.
        /// </summary>
        /// <param name="toolTip">The tooltip.</param>
        /// <param name="controls">The collection of the controls.</param>
        public static void ShowToolTipOverChildControlsFor([NotNull] this ToolTip toolTip, [ItemNotNull][NotNull] Control.ControlCollection controls)
        {
            Always.RequiresNotNull(toolTip, nameof(toolTip));
            // Every item must be non-null, not only the collection, because each child control is
            // handed on to the tooltip logic.
            Always.RequiresAllNotNull(controls, nameof(controls));

            ToolTipOverChildControlsBase.ShowToolTipOverChildControlsFor(toolTip, controls);
        }

        /// <summary>
        /// Implements the logic to show a tooltip even when the mouse is over any of the child controls of a Form that has tooltip set.
        /// </summary>
        /// <param name="toolTip">The tooltip.</param>
        /// <param name="form">The form.</param>
        public static void ShowToolTipOverChildControlsFor([NotNull] this ToolTip toolTip, [NotNull] Form form)
        {
            Always.RequiresNotNull(toolTip, nameof(toolTip));
            Always.RequiresNotNull(form, nameof(form));

            // Only the form's Controls are passed, so the form itself gets no handling of its own
            // beyond its child controls.
            ToolTipOverChildControlsBase.ShowToolTipOverChildControlsFor(toolTip, form.Controls);
        }
    }
}
