/*
 * Registers a "plugins|pi" command whose target is an IPluginManagement built by the supplied
 * factory. Reset attaches two subcommands: ConfigurationCommand, whose target is the plugin
 * management's ConfigurationService, and SetupCommand.
 */
using System;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.Internal;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.CommandLine.Commands.Plugins.Configuration;
using BriviNex.CommandLine.Commands.Plugins.Setup;


namespace BriviNex.CommandLine.Commands.Plugins
{

// ReSharper disable once InconsistentNaming

    public class PluginsCommand : TargetObjectCommand<IPluginManagement>
    {
        /// <summary>
        /// The base receives a null creation context and an interactive usage of 0.
        /// </summary>
        public PluginsCommand(CommandLineApplication application,
            Func<CommandBase, IPluginManagement> createTargetFunction, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)),
                Check.PassThroughNonNull(createTargetFunction, nameof(createTargetFunction)), parentCommand,
                null, 0)
        {
            application.Description = "Access component plugins";
        }


        public static void AddToParent(CommandBase parentCommand,
            Func<CommandBase, IPluginManagement> createTargetFunction)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            Always.RequiresNotNull(createTargetFunction, nameof(createTargetFunction));

            parentCommand.AddCommand("plugins|pi", app => new PluginsCommand(app, createTargetFunction, parentCommand));
        }


        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // Target is read inside the lambda only when it is invoked, so the configuration
            // service comes from the target held at that moment.
            ConfigurationCommand.AddToParent(this, (_) => Target.ConfigurationService);
            SetupCommand.AddToParent(this);
        }
    }

}
