/*
 * Resolves one configuration part by its unqualified name and chains to a generic target-object
 * command that works on that part. Reset registers the name argument, and Initialize builds the
 * chained command around a delegate that returns the stored part. BeforeRun reads the parts from
 * the parent's configuration service, looks the name up, and throws an OperationException when
 * nothing matches. BeforeRun must therefore store the part before the chained command reads its
 * target. The parent must be a TargetObjectCommand<IConfigurationService>, as ConfigurationCommand
 * is.
 */
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;

namespace BriviNex.CommandLine.Commands.Plugins.Configuration
{

// ReSharper disable once InconsistentNaming

    internal class PartCommand : CommandBase
    {
        /// <summary>
        /// Holds the part found by the latest BeforeRun; it stays null until that lookup succeeds.
        /// </summary>
        private object? _configurationPart;
        private string _name = "";


        public PartCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand,
                parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Access the specified configuration part";
        }


        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("part|p", app => new PartCommand(app, parentCommand));
        }


        protected override void BeforeRun()
        {
            base.BeforeRun();

            // A parent of any other type makes this cast throw InvalidCastException before the
            // lookup.
            BaseLib.Configuration.Abstract.ConfigurationPartCollection configurationParts = ((TargetObjectCommand<IConfigurationService>)ParentCommand).Target.ConfigurationParts;
            // The lookup ignores case unless the program options ask for case-sensitive names.
            _configurationPart = configurationParts.FindByName(_name, !ProgramOptions.CaseSensitive);
            // A missing part fails early so the chained command never gets a null target.
            if (_configurationPart is null)
                throw new OperationException(
                    new CustomException("Configuration part with unqualified name \"" + _name + "\" not found."));
        }


        protected override void Initialize()
        {
            base.Initialize();

            // The target is read lazily so it reflects the part found in BeforeRun.
            ChainedCommand = new TargetObjectCommand((Application), (command) => _configurationPart, this, null, interactiveUsage: 1);
        }


        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // An absent argument clears the name to empty, so a lookup never reuses the name from
            // an earlier run.
            AddArgument("name", "Unqualified name of the configuration part",
                (_, argument) => _name = "",
                (_, argument) => _name = argument.ValueNotNull());
        }
    }

}
