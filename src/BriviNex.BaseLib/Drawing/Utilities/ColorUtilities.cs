using System;
using System.Drawing;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Drawing.Utilities
{
    /// <summary>
    /// Color utilities.
    /// </summary>
    [ComVisible(false)]
    public static class ColorUtilities
    {
        /// <summary>
        /// Generates a color corresponding to the given HSV values.
        /// </summary>
        /// <param name="hue">The hue in the range 0 to 360.</param>
        /// <param name="saturation">The saturation in the range 0 to 1.</param>
        /// <param name="value">The value in the range 0 to 1.</param>
        /// <returns>The resulting color.</returns>
        public static Color ColorFromHsv(double hue, double saturation, double value)
        {
            // The hue circle splits into six 60-degree sectors; the modulo maps a hue of exactly
            // 360 to sector 0, the same as 0. For hue 90, hi is 1.
            int hi = Convert.ToInt32(Math.Floor(hue / 60)) % 6;
            // The fraction of the way through the sector, in [0, 1). For hue 90, f is 0.5.
            double f = hue / 60 - Math.Floor(hue / 60);

            // The channel values are computed on the 0 to 255 scale, so v is the brightest channel
            // and p the darkest.
            value *= 255;
            int v = Convert.ToInt32(value);
            int p = Convert.ToInt32(value * (1 - saturation));
            // q falls from v to p across the sector, and t rises from p to v, so adjacent sectors
            // join without a jump.
            int q = Convert.ToInt32(value * (1 - f * saturation));
            int t = Convert.ToInt32(value * (1 - (1 - f) * saturation));

            // Each sector picks which channel is held at v, which at p and which moves; alpha is
            // always fully opaque.
            if (hi == 0)
                return Color.FromArgb(255, v, t, p);
            else if (hi == 1)
                return Color.FromArgb(255, q, v, p);
            else if (hi == 2)
                return Color.FromArgb(255, p, v, t);
            else if (hi == 3)
                return Color.FromArgb(255, p, q, v);
            else if (hi == 4)
                return Color.FromArgb(255, t, p, v);
            else
                return Color.FromArgb(255, v, p, q);
        }

        /// <summary>
        /// Converts the given color to HSV values.
        /// </summary>
        /// <param name="color">The color to convert to HSV values.</param>
        /// <param name="hue">The hue in the range 0 to 360.</param>
        /// <param name="saturation">The saturation in the range 0 to 1.</param>
        /// <param name="value">The value in the range 0 to 1.</param>
        public static void ColorToHsv(Color color, out double hue, out double saturation, out double value)
        {
            int max = Math.Max(color.R, Math.Max(color.G, color.B));
            int min = Math.Min(color.R, Math.Min(color.G, color.B));

            // GetHue returns degrees in the range 0 to 360, which matches the range ColorFromHsv
            // expects.
            hue = color.GetHue();
            // For black, max is 0, so saturation is set to 0 to avoid dividing by zero.
            saturation = (max == 0) ? 0 : 1d - (1d * min / max);
            value = max / 255d;
        }

        /// <summary>
        /// Calculates the relative perceived brightness in the <c>Y</c> (<i>i.e.</i> luminance) of the
        /// <a href="https://en.wikipedia.org/wiki/CIE_XYZ_color_space">CIE-XYZ</a> color space.
        /// </summary>
        /// <param name="red">The red component intensity in the range 0 to 255.</param>
        /// <param name="green">The green component intensity in the range 0 to 255.</param>
        /// <param name="blue">The blue component intensity in the range 0 to 255.</param>
        public static double Luminance(int red, int green, int blue)
        {
            Always.Requires<ArgumentOutOfRangeException>(0 <= red && red <= 255);
            Always.Requires<ArgumentOutOfRangeException>(0 <= green && green <= 255);
            Always.Requires<ArgumentOutOfRangeException>(0 <= blue && blue <= 255);

            // Uses the sRGB channel weights, which sum to 1; Math.Min caps rounding drift so the
            // result stays within 0 to 1, as PerceivedLightness requires.
            return Math.Min(0.2126 * Linearize(red / 255d) + 0.7152 * Linearize(green / 255d) +
                0.0722 * Linearize(blue / 255d), 1d);
        }

        /// <summary>
        /// Mixes colors.
        /// </summary>
        /// <param name="sourceColor">The source color to use.</param>
        /// <param name="targetColor">The target color to mix with the source color.</param>
        /// <param name="targetHueWeight">
        /// The target hue weight. Zero means full source color, one means full target color, values
        /// between correspond to the respective level of mixture.
        /// </param>
        /// <param name="targetSaturationWeight">
        /// The target saturation weight. Zero means full source color, one means full target color,
        /// values between correspond to the respective level of mixture.
        /// </param>
        /// <param name="targetValueWeight">
        /// The target value (<i>i.e.</i> brightness) weight. Zero means full source color, one means full target color,
        /// values between correspond to the respective level of mixture.
        /// </param>
        /// <returns>Returns the resulting color.</returns>
        /// <remarks>
        /// The internal color calculations use the HSV color space.
        /// </remarks>
        public static Color Mix(Color sourceColor, Color targetColor, double targetHueWeight, double targetSaturationWeight, double targetValueWeight)
        {
            double hue1, saturation1, value1;
            ColorToHsv(sourceColor, out hue1, out saturation1, out value1);

            double hue2, saturation2, value2;
            ColorToHsv(targetColor, out hue2, out saturation2, out value2);

            // Hue is interpolated linearly, not around the circle: mixing 350 and 10 at weight 0.5
            // gives 180, not 0.
            double hue = hue1 * (1 - targetHueWeight) + hue2 * targetHueWeight;
            double saturation = saturation1 * (1 - targetSaturationWeight) + saturation2 * targetSaturationWeight;
            double value = value1 * (1 - targetValueWeight) + value2 * targetValueWeight;

            return ColorFromHsv(hue, saturation, value);
        }

        /// <summary>
        /// Calculates the perceived lightness <c>L*</c> of the
        /// <c>CIE-L*a*b*</c> color space.
        /// </summary>
        /// <param name="y">
        /// Relative luminance in the in the range
        /// zero to one (inclusive).
        /// </param>
        public static double PerceivedLightness(double y)
        {
            Always.Requires<ArgumentOutOfRangeException>(0 <= y && y <= 1);

            // Below 216/24389 the linear segment is used, with slope 24389/27, about 903.3; above
            // it the cube-root formula applies. At y = 1 the result is 116 - 16 = 100; Math.Min
            // keeps rounding from exceeding 100.
            return Math.Min(y <= 216d / 24389 ? y * (24389d / 27) : Math.Pow(y, 1d / 3) * 116 - 16, 100);
        }

        /// <summary>
        /// Calculates the perceived lightness <c>L*</c> of the
        /// <c>CIE-L*a*b*</c> color space.
        /// </summary>
        /// <param name="red">The red component intensity in the range 0 to 255.</param>
        /// <param name="green">The green component intensity in the range 0 to 255.</param>
        /// <param name="blue">The blue component intensity in the range 0 to 255.</param>
        public static double PerceivedLightness(int red, int green, int blue)
        {
            Always.Requires<ArgumentOutOfRangeException>(0 <= red && red <= 255);
            Always.Requires<ArgumentOutOfRangeException>(0 <= green && green <= 255);
            Always.Requires<ArgumentOutOfRangeException>(0 <= blue && blue <= 255);

            // Luminance checks the ranges again, so these three checks mainly report the failure
            // at this entry point.
            return PerceivedLightness(Luminance(red, green, blue));
        }

        private static double Linearize(double v)
        {
            // The sRGB transfer function is linear near black, with a threshold of 0.04045, and
            // above it follows a 2.4-power curve.
            if (v <= 0.04045)
            {
                return v / 12.92;
            }
            else
            {
                return Math.Pow((v + 0.055) / 1.055, 2.4);
            }
        }
    }
}
