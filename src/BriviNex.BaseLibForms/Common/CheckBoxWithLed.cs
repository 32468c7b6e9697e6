/*
 * Draws a check box the usual way, then paints a small LED near its right edge whose on, off or
 * blinking state follows CheckState. The constructor turns on user painting so that OnPaint does
 * all the drawing. LedStyle picks the LED's shape and pixel size, and changing it forces a
 * repaint. Each paint builds a short-lived LBLed, configures it, draws it through its renderer
 * under a shifted origin, and disposes it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.IndustrialCtrls.Led;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A <see cref="CheckBox"/> inheritor with embedded LED.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    public class CheckBoxWithLed : CheckBox
    {
        private LBLed.LedStyle _ledStyle;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckBoxWithLed"/> class.
        /// </summary>
        public CheckBoxWithLed()
        {
            // With UserPaint the control paints itself instead of leaving it to the OS, and
            // AllPaintingInWmPaint skips the separate background-erase message, which reduces
            // flicker.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// Gets or sets a value that determines the style of the LED.
        /// </summary>
        [DefaultValue(LBLed.LedStyle.Circular)]
        public LBLed.LedStyle LedStyle
        {
            get { return _ledStyle; }
            set
            {
                if (value == _ledStyle)
                    return;
                _ledStyle = value;
                // Invalidate queues a repaint so that the new shape appears at once.
                Invalidate();
            }
        }

        /// <summary>
        /// Handles the Paint event.
        /// </summary>
        /// <param name="pevent">A <see cref="PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            Always.RequiresNotNull(pevent, nameof(pevent));

            // Do the normal rendering.
            base.OnPaint(pevent);

            // Get led dimensions.
            int ledWidth = 0;
            int ledHeight = 0;
            // Circular gives 10x10 and Rectangular gives 14x7; any other style leaves the size at
            // 0x0.
            switch (LedStyle)
            {
                case LBLed.LedStyle.Circular:
                    ledWidth = 10;
                    ledHeight = 10;
                    break;
                case LBLed.LedStyle.Rectangular:
                    ledWidth = 14;
                    ledHeight = 7;
                    break;
            }

            // A new LBLed is made on every paint and is used only for its renderer; it is not
            // added to any control collection here.
            using (var led = new LBLed())
            {
                led.LabelPosition = LBLed.LedLabelPosition.Left;
                led.LedColor = Color.Lime;
                led.LedSize = new SizeF(ledWidth, ledHeight);
                led.Label = "";
                led.Size = new Size(ledWidth, ledHeight);
                led.Style = LedStyle;

                // Unchecked maps to Off, Checked to On and Indeterminate to Blink; a CheckState
                // outside these three throws.
                switch (CheckState)
                {
                    case CheckState.Unchecked:
                        led.State = LBLed.LedState.Off;
                        break;
                    case CheckState.Checked:
                        led.State = LBLed.LedState.On;
                        break;
                    case CheckState.Indeterminate:
                        led.State = LBLed.LedState.Blink;
                        break;
                    default:
                        throw new System.InvalidOperationException().SetErrorId("BriviNex.{FE4DE069}");
                }

                Graphics graphics = pevent.Graphics;
                // Saving and restoring the state keeps the translation from affecting later
                // drawing on the same Graphics.
                System.Drawing.Drawing2D.GraphicsState graphicsState = graphics.Save();
                // Places the LED 2 px from the right edge and centres it vertically; for a 100x23
                // box with a rectangular LED, x = 100 - 2 - 14 = 84 and y = (23 - 7) / 2 = 8.
                graphics.TranslateTransform(Size.Width - 2 - ledWidth, (Size.Height - ledHeight) / 2);
                led.DefaultRenderer.Draw(graphics);
                graphics.Restore(graphicsState);
            }
        }
    }
}
