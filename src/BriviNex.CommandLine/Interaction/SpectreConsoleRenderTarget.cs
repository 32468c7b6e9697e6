/*
 * Writes a CsConsoleFormat character buffer to the console through Spectre.Console's AnsiConsole,
 * line by line. Cells collect in a string builder. When a cell's content flag or colors change,
 * the mapper gives a style. If that style differs from the current one, the pending text is
 * written and the console's colors and decoration are switched. The console style captured at the
 * start is restored afterwards, even on error.
 */
using Alba.CsConsoleFormat;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.CommandLine.Spectre.Console;

using AnsiConsole = Spectre.Console.AnsiConsole;
using SystemColor = System.ConsoleColor;

namespace BriviNex.CommandLine.Interaction
{
    /// <summary>
    /// Output rendering target, for Spectre.Console.
    /// Implements the render target interface from the CsConsoleFormat assembly,
    /// to which the documents are rendered.
    /// </summary>
    public class SpectreConsoleRenderTarget : IRenderTarget
    {
        private readonly SpectreStyleMapper _spectreStyleMapper;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="spectreStyleMapper"></param>
        public SpectreConsoleRenderTarget(SpectreStyleMapper spectreStyleMapper)
        {
            _spectreStyleMapper = spectreStyleMapper;
        }

        /// <summary>
        /// Renders the specified buffer of characters.
        /// </summary>
        public void Render(IConsoleBufferSource buffer)
        {
            Always.RequiresNotNull(buffer, nameof(buffer));


            // Captures the console's current foreground, background and decoration. This style is
            // used for blank cells and is restored in the finally block.
            var nullSpectreStyle = new global::Spectre.Console.Style(AnsiConsole.Foreground, AnsiConsole.Background, AnsiConsole.Decoration);

            // Save original console formatting, so we can revert after we're done. We need to do this because we
            // are changing the console colors.

            var currentSpectreStyle = nullSpectreStyle;
            try
            {
                var stringBuilder = new System.Text.StringBuilder(buffer.Width);
                // These are nullable, so the first cell always differs and triggers a style
                // lookup.
                bool? currentHasChar = null;
                SystemColor? currentForegroundColor = null;
                SystemColor? currentBackgroundColor = null;
                for (var y = 0; y < buffer.Height; y++)
                {
                    var line = buffer.GetLine(y);

                    for (var x = 0; x < buffer.Width; x++)
                    {
                        var item = line[x];
                        // A cell with neither a character nor a line-drawing character is drawn
                        // with the captured style instead of its mapped colors.
                        bool itemHasChar = item.HasChar || !item.LineChar.IsEmpty;
                        var itemForegroundColor = item.ForegroundColor;
                        var itemBackgroundColor = item.BackgroundColor;
                        if ((itemHasChar != currentHasChar) || (itemForegroundColor != currentForegroundColor) ||
                            (itemBackgroundColor != currentBackgroundColor))
                        {
                            var newSpectreStyle = itemHasChar ? _spectreStyleMapper.GetStyle((itemForegroundColor, itemBackgroundColor)) : nullSpectreStyle;
                            // Different color pairs can map to an equal style; the text then keeps
                            // accumulating without being written.
                            if (!newSpectreStyle.Equals(currentSpectreStyle))
                            {
                                AnsiConsole.Write(System.Globalization.CultureInfo.InvariantCulture, "{0}", stringBuilder.ToString());
                                stringBuilder.Clear();

                                AnsiConsole.Foreground = newSpectreStyle.Foreground.Equals(global::Spectre.Console.Color.Default) ? nullSpectreStyle.Foreground : newSpectreStyle.Foreground;
                                AnsiConsole.Background = newSpectreStyle.Background.Equals(global::Spectre.Console.Color.Default) ? nullSpectreStyle.Background : newSpectreStyle.Background;
                                AnsiConsole.Decoration = newSpectreStyle.Decoration;
                                currentSpectreStyle = newSpectreStyle;
                            }

                            // The tracked values are updated even without a flush, so the same
                            // combination is not looked up again for the next cell.
                            currentHasChar = itemHasChar;
                            currentForegroundColor = itemForegroundColor;
                            currentBackgroundColor = itemBackgroundColor;
                        }

                        // A cell holding only a line-drawing character is resolved through the
                        // buffer at its position. Every other cell adds its printable character.
                        stringBuilder.Append(item.HasChar || item.LineChar.IsEmpty
                            ? item.PrintableChar : buffer.GetLineChar(x, y));
                    }

                    // Trailing spaces are trimmed before each line is written. The style in effect
                    // carries over to the next line.
                    AnsiConsole.WriteLine(System.Globalization.CultureInfo.InvariantCulture, "{0}", stringBuilder.ToString().TrimEnd());
                    stringBuilder.Clear();
                }
            }
            finally
            {
                // Restores the captured style even if rendering throws.
                AnsiConsole.Foreground = nullSpectreStyle.Foreground;
                AnsiConsole.Background = nullSpectreStyle.Background;
                AnsiConsole.Decoration = nullSpectreStyle.Decoration;
            }
        }
    }
}
