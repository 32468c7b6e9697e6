using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine
{
    /// <summary>
    /// Provides utility methods applicable to CommandLineApplication objects.
    /// </summary>
    public static class CommandLineApplicationUtilities
    {
        /// <summary>
        /// Creates a CommandLineApplication and sets common properties.
        /// </summary>
        /// <param name="name">Application name</param>
        public static CommandLineApplication CreateCommon(string name)
        {
            Always.RequiresNotNull(name, "name");

            // The value true is passed to CommandLineApplication's boolean constructor parameter.
            // ParseArgsAsSpaceSeparated splits the contents of a response file on spaces into
            // separate arguments.
            var result = new CommandLineApplication(true)
            {
                Name = name,
                ResponseFileHandling = ResponseFileHandling.ParseArgsAsSpaceSeparated
            };
            return result;
        }
    }
}
