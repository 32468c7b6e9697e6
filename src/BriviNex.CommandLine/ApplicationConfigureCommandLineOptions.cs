/*
 * Bridges option descriptions onto a McMaster CommandLineApplication. AddOption registers each
 * ICommandLineOption on the application under a template built by MakeTemplate, and records a
 * callback that feeds the parsed text back into that option. Evaluate replays those callbacks once
 * parsing is done. Options must therefore be added before the application parses its arguments,
 * and Evaluate called afterwards. Parameters passed to AddParameter are only collected in
 * ParameterList.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.CommandLine;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine
{

public class ApplicationConfigureCommandLineOptions : IConfigureCommandLineOptions
{
    [SuppressMessage("ReSharper", "ConvertToAutoProperty")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly CommandLineApplication _commandLineApplication;

    public List<ICommandLineParameter> ParameterList { get; } = new List<ICommandLineParameter>();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly List<(CommandOption CommandOption, Action<string>? LoadFromString, Action<IEnumerable<string>>? LoadFromStrings)> _optionList =
        new List<(CommandOption CommandOption, Action<string>? LoadFromString, Action<IEnumerable<string>>? LoadFromStrings)>();

    public ApplicationConfigureCommandLineOptions(CommandLineApplication commandLineApplication)
    {
        Always.RequiresNotNull(commandLineApplication, nameof(commandLineApplication));

        this._commandLineApplication = commandLineApplication;
    }

    /// <summary>
    /// Builds the option template. For example, ("verbose", "v", "level") gives "--verbose|-v
    /// &lt;level&gt;" and ("", "v", null) gives "-v". An empty name is dropped along with the "|"
    /// separator, and a null parameterName adds no value placeholder.
    /// </summary>
    public static string MakeTemplate(string longName, string shortName, string? parameterName)
    {
        Always.RequiresNotNull(longName, nameof(longName));
        Always.RequiresNotNull(shortName, nameof(shortName));

        var result = "";

        if (!string.IsNullOrEmpty(longName))
            result += "--" + longName;

        if (!string.IsNullOrEmpty(longName) && !string.IsNullOrEmpty(shortName))
            result += "|";

        if (!string.IsNullOrEmpty(shortName))
            result += "-" + shortName;

        if (parameterName is not null)
            result += " <" + parameterName + ">";

        return result;
    }

    public void Evaluate()
    {
        foreach (var (commandOption, loadFromString, loadFromStrings) in this._optionList)
        {
            // Options not given on the command line are skipped, so their targets keep whatever
            // values they already had.
            if (commandOption.HasValue())
            {
                switch (commandOption.OptionType)
                {
                    case CommandOptionType.MultipleValue:
                        {
                            // The null-forgiving operator holds because AddOption stores a
                            // LoadFromStrings delegate for every MultipleValue option it
                            // registers.
                            loadFromStrings!(commandOption.ValuesNotNull());
                            break;
                        }

                    case CommandOptionType.SingleValue:
                        {
                            loadFromString!(commandOption.ValueNotNull());
                            break;
                        }
                }
            }
        }
    }

    public void AddOption(ICommandLineOption commandLineOption)
    {
        Always.RequiresNotNull(commandLineOption, nameof(commandLineOption));

        var longName = commandLineOption.LongName;
        var shortName = commandLineOption.ShortName;
        var description = commandLineOption.Description;

        switch (commandLineOption)
        {
            // The multiple-value case is tested first, so an option implementing both interfaces
            // is registered as MultipleValue. An option implementing neither is not registered at
            // all.
            case IMultipleValueCommandLineOption multipleValueCommandLineOption:
                {
                    var template = MakeTemplate(longName, shortName, multipleValueCommandLineOption.ParameterName);
                    // The " (*)" suffix marks multiple-value options in the help text.
                    var commandOption = this._commandLineApplication.OptionNotNull(template, description + " (*)", CommandOptionType.MultipleValue);
                    // Note: Technique using the values simply feeding allthe strings (no splitting) seems most reasonable for MultipleValue options
                    this._optionList.Add((commandOption, null, (values) => multipleValueCommandLineOption.Evaluate(values)));
                    break;
                }

            case ISingleValueCommandLineOption singleValueCommandLineOption:
                {
                    var template = MakeTemplate(longName, shortName, singleValueCommandLineOption.ParameterName);
                    var commandOption = this._commandLineApplication.OptionNotNull(template, description, CommandOptionType.SingleValue);
                    this._optionList.Add((commandOption, (value) => singleValueCommandLineOption.Evaluate(value), null));
                    break;
                }
        }
    }

    public void AddParameter(ICommandLineParameter commandLineParameter)
    {
        Always.RequiresNotNull(commandLineParameter, nameof(commandLineParameter));

        this.ParameterList.Add(commandLineParameter);
    }
}

}
