using BriviNex.BaseLib.Console;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Console
{
    /// <summary>
    /// Enhanced user interface for .NET console applications, based on Spectre.Console.
    /// </summary>
    public class SpectreRichConsole : RichConsole
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="templateRichConsole">The object which the new instance will be copying from.</param>
        public SpectreRichConsole(RichConsole templateRichConsole)
            : base(
                Always.PassThroughNonNull(templateRichConsole, nameof(templateRichConsole)).Timing,
                templateRichConsole.SerializeReaderAndWriter,
                templateRichConsole.GetTextReaderFunction,
                templateRichConsole.GetTextWriterFunction,
                templateRichConsole.InputBufferSize)
        {
        }
    }
}
