using System;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Provides filtering logic for moving a window by pressing LeftMouse in a <see cref="Panel"/> or a
    /// <see cref="UserControl"/> within the window.
    /// </summary>
    /// <remarks>
    /// This is useful especially in case of <see cref="SimpleDialogAnchoredBase">SimpleDialog</see> and
    /// <see cref="SimpleFormAnchoredBase">SimpleForm</see>, which may be borderless and thereby unmoveable.
    /// </remarks>
    internal class LeftMouseDownAndMoveWindowFilter : IMessageFilter
    {
        [NotNull]
        private readonly Control _control;

        public LeftMouseDownAndMoveWindowFilter([NotNull] Control control)
        {
            _control = control;
        }
    
        public bool PreFilterMessage(ref Message m)
        {
            // Returning false passes messages through unchanged, and Handle is never touched on a
            // disposed control.
            if (_control.IsDisposed)
                return false;
            const int WM_LBUTTONDOWN = 513;
            const uint WM_NCLBUTTONDOWN = 0xA1;
            if (m.Msg == WM_LBUTTONDOWN)
            {
                Control control = Control.FromHandle(m.HWnd);
                if (control is Panel || control is UserControl)
                {
                    // Message filters see clicks for every window on the thread, so only panels
                    // inside this window start a move.
                    if (ReferenceEquals(_control, GetTopControl(control)))
                    {
                        const int HTCAPTION = 2;
                        // Capture is released first, then a caption-area press is faked so Windows
                        // runs its own window move.
                        NativeMethods.ReleaseCapture();
                        NativeMethods.SendMessage(_control.Handle, WM_NCLBUTTONDOWN, new IntPtr(HTCAPTION), IntPtr.Zero);

                        // Returning true swallows the click, so the panel never receives it.
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the top control in the tree of controls that contains the specified control.
        /// </summary>
        [CanBeNull]
        private static Control GetTopControl([CanBeNull] Control control)
        {
            if (control == null)
            {
                return null;
            }
            Control topLevelControl = control.TopLevelControl;
            if (topLevelControl != null)
            {
                return topLevelControl;
            }
            // Used when the chain has no top-level form: the outermost parent is returned.
            Control temporaryControl = control;
            control = control.Parent;
            while (control != null)
            {
                temporaryControl = control;
                control = control.Parent;
            }
            return temporaryControl;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
