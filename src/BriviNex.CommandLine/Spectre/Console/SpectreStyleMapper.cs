/*
 * Gives each distinct Spectre.Console Style its own pair of console colors and remembers the
 * mapping in both directions. A style can thus be encoded as colors for
 * AlternateConsoleRenderTarget and recovered from those colors later. New styles take the next
 * free pair in counter order. Styles are cloned when stored and when returned, so callers cannot
 * change the stored keys.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using Spectre.Console;

namespace BriviNex.CommandLine.Spectre.Console;

/// <summary>
/// Maps <see cref="Style"/> to <see cref="ConsoleColor"/>, so that <see cref="AlternateConsoleRenderTarget"/> can use it.
/// </summary>
public class SpectreStyleMapper
{
    /// <summary>
    /// Keyed by Style, with Inverse giving lookup from a color pair back to its style. Style
    /// equality decides whether a style reuses an existing pair.
    /// </summary>
    private readonly BiDictionary<Style, (ConsoleColor backgroundColor, ConsoleColor foregroundColor)> _biDictionary = new();
    /// <summary>
    /// Both counters start at ConsoleColor.Black, which is 0, and together mark the next unassigned
    /// pair.
    /// </summary>
    private ConsoleColor _currentBackgroundConsoleColor;
    private ConsoleColor _currentForegroundConsoleColor;

    [Pure]
    public Style? FindStyle((ConsoleColor backgroundColor, ConsoleColor foregroundColor) consoleColors)
    {
        // Only pairs produced earlier by MapStyle are found. Any other pair returns null.
        if (!_biDictionary.Inverse.TryGetValue(consoleColors, out var style))
        {
            return null;
        }

        return style!.DeepClone();
    }

    /// <summary>
    /// Gets style for the specified console colors.
    /// </summary>
    /// <param name="consoleColors">The console colors.</param>
    [Pure]
    public Style GetStyle((ConsoleColor backgroundColor, ConsoleColor foregroundColor) consoleColors)
    {
        // The caller must pass a pair that MapStyle produced. Otherwise this throws
        // InvalidOperationException.
        var style = this.FindStyle(consoleColors);
        Debug.Assert(style is not null);
        if (style is null)
        {
            throw new InvalidOperationException();
        }

        return style;
    }

    /// <summary>
    /// Maps the specified <see cref="Spectre.Console.Style"/> to console colors.
    /// </summary>
    /// <param name="style">The Spectre.Console style.</param>
    [Pure]
    public (ConsoleColor backgroundColor, ConsoleColor foregroundColor) MapStyle(Style style)
    {
        Always.RequiresNotNull(style);

        // A style that was already mapped returns its stored pair, so the same style always gets
        // the same pair.
        if (!_biDictionary.TryGetValue(style, out var consoleColors))
        {
            // The 16 by 16 counters allow 256 pairs. After the last one, the background counter
            // passes White and every further new style throws OutOfSlotsException.
            if (_currentBackgroundConsoleColor > ConsoleColor.White)
            {
                throw new OutOfSlotsException();
            }

            consoleColors = (_currentForegroundConsoleColor, _currentBackgroundConsoleColor);
            // A clone is stored, so later changes to the caller's style cannot alter the key.
            _biDictionary.AddNew(style.DeepClone(), consoleColors);
            _currentForegroundConsoleColor++;
            // Works like an odometer. After 16 new styles the foreground counter wraps to Black
            // and the background counter moves to DarkBlue, which is 1.
            if (_currentForegroundConsoleColor > ConsoleColor.White)
            {
                _currentForegroundConsoleColor = ConsoleColor.Black;
                _currentBackgroundConsoleColor++;
            }
        }

        return consoleColors;
    }
}
