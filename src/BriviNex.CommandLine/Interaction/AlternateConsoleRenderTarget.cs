/*
 * Writes a two-dimensional cell buffer to the console one line at a time. Consecutive cells that
 * share colors are collected into one write, and console colors are set only when a cell's colors
 * differ from the ones already set. The optional overrides replace every cell's foreground or
 * background color. The console colors found at entry are restored at the end, even if writing
 * throws.
 */
using System;
using System.Text;

namespace BriviNex.CommandLine.Interaction
{
    /// <summary>
    /// Render target to a console.
    /// </summary>
    public class AlternateConsoleRenderTarget : Alba.CsConsoleFormat.IRenderTarget
    {
        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        public AlternateConsoleRenderTarget()
        {
        }

        /// <summary>
        /// Uses fixed coloring instead of the coloring from the document.
        /// </summary>
        public ConsoleColor? ColorOverride { get; set; }

        /// <summary>
        /// Uses the specified background coloring instead of the coloring from the document.
        /// </summary>
        public ConsoleColor? BackgroundOverride { get; set; }

        /// <summary>
        /// Each line is built in a StringBuilder that is flushed at every color change and at the
        /// end of the line.
        /// </summary>
        public void Render(Alba.CsConsoleFormat.IConsoleBufferSource buffer)
        {
            if (buffer == null)
                throw new ArgumentNullException(nameof(buffer));
            // The old values are kept for the finally block, while the current values track what
            // the console is set to now, so that unchanged colors cause no set call.
            var oldForegroundColor = BaseLib.Console.ConsoleUtilities.SafeGetForegroundColor();
            var currentForegroundColor = oldForegroundColor;
            var oldBackgroundColor = BaseLib.Console.ConsoleUtilities.SafeGetBackgroundColor();
            var currentBackgroundColor = oldBackgroundColor;

            try
            {
                var lineBuilder = new StringBuilder(buffer.Width);

                for (int line = 0; line < buffer.Height; line++)
                {
                    var cells = buffer.GetLine(line);
                    for (int index = 0; index < buffer.Width; index++)
                    {
                        var cell = cells[index];
                        // An override, when not null, wins for every cell, so a single fixed color
                        // disables per-cell coloring.
                        var foreground = this.ColorOverride ?? cell.ForegroundColor;
                        var background = this.BackgroundOverride ?? cell.BackgroundColor;

                        // Text gathered so far must be written before switching, because it
                        // belongs to the colors that are still active.
                        if (foreground != currentForegroundColor || background != currentBackgroundColor)
                        {
                            BaseLib.Console.ConsoleUtilities.SafeWrite(lineBuilder.ToString());
                            lineBuilder.Clear();
                        }

                        if (foreground != currentForegroundColor)
                        {
                            BaseLib.Console.ConsoleUtilities.SafeSetForegroundColor(foreground);
                            currentForegroundColor = foreground;
                        }

                        if (background != currentBackgroundColor)
                        {
                            BaseLib.Console.ConsoleUtilities.SafeSetBackgroundColor(background);
                            currentBackgroundColor = background;
                        }

                        // A cell with its own character, or with no line-drawing character, prints
                        // PrintableChar. Otherwise the buffer resolves the line character at
                        // column index and row line.
                        lineBuilder.Append(cell.HasChar || cell.LineChar.IsEmpty ? cell.PrintableChar : buffer.GetLineChar(index, line));
                    }

                    // Trailing spaces are trimmed before writing. The current colors are not reset
                    // between lines, so a run of one color that continues onto the next line needs
                    // no extra set call.
                    BaseLib.Console.ConsoleUtilities.SafeWriteLine(lineBuilder.ToString().TrimEnd());
                    lineBuilder.Clear();
                }
            }
            finally
            {
                // Runs even when an exception escapes the loop, so a failed render does not leave
                // the console in changed colors.
                BaseLib.Console.ConsoleUtilities.SafeSetForegroundColor(oldForegroundColor);
                BaseLib.Console.ConsoleUtilities.SafeSetBackgroundColor(oldBackgroundColor);
            }
        }
    }
}
