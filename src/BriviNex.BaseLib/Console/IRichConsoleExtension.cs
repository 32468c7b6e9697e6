using JetBrains.Annotations;

using System.Runtime.InteropServices;

using BriviNex.BaseLib.Console.Interaction;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction;

namespace BriviNex.BaseLib.Console;

/// <summary>
/// Contains extension methods for the <see cref="IRichConsole"/> interface.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public static class IRichConsoleExtension
{
    /// <summary>
    /// Writes one line of alternating text.
    /// </summary>
    public static void WriteAlternatingTextLine([NotNull] this IRichConsole richConsole,
        [NotNull] ConsoleInteractionParameters parameters, [ItemNotNull, NotNull] params string[] textArray)
    {
        Always.RequiresNotNull(richConsole);
        Always.RequiresNotNull(parameters);
        // RequiresAllNotNull also rejects null entries inside the array, not only a null array.
        Always.RequiresAllNotNull(textArray);

        // Note: no serialization here

        richConsole.WriteStyledTextLine(parameters, InteractionUtilities.MakeAlternatingStylesAndTextArray(textArray));
    }

    /// <summary>
    /// Writes one line as a caption, i.e. emphasized line.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Sets foreground color to the current console background color,
    /// and background color to the current console foreground color.
    /// </para>
    /// </remarks>
    public static void WriteCaption([NotNull] this IRichConsole richConsole,
        [NotNull] ConsoleInteractionParameters parameters, [NotNull] string text)
    {
        Always.RequiresNotNull(richConsole);
        Always.RequiresNotNull(parameters);
        Always.RequiresNotNull(text);

        // The output serializer keeps the color change and the line together, so that output from
        // other callers cannot appear in the swapped colors.
        using (richConsole.GetOutputSerializer())
        {
            // Make the text stand out using colors.
            using (richConsole.WithColors(parameters,
                ConsoleUtilities.SafeGetBackgroundColor(), ConsoleUtilities.SafeGetForegroundColor()))
            {
                richConsole.WriteTextLine(parameters, text);
            }
        }
    }

    /// <summary>
    /// Writes a line of error message.
    /// </summary>
    /// <param name="richConsole">The <see cref="T:BriviNex.BaseLib.Console.IRichConsole"/> object whose method this method extends.</param><param name="parameters">An object of <see cref="T:BriviNex.BaseLib.Console.Interaction.ConsoleInteractionParameters"/> type that defines configuration of the interaction.</param><param name="value">The error message.</param>
    public static void WriteErrorLine([NotNull] this IRichConsole richConsole,
        [NotNull] ConsoleInteractionParameters parameters, [NotNull] string value)
    {
        Always.RequiresNotNull(richConsole);
        Always.RequiresNotNull(parameters);
        Always.RequiresNotNull(value);

        using (richConsole.GetOutputSerializer())
        {
            // Color the output.

            using (richConsole.WithColors(parameters, parameters.ErrorForegroundColor, null))
            {
                // Write the line.
                richConsole.WriteTextLine(parameters, value);
            }
        }
    }

    /// <summary>
    /// Writes a block of messages that has its own caption, according to specified parameters, so that the message remains together without other interspersed messages.
    /// </summary>
    public static void WriteMessage([NotNull] this IRichConsole richConsole,
        [NotNull] ConsoleInteractionParameters parameters, [NotNull] string title, [NotNull] string text)
    {
        Always.RequiresNotNull(richConsole);
        Always.RequiresNotNull(parameters);
        Always.RequiresNotNull(title);
        Always.RequiresNotNull(text);

        using (richConsole.GetOutputSerializer())
        {
            // We need two lines, with specific writing; so we need to do it using serialization.
            WriteAlternatingTextLine(richConsole, parameters, title + ":");
            WriteAlternatingTextLine(richConsole, parameters, text);
        }
    }

    /// <summary>
    /// Writes a line of warning message.
    /// </summary>
    /// <param name="richConsole">The <see cref="T:BriviNex.BaseLib.Console.IRichConsole"/> object whose method this method extends.</param><param name="parameters">An object of <see cref="T:BriviNex.BaseLib.Console.Interaction.ConsoleInteractionParameters"/> type that defines configuration of the interaction.</param><param name="value">The warning message.</param>
    public static void WriteWarningLine([NotNull] this IRichConsole richConsole,
        [NotNull] ConsoleInteractionParameters parameters, [NotNull] string value)
    {
        Always.RequiresNotNull(richConsole);
        Always.RequiresNotNull(parameters);
        Always.RequiresNotNull(value);

        using (richConsole.GetOutputSerializer())
        {
            // Color the output.

            using (richConsole.WithColors(parameters, parameters.WarningForegroundColor, null))
            {
                // Write the line.
                richConsole.WriteTextLine(parameters, value);
            }
        }
    }
}
