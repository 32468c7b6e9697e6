using BriviNex.BaseLib.Diagnostics;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using System;


namespace BriviNex.CommandLine.Commands.PkiCertificate
{
    /// <summary>
    /// Represents a command group dealing with PKI certificate.
    /// </summary>
    public class PkiCertificateCommand : TargetObjectCommand<PkiCertificateInfo>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PkiCertificateCommand(CommandLineApplication application,
            Func<CommandBase, PkiCertificateInfo> createTargetFunction, CommandBase parentCommand,
            int? interactiveUsage)
            : base(application.PassThroughNonNull(nameof(application)), createTargetFunction, parentCommand, null,
                interactiveUsage)
        {
            // This group adds no child commands of its own; Reset only calls the base.
            application.Description = "Work with single PKI certificate";
        }

        /// <summary>
        /// <c>Overridable</c>. Returns the name of the prompt.
        /// </summary>
        public override string GetPromptName()
        {
            return "pkiCertificate";
        }

        /// <summary>
        /// <c>Overridable</c>. Allocates all child commands, options and parameters.
        /// </summary>
        protected override void Reset(CommandBase parentCommand)
        {
            base.Reset(parentCommand);
        }
    }
}
