/*
 * Exposes a configuration service as the target of a "configuration" command and hangs the part
 * lookup and part listing commands under it. The service comes from the factory given to
 * AddToParent, and the child commands reach its ConfigurationParts by casting ParentCommand.
 */
using System;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using McMaster.Extensions.CommandLineUtils;

namespace BriviNex.CommandLine.Commands.Plugins.Configuration
{

// ReSharper disable once InconsistentNaming

    public class ConfigurationCommand : TargetObjectCommand<IConfigurationService>
    {
        /// <summary>
        /// Only application and createTargetFunction are null-checked here; the creation context is
        /// null and interactive usage is 0.
        /// </summary>
        public ConfigurationCommand(CommandLineApplication application,
            Func<CommandBase, IConfigurationService> createTargetFunction, CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)),
                Check.PassThroughNonNull(createTargetFunction, nameof(createTargetFunction)), parentCommand,
                null, 0)
        {
            application.Description = "Inspect and modify the configuration";
        }


        public static void AddToParent(CommandBase parentCommand,
            Func<CommandBase, IConfigurationService> createTargetFunction)
        {
            // Both checks run at registration, so a null parent or factory fails at once rather
            // than later when the command object is created.
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));
            Always.RequiresNotNull(createTargetFunction, nameof(createTargetFunction));

            // Registers under "configuration" with the short alias "c".
            parentCommand.AddCommand("configuration|c", app => new ConfigurationCommand(app, createTargetFunction, parentCommand));
        }


        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // The part lookup and the part listing commands are both available under
            // configuration.
            PartCommand.AddToParent(this);
            PartsQCommand.AddToParent(this);
        }
    }

}
