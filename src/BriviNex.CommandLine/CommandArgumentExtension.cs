/*
 * Adds null-checked helpers to CommandArgument. HasValue is true only for a non-null, non-empty
 * Value, and ValueNotNull returns Value with the nullable warning suppressed, so it belongs after
 * a HasValue check.
 */
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine
{

public static class CommandArgumentExtension
{
    public static bool HasValue(this CommandArgument commandArgument)
    {
        Always.RequiresNotNull(commandArgument, nameof(commandArgument));

        return !string.IsNullOrEmpty(commandArgument.Value);
    }

    public static string ValueNotNull(this CommandArgument commandArgument)
    {
        Always.RequiresNotNull(commandArgument, nameof(commandArgument));

        return commandArgument.Value!;
    }
}

}
