#region Using directives

using JetBrains.Annotations;
using System;
using System.Drawing;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Forms.IndustrialCtrls.Utils
{
    /// <summary>
    /// A static class, providing methods for manipulating colors.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class LBColorManager
    {
        /// <summary>
        /// This function allows to blend the color between two extrems according to alpha
        /// </summary>
        /// <param name="fg">forground color value (0 to 255)</param>
        /// <param name="bg">backgroump color value (0 to 255)</param>
        /// <param name="alpha">ratio 0 to 1</param>
        /// <returns></returns>
        public static double BlendColor(double fg, double bg, double alpha)
        {
            // Linear interpolation: alpha 0 gives bg and alpha 1 gives fg. For example, fg 200, bg
            // 0 and alpha 0.5 give 100. Clamping keeps the result in 0..255, so the byte casts in
            // StepColor cannot wrap.
            double result = bg + alpha * (fg - bg);
            if (result < 0.0)
                result = 0.0;
            if (result > 255.0)
                result = 255.0;
            return (double)result;
        } // BlendColor

        /// <summary>
        /// This function take a color and return another one according to the alpha factor
        /// </summary>
        /// <param name="clr">Base color</param>
        /// <param name="alpha">Factor  0 to 200</param>
        /// <returns></returns>
        public static Color StepColor(Color clr, int alpha)
        {
            if (alpha == 100)
                return clr;

            // Transparency is carried over unchanged; only the colour channels shift.
            byte a = clr.A;
            byte r = clr.R;
            byte g = clr.G;
            byte b = clr.B;

            float bg;
            // Clamps alpha to 0..200 and maps it to -1..1, where 100 maps to 0.
            double alpha2 = ((float)Math.Max(Math.Min(alpha, 200), 0) - 100.0) / 100.0;

            if (alpha2 > 0)
            {
                // Above 100 the colour moves towards white. For example, 150 gives a blend factor
                // of 0.5, so a channel of 100 becomes 177.5 and is truncated to 177.
                bg = 255;
                alpha2 = 1.0f - alpha2;
            }
            else
            {
                // Below 100 the colour moves towards black. For example, 50 gives a blend factor
                // of 0.5, so a channel of 100 becomes 50.
                bg = 0;
                alpha2 = 1.0f + alpha2;
            }
            r = (byte)BlendColor(r, bg, alpha2);
            g = (byte)BlendColor(g, bg, alpha2);
            b = (byte)BlendColor(b, bg, alpha2);

            return Color.FromArgb((int)a, (int)r, (int)g, (int)b);
        } // StepColor
    } // class LBColorManager
} // namespace BriviNex.BaseLib.Forms.IndustrialCtrls.Utils
