/*
 * Registers a "setup|s" subcommand that selects a plugin setup by name and chains to a generic
 * TargetObjectCommand over it. Reset declares the name argument. BeforeRun looks the name up in
 * the parent's PluginSetups and stores the match in _pluginSetup. The chained command built in
 * Initialize reads that field through a lambda when invoked.
 */
using BriviNex.BaseLib.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;


namespace BriviNex.CommandLine.Commands.Plugins.Setup
{

// ReSharper disable once InconsistentNaming

    internal class SetupCommand : CommandBase
    {
        /// <summary>
        /// Stays null until BeforeRun finds a match; BeforeRun throws instead of leaving it null.
        /// </summary>
        private PluginSetup? _pluginSetup;
        private string _name = "";


        public SetupCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), parentCommand,
                parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Access the specified plugin setup";
        }


        public static void AddToParent(CommandBase parentCommand)
        {
            parentCommand.AddCommand("setup|s", app => new SetupCommand(app, parentCommand));
        }


        protected override void BeforeRun()
        {
            base.BeforeRun();

            // The cast requires the parent to be a TargetObjectCommand<IPluginManagement>, as
            // PluginsCommand is.
            PluginSetupCollection configurationParts = ((TargetObjectCommand<IPluginManagement>)ParentCommand).Target.PluginSetups;
            _pluginSetup = configurationParts.FindName(_name);
            // A null from FindName becomes an OperationException. For example, the name x gives
            // the message: Plugin setup with name "x" not found.
            if (_pluginSetup is null)
                throw new OperationException(
                    new CustomException("Plugin setup with name \"" + _name + "\" not found."));
        }


        protected override void Initialize()
        {
            base.Initialize();

            // The chained command gets a null creation context and an interactive usage of 1.
            ChainedCommand = new TargetObjectCommand((Application), (command) => _pluginSetup, this, null, interactiveUsage: 1);
        }


        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            AddArgument("name", "Plugin name",
                (_, argument) => _name = "",
                (_, argument) => _name = argument.ValueNotNull());
        }

    }

}
