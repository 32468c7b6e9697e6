/*
 * Converts between Spectre.Console colors, packed 24-bit RGB integers and ConsoleColor values
 * extended to carry custom colors. It also measures color distance and perceived lightness. A
 * custom color is stored in a ConsoleColor by setting the sign bit of its packed value, so any
 * negative ConsoleColor is read back as RGB. It also provides a palette of 32 mutually distinct
 * classification colors produced from a seeded random generator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using Spectre.Console;

namespace BriviNex.CommandLine.Spectre.Console;

/// <summary>
/// Contains Spectre.Console-specific color-handling utilities.
/// </summary>
internal static class ColorUtilities
{
    /// <summary>
    /// This is the largest difference on any single channel, which is at most 255 and so fits a
    /// byte. For example, (10,200,30) against (40,190,30) gives max(30,10,0) = 30.
    /// </summary>
    public static byte ChebyshevDistance(Color color1, Color color2)
    {
        return (byte) Math.Max(Math.Abs(color1.R - color2.R), Math.Max(Math.Abs(color1.G - color2.G), Math.Abs(color1.B - color2.B)));
    }

    public static double Distance(Color color1, Color color2)
    {
        // Euclidean distance with R, G and B as axes.
        return Math.Sqrt(MathUtilities.Sqr(color1.R - color2.R) + MathUtilities.Sqr(color1.G - color2.G) + MathUtilities.Sqr(color1.B - color2.B));
    }

    public static Color FromColorValue(int colorValue)
    {
        // Bits 16 to 23 become red, bits 8 to 15 green and bits 0 to 7 blue. Higher bits,
        // including the sign bit set by ToColorValue, are dropped by the byte casts. For example,
        // 0x80FF8000 gives (255,128,0).
        return new Color((byte) (colorValue >> 16), (byte) (colorValue >> 8), (byte) colorValue);
    }

    public static Color FromExtendedConsoleColor(ConsoleColor extendedConsoleColor)
    {
        int colorValue = (int) extendedConsoleColor;
        // Named ConsoleColor values are non-negative, so a negative value can only come from
        // ToExtendedConsoleColor.
        if (colorValue < 0)
        {
            // Custom colors
            return FromColorValue(colorValue);
        }

        return Color.FromConsoleColor(extendedConsoleColor);
    }

    public static double PerceivedLightness(Color color)
    {
        return BaseLib.Drawing.Utilities.ColorUtilities.PerceivedLightness(color.R, color.G, color.B);
    }

    public static int ToColorValue(Color color)
    {
        // Bit 31 makes the result negative even for black. Packed (0,0,0) therefore never equals
        // ConsoleColor.Black, which is 0. For example, (255,128,0) gives 0x80FF8000.
        return unchecked((int) 0x80000000) | (color.R << 16) | (color.G << 8) | color.B;
    }

    public static ConsoleColor ToExtendedConsoleColor(Color color)
    {
        // C# allows casting an integer outside the defined members to an enum, so the packed value
        // survives the round trip.
        return (ConsoleColor) ToColorValue(color);
    }

    /// <summary>
    /// Returns classification color list.
    /// </summary>
    /// <returns>List of classification colors, as the list of the <see cref="Color" /> values.</returns>
    private static List<Color> GenerateClassificationColorList(int colorCount, int randomSeed, byte minimumChebyshevDistance, double minimumPerceivedLigtness, double maximumPerceivedLightness, IReadOnlyList<Color> avoidColorList)
    {
        // Candidates are drawn at random and rejected until one meets both the lightness bounds
        // and the distance limits.
        var classificationColorList = new List<Color>();
        // A fixed seed gives the same sequence of candidates each time on a given runtime.
        Random random = new Random(randomSeed);
        for (int index = 0; index < colorCount; ++index)
        {
            Color color;
            while (true)
            {
                // 1 << 3 << 24 is 1 << 27. FromColorValue keeps only the low 24 bits of the draw.
                color = ColorUtilities.FromColorValue(random.Next(1 << 3 << 24));
                // If no candidate can meet the limits, for example when too many colors are
                // requested for the minimum distance, this loop does not end.
                if (IsPerceivedLightnessIsValid(color) && AllColorsAreValid())
                {
                    // Acceptable - bail out of the infinite loop
                    break;
                }
            }

            // Color found, add it
            classificationColorList.Add(color);

            // The candidate must keep the minimum distance from every color to avoid and from
            // every color already chosen. The candidate itself is not in the list yet.
            bool AllColorsAreValid()
            {
                return avoidColorList.All(c => ColorUtilities.ChebyshevDistance(color, c) >= minimumChebyshevDistance) &&
                       classificationColorList.All(c => ColorUtilities.ChebyshevDistance(color, c) >= minimumChebyshevDistance);
            }

            bool IsPerceivedLightnessIsValid(Color color)
            {
                return ColorUtilities.PerceivedLightness(color) >= minimumPerceivedLigtness &&
                       ColorUtilities.PerceivedLightness(color) <= maximumPerceivedLightness;
            }
        }

        return classificationColorList;
    }

    /// <summary>
    /// An array of generated classification colors.
    /// </summary>
    public static Color[] ClassificationColorArray => InitializeClassificationColorArray.Value;

    /// <summary>
    /// Requests 32 colors with seed 424242, a minimum Chebyshev distance of 64, perceived lightness
    /// between 25 and 90, and no colors to avoid.
    /// </summary>
    private static readonly Initialize<Color[]> InitializeClassificationColorArray =
        new(() => GenerateClassificationColorList(32, 424_242, 64, 25.0, 90.0, Array.Empty<Color>()).ToArray());
}
