using Alba.CsConsoleFormat;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.CommandLine.Spectre.Console;
using SystemColor = System.ConsoleColor;

namespace BriviNex.CommandLine.Interaction
{
    /// <summary>
    /// Internal context of tabular user interaction.
    /// </summary>
    /// <remarks>
    /// <para>This is an internal class, not intended for direct use by users.</para>
    /// </remarks>
    public class TableInteractionContext
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public TableInteractionContext()
            : this(new SpectreStyleMapper())
        {
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="spectreStyleMapper"></param>
        public TableInteractionContext(SpectreStyleMapper spectreStyleMapper)
        {
            // The mapper is required because GetConsoleColors and render targets depend on it with
            // no fallback.
            Always.RequiresNotNull(spectreStyleMapper, nameof(spectreStyleMapper));

            SpectreStyleMapper = spectreStyleMapper;
        }

        /// <summary>
        /// The <see cref="SpectreStyleMapper" /> object for converting between console colors and Spectre.Console styles.
        /// </summary>
        public SpectreStyleMapper SpectreStyleMapper { get; }

        /// <summary>
        /// Gets actual console colors corresponding to this <see cref="global::Spectre.Console.Style" />.
        /// </summary>
        /// <param name="style">The <see cref="global::Spectre.Console.Style" /> object to map.</param>
        /// <returns>A tuple with the <see cref="System.ConsoleColor"/> values.</returns>
        /// <remarks>
        /// <para>You should not use this method.</para>
        /// </remarks>
        public (SystemColor Foreground, SystemColor Background) GetConsoleColors(global::Spectre.Console.Style style)
        {
            // This is the reverse of the colour-to-style mapping; several colour pairs may share
            // one style, so the result need not match the original colours.
            return SpectreStyleMapper.MapStyle(style);
        }
    }
}
