using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
// ReSharper disable RedundantUsingDirective
using JetBrains.Annotations;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.Telemetry;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

// ReSharper disable InconsistentNaming

namespace BriviNex.CommandLine.Commands.Application
{
/// <summary>
/// The setup command.
/// </summary>
[PublicAPI]
public class SetupCommand: CommonCommandBase
{
    #region Command Line Options

    /// <summary>
    /// Null means the option was not given, so non-interactive runs leave the current telemetry
    /// consent untouched.
    /// </summary>
    private static bool? _allowTelemetry;
    private static bool _showHidden;
    /// <summary>
    /// Null means no configuration change in non-interactive runs.
    /// </summary>
    private static string? _standardConfigurationName;

    #endregion

    #region Construction

    /// <summary>
    /// The service provider comes from the parent, so the parent must be non-null before the base
    /// constructor runs.
    /// </summary>
    public SetupCommand(CommandLineApplication application, CommandBase parentCommand)
        : base(application, parentCommand, parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider, null) // NB! Pass to the common base class ((CommandBase), not (CommonCommandBase))
    {
        application.Description = "Perform initial application setup"; // This name will be displayed in help
    }

    /// <summary>
    /// Adds this command to the specified parent command.
    /// </summary>
    /// <param name="parentCommand">Parent command.
    /// NB! This parameter needs to be of type <see cref="CommandBase"/>, not of type <see cref="CommonCommandBase"/>.
    /// </param>
    [UsedImplicitly]
    public static void AddToParent(CommandBase parentCommand)
    {
        // "s" is the short alias; the setup hint messages refer to it as "!a s".
        parentCommand.AddCommand("setup|s",
            app =>
            {
#pragma warning disable CA1806 // Do not ignore method results
                // The instance is not stored here, only constructed for the given app.
                new SetupCommand(app, parentCommand);
#pragma warning restore CA1806 // Do not ignore method results
            });
    }

    #endregion

    #region Command Logic

    /// <summary>
    /// Runs the command interactively.
    /// </summary>
    /// <returns>
    /// An integer return code of the command.
    /// </returns>
    public override int RunInteractively()
    {
        Application.ShowPlacard();

        GenericInteraction.Information(ServiceProvider, "Application Setup.");
        GenericInteraction.Information(ServiceProvider);

        GenericInteraction.Information(ServiceProvider, "Allow anonymous usage data collection?");
        GenericInteraction.Information(ServiceProvider,
            "We use the collected data to improve the functionality of the software." + Environment.NewLine +
            "You can withdraw your consent at any time using the \"!application setup\" (\"!a s\") command.");
        GenericInteraction.Information(ServiceProvider, "Privacy policy: https://kb.example/Telemetry_Privacy_Policy");
        // Consent is applied right away, before any configuration step, so it sticks even when
        // later steps fail.
        bool allowUsageSegments = GenericInteraction.AskYesNo(ServiceProvider, "", "Consent to anonymous usage data collection?", "BriviNex.{E76DFFC0}").Result;
        SetAllowTelemetry(allowUsageSegments);

        GenericInteraction.Information(ServiceProvider);

        StringProgress.Report("Getting standard configurations and their metadata...");
        Exception? getException = ApplicationInstance.Running.TryGetStandardConfigurationMetadataDictionary(
            out IReadOnlyDictionary<string, ValueResult<ElementMetadata>> standardConfigurationMetadataDictionary);
        if (getException is not null)
        {
            GenericInteraction.Warning(ServiceProvider, "Failure getting standard configurations", getException);
            return 1; // Failure exit code.
        }

        // With no standard configurations there is nothing to choose, so an empty JSON object "{}"
        // is written as the configuration.
        if (standardConfigurationMetadataDictionary.Count == 0)
        {
            GenericInteraction.Information(ServiceProvider, "No standard configurations available.");

            Exception? setException = ApplicationInstance.Running.TrySetConfiguration(new MemoryStream(UTF8Encoding.UTF8.GetBytes("{}")), StringProgress, StringArrayProgress);
            if (setException is not null)
            {
                GenericInteraction.Warning(ServiceProvider, "Failure setting empty configuration", setException);
                return 1; // Failure exit code.
            }
            GenericInteraction.Information(ServiceProvider, "An empty configuration has been created.");
            return 0; // Success exit code.
        }

        // Hidden entries are shown only with --showHidden; entries whose metadata failed to load
        // count as browsable. Ordering by key keeps the menu stable between runs.
        List<KeyValuePair<string, ValueResult<ElementMetadata>>> metadataPairs = standardConfigurationMetadataDictionary
            .Where(pair => _showHidden || (pair.Value.Value?.Browsable ?? true))
            .OrderBy(pair => pair.Key)
            .ToList();

        // keys, names and descriptions must stay parallel: the index chosen in names selects the
        // key. The appended "" maps to the last menu entry, "None".
        string[] keys = metadataPairs
            .Select(pair => pair.Key)
            .AppendOne("") // Implies the application-supplied configuration (purpose-built)
            .ToArray();
        string[] names = metadataPairs
            .Select(pair => pair.Value.Value?.DisplayName ?? pair.Key)
            .AppendOne("None")
            .ToArray();
        string[] descriptions = metadataPairs
            .Select(pair => pair.Value.Value?.Description ?? "")
            .AppendOne("Deletes the application configuration.")
            .ToArray();

        // Index pointing to "OpcCompliance" standard configuration.
        // This item is presented to the user as the recommended one for new installation.
        int defaultIndex = Math.Max(keys.IndexOf("OpcCompliance"), 0);

        GenericInteraction.Information(ServiceProvider);
        GenericInteraction.Information(ServiceProvider, "Select a standard initial configuration.");
        for (var i = 0; i < names.Length; i++)
        {
            GenericInteraction.Information(ServiceProvider, "  ", names[i], ": " + descriptions[i]);
        }
        GenericInteraction.Information(ServiceProvider);
        // The returned index is used directly into keys, so it must lie within 0..names.Length-1.
        int index = GenericInteraction.ChooseSingle(ServiceProvider, "", "Which standard configuration do you want to use?", names, "BriviNex.{2CD95013}", defaultIndex: defaultIndex, cancelIndex: -1).Result;
        GenericInteraction.Information(ServiceProvider);

        // Example: with keys ["A", "OpcCompliance", ""], picking "None" gives index 2 and the name
        // "", which is passed on to TrySetStandardConfiguration.
        string standardConfigurationName = keys[index];
        bool success = SetStandardConfiguration(standardConfigurationName);

        GenericInteraction.Information(ServiceProvider);
        return success ? 0 : 1; // Success : Failure exit code.
    }

