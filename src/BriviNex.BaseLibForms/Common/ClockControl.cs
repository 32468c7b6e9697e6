using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// An analog clock that shows a given time.
    /// </summary>
    [ComVisible(false)]
    [ToolboxItem(false)]
    public class ClockControl : Control
    {
        public ClockControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Gets or sets the time shown by the clock.
        /// </summary>
        [Category("Appearance")]
        [Description("The time shown by the clock.")]
        public DateTime Time
        {
            get => _time;
            set
            {
                if (value == _time)
                    return;
                _time = value;
                Invalidate();
            }
        }

        protected override Size DefaultSize => new Size(120, 120);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            int diameter = Math.Min(ClientSize.Width, ClientSize.Height) - 4;
            if (diameter <= 0)
                return;
            var center = new PointF(ClientSize.Width / 2f, ClientSize.Height / 2f);
            float radius = diameter / 2f;

            using (var facePen = new Pen(ForeColor, 2))
                graphics.DrawEllipse(facePen, center.X - radius, center.Y - radius, diameter, diameter);
            // Hour marks.
            using (var markPen = new Pen(ForeColor, 1))
                for (int hour = 0; hour < 12; hour++)
                {
                    double angle = hour * Math.PI / 6;
                    graphics.DrawLine(markPen, PointOnCircle(center, radius * 0.85f, angle), PointOnCircle(center, radius * 0.95f, angle));
                }

            double seconds = _time.Second + _time.Millisecond / 1000.0;
            double minutes = _time.Minute + seconds / 60;
            double hours = _time.Hour % 12 + minutes / 60;
            using (var hourPen = new Pen(ForeColor, 4) { EndCap = LineCap.Round })
                graphics.DrawLine(hourPen, center, PointOnCircle(center, radius * 0.5f, hours * Math.PI / 6));
            using (var minutePen = new Pen(ForeColor, 2.5f) { EndCap = LineCap.Round })
                graphics.DrawLine(minutePen, center, PointOnCircle(center, radius * 0.75f, minutes * Math.PI / 30));
            using (var secondPen = new Pen(Color.Red, 1))
                graphics.DrawLine(secondPen, center, PointOnCircle(center, radius * 0.85f, seconds * Math.PI / 30));
        }

        // The angle is measured clockwise from 12 o'clock.
        private static PointF PointOnCircle(PointF center, float radius, double angle)
        {
            return new PointF(center.X + (float)(radius * Math.Sin(angle)), center.Y - (float)(radius * Math.Cos(angle)));
        }

        private DateTime _time = DateTime.Now;
    }
}
