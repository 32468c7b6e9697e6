using System;
using System.Collections.Generic;

using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine
{
    /// <summary>
    /// Provides extension methods for the <see cref="CommandOption"/> class.
    /// </summary>
    [System.CLSCompliant(true)]
    public static class CommandOptionExtension
    {
        /// <summary>
        /// Gets the argument " value". See XML comments in the code. Guaranteed to be not null; otherwise exception is thrown.
        /// </summary>
        public static string ValueNotNull(this CommandOption commandOption)
        {
            Always.RequiresNotNull(commandOption, "commandOption");
            // HasValue is required even for SingleOrNoValue, so a flag given with no value fails
            // here instead of returning null.
            Always.RequiresState(commandOption.HasValue());
            // The HasValue part of this check repeats the line above. The only new restriction is
            // that NoValue and MultipleValue options are rejected.
            Always.RequiresState(commandOption.OptionType == CommandOptionType.SingleValue ||
                (commandOption.OptionType == CommandOptionType.SingleOrNoValue && commandOption.HasValue()));
            return commandOption.Value();
        }

        /// <summary>
        /// Gets the argument "values". See XML comments in the code. Guaranteed to be not null; otherwise exception is thrown.
        /// </summary>
        public static List<string> ValuesNotNull(this CommandOption commandOption)
        {
            Always.RequiresNotNull(commandOption, "commandOption");
            Always.RequiresState(commandOption.HasValue());
            // Only MultipleValue options are accepted, even though single-value options also
            // expose a Values list.
            Always.RequiresState(commandOption.OptionType == CommandOptionType.MultipleValue);

            return commandOption.Values;
        }
    }
}