    /// <summary>
    /// Executes the command non-interactively.
    /// </summary>
    /// <returns>
    /// True when success.
    /// </returns>
    protected override bool ExecuteCommand()
    {
        var success = true;

        // The configuration is set before telemetry, so consent is applied even when setting the
        // configuration fails; only the configuration result decides the return value.
        if (_standardConfigurationName is not null)
        {
            success = SetStandardConfiguration(_standardConfigurationName);
        }

        if (_allowTelemetry.HasValue)
        {
            SetAllowTelemetry(_allowTelemetry.Value);
        }

        return success;
    }

    /// <summary>
    /// Resets the object to initial state.
    /// (Not to be called by the user. Needed to support restarting of interactive mode.)
    /// </summary>
    /// <param name="parentCommand">
    /// Parent command. In some commands it may be necessary to access the parent CommandLineApplication object, to add options/arguments/subcommands.
    /// </param>
    protected override void Reset(CommandBase parentCommand)
    {
        // Make sure to call base class implementation.
        base.Reset(parentCommand);

        // Adding command options. Since this code is executed with parsing === false, we use lambdas to set variables (as discards), which will be parsed for real later.
        AddOption("--allowTelemetry|-at <bool>", "Allow anonymous usage data collection", CommandOptionType.SingleValue, (_, _) => _allowTelemetry = default, (_, option) => { if (option.HasValue()) _allowTelemetry = bool.Parse(option.ValueNotNull()); });
        // Each reset clears the flag, so it never carries over between interactive runs.
        AddOption("--showHidden|-sh", "Show hidden setup choices", CommandOptionType.NoValue, (_, _) => _showHidden = false, (_, _) => _showHidden = true);
        // SingleOrNoValue lets "-sc" be given without a name; the field then stays null and no
        // configuration is set.
        AddOption("--standardConfiguration|-sc <name>", "Standard configuration name", CommandOptionType.SingleOrNoValue, (_, _) => _standardConfigurationName = default, (_, option) => { if (option.HasValue()) _standardConfigurationName = option.ValueNotNull(); });
    }

    #endregion

    #region Implementation

    /// <summary>
    /// Changes the process-wide telemetry setting held by TelemetryManagement.Instance, not
    /// something local to this command.
    /// </summary>
    private void SetAllowTelemetry(bool allowTelemetry)
    {
        TelemetryManagement.Instance.EnableUsageSegment = allowTelemetry;
        GenericInteraction.Information(ServiceProvider, "Usage data telemetry enabled: ", allowTelemetry.ToYesOrNoStringCapitalized());
    }

    private bool SetStandardConfiguration(string standardConfigurationName)
    {
        Exception? resultException = ApplicationInstance.Running.TrySetStandardConfiguration(standardConfigurationName, StringProgress, StringArrayProgress);
        if (resultException is not null)
        {
            GenericInteraction.Warning(ServiceProvider, "Failure setting standard configuration", resultException);
            return false;
        }
        GenericInteraction.Information(ServiceProvider, "The current configuration has been overwritten. You can use the \"!application setup\" (\"!a s\") command to run the setup again.");
        // The restart warning appears only in interactive mode with a built host, where running
        // components may still hold the old settings.
        if (InteractiveCommand is not null && StaticHost.IsHostBuilt)
        {
            GenericInteraction.Warning(ServiceProvider, "Caution: It may be necessary to restart the application for the new settings to take effect.");
        }
        return true;
    }

    #endregion
}
}
