using BriviNex.BaseLib.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.CommandLine.Commands.PkiStoreGroup;
using System;


namespace BriviNex.CommandLine.Commands.PkiApplicationStoreGroup
{
    /// <summary>
    /// Represents a command group dealing with PKI application store group.
    /// </summary>
    public class PkiApplicationStoreGroupCommand : PkiStoreGroupCommand
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PkiApplicationStoreGroupCommand(CommandLineApplication application,
            Func<CommandBase, IPkiApplicationStoreGroup> createTargetFunction,
            CommandBase parentCommand, int? interactiveUsage)
            : base(application.PassThroughNonNull(nameof(application)), createTargetFunction, parentCommand,
                interactiveUsage)
        {
            application.Description = "Access PKI certificate stores used by the application";
        }

        /// <summary>
        /// Adds the command to the specified parent command.
        /// </summary>
        public static void AddToParent(CommandBase parentCommand,
            Func<CommandBase, IPkiApplicationStoreGroup> createTargetFunction)
        {
            // Registers under the default name; the overload below allows the same group to be
            // added under another name.
            AddToParent(parentCommand, "applicationStoreGroup|asg", createTargetFunction);
        }

        /// <summary>
        /// Adds the command to the specified parent command.
        /// </summary>
        public static void AddToParent(CommandBase parentCommand, string name,
            Func<CommandBase, IPkiApplicationStoreGroup> createTargetFunction)
        {
            parentCommand.AddCommand(
                name,
                app =>
                {
                    // The delegate takes an IPkiApplicationStoreGroup and is passed where the base
                    // expects an IPkiStoreGroup, which is why the Target cast below holds.
                    new PkiApplicationStoreGroupCommand(app, createTargetFunction, parentCommand, 0);
                });
        }

        /// <summary>
        /// The target application store group object.
        /// </summary>
        public new IPkiApplicationStoreGroup Target => (IPkiApplicationStoreGroup) base.Target;

        /// <summary>
        /// <c>Overridable</c>. Returns the name of the prompt.
        /// </summary>
        public override string GetPromptName()
        {
            return "pkiApplicationStoreGroup";
        }

        /// <summary>
        /// <c>Overridable</c>. Allocates all child commands, options and parameters.
        /// </summary>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
            // These commands are added after the general store commands, so this group offers both
            // sets.
            RejectTrustedCertificatesCommand.AddToParent(this);
            TrustRejectedCertificatesCommand.AddToParent(this);
        }
    }
}
