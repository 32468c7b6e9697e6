using BriviNex.BaseLib.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using System;


namespace BriviNex.CommandLine.Commands.PkiStoreGroup
{
    /// <summary>
    /// Represents a command group dealing with PKI store group.
    /// </summary>
    public class PkiStoreGroupCommand : TargetObjectCommand<IPkiStoreGroup>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PkiStoreGroupCommand(CommandLineApplication application,
            Func<CommandBase, IPkiStoreGroup> createTargetFunction,
            CommandBase parentCommand, int? interactiveUsage)
            : base(application.PassThroughNonNull(nameof(application)), createTargetFunction, parentCommand, null,
                interactiveUsage)
        {
            application.Description = "Access PKI certificate stores";
        }

        /// <summary>
        /// Adds the command to the specified parent command.
        /// </summary>
        public static void AddToParent(CommandBase parentCommand,
            Func<CommandBase, IPkiStoreGroup> createTargetFunction)
        {
            parentCommand.AddCommand(
                "storeGroup|sg",
                app =>
                {
                    // Interactive usage 0 lets this group be entered as its own prompt level,
                    // unlike the action commands, which pass -1.
                    new PkiStoreGroupCommand(app, createTargetFunction, parentCommand, 0);
                });
        }

        /// <summary>
        /// <c>Overridable</c>. Returns the name of the prompt.
        /// </summary>
        public override string GetPromptName()
        {
            return "pkiStoreGroup";
        }

        /// <summary>
        /// <c>Overridable</c>. Allocates all child commands, options and parameters.
        /// </summary>
        protected override void Reset(CommandBase parentCommand)
        {
            // The base reset runs first, then the child commands are registered; derived groups
            // add their own commands after calling this.
            base.Reset(parentCommand);
            CopyCertificatesCommand.AddToParent(this);
            MoveCertificatesCommand.AddToParent(this);
            StoreCommand.AddToParent(this);
            StoresQCommand.AddToParent(this);
        }
    }
}
