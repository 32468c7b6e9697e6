using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// The size grip of a borderless (popup) window: it paints the grip in a corner, and answers the hit tests of the
    /// window so that dragging the corner resizes it, within <see cref="MinimumSize"/> and <see cref="MaximumSize"/>.
    /// </summary>
    [ComVisible(false)]
    internal class ResizeGrip
    {
        private const int WM_NCHITTEST = 0x0084;
        private const int WM_GETMINMAXINFO = 0x0024;
        private const int HTTRANSPARENT = -1;
        private const int HTTOPLEFT = 13;
        private const int HTTOPRIGHT = 14;
        private const int HTBOTTOMLEFT = 16;
        private const int HTBOTTOMRIGHT = 17;
        private const int GripSize = 16;

        /// <summary>
        /// Gets or sets whether the window can be resized with the grip.
        /// </summary>
        public bool Resizable { get; set; }

        /// <summary>
        /// Gets or sets whether the grip is at the top (instead of the bottom) edge.
        /// </summary>
        public bool ResizableTop { get; set; }

        /// <summary>
        /// Gets or sets whether the grip is at the left (instead of the right) edge.
        /// </summary>
        public bool ResizableLeft { get; set; }

        /// <summary>
        /// Gets or sets the maximum size of the window; an empty size means no limit.
        /// </summary>
        public Size MaximumSize { get; set; }

        /// <summary>
        /// Gets or sets the minimum size of the window.
        /// </summary>
        public Size MinimumSize { get; set; }

        /// <summary>
        /// Paints the grip on a control (the content of the window).
        /// </summary>
        public void PaintSizeGrip([NotNull] PaintEventArgs e, [NotNull] Control control)
        {
            if (!Resizable)
                return;
            Rectangle gripRectangle = GetGripRectangle(control);
            if (Application.RenderWithVisualStyles && VisualStyleRenderer.IsElementDefined(VisualStyleElement.Status.Gripper.Normal))
                new VisualStyleRenderer(VisualStyleElement.Status.Gripper.Normal).DrawBackground(e.Graphics, gripRectangle);
            else
                ControlPaint.DrawSizeGrip(e.Graphics, control.BackColor, gripRectangle);
        }

        /// <summary>
        /// Processes a window message of the window or of its content.
        /// </summary>
        /// <param name="m">The message.</param>
        /// <param name="contentControl">Whether the message was sent to the content (which lets the hit test fall through
        /// to the window) rather than to the window itself.</param>
        /// <param name="control">The control whose client coordinates the grip is placed in.</param>
        /// <returns><b>true</b> if the message was processed here.</returns>
        public bool ProcessResizing(ref Message m, bool contentControl, [NotNull] Control control)
        {
            if (!Resizable)
                return false;
            switch (m.Msg)
            {
                case WM_NCHITTEST:
                    var screenPoint = new Point(unchecked((short)(long)m.LParam), unchecked((short)((long)m.LParam >> 16)));
                    if (!GetGripRectangle(control).Contains(control.PointToClient(screenPoint)))
                        return false;
                    m.Result = new IntPtr(contentControl
                        ? HTTRANSPARENT
                        : ResizableTop ? (ResizableLeft ? HTTOPLEFT : HTTOPRIGHT) : (ResizableLeft ? HTBOTTOMLEFT : HTBOTTOMRIGHT));
                    return true;
                case WM_GETMINMAXINFO when !contentControl:
                    var minMaxInfo = (MINMAXINFO)Marshal.PtrToStructure(m.LParam, typeof(MINMAXINFO));
                    if (!MaximumSize.IsEmpty)
                        minMaxInfo.maxTrackSize = new Point(MaximumSize.Width, MaximumSize.Height);
                    minMaxInfo.minTrackSize = new Point(MinimumSize.Width, MinimumSize.Height);
                    Marshal.StructureToPtr(minMaxInfo, m.LParam, false);
                    return true;
                default:
                    return false;
            }
        }

        private Rectangle GetGripRectangle([NotNull] Control control)
        {
            Size clientSize = control.ClientSize;
            int x = ResizableLeft ? 0 : clientSize.Width - GripSize;
            int y = ResizableTop ? 0 : clientSize.Height - GripSize;
            return new Rectangle(x, y, GripSize, GripSize);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MINMAXINFO
        {
            public Point reserved;
            public Point maxSize;
            public Point maxPosition;
            public Point minTrackSize;
            public Point maxTrackSize;
        }
    }
}
