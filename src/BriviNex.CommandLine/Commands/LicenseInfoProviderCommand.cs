/*
 * Exposes an ILicenseInfoProvider as a command target and adds a child command that shows its
 * license fields. The target function given in AddToParent casts the parent's own parent to
 * TargetObjectCommand and asks it for the ILicenseInfoProvider service. That function ignores its
 * command argument and uses the captured parent instead.
 */
using System;
using JetBrains.Annotations;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands
{
    public class LicenseInfoProviderCommand : TargetObjectCommand<ILicenseInfoProvider>
    {
        public LicenseInfoProviderCommand([NotNull] CommandLineApplication application, [NotNull] Func<CommandBase, ILicenseInfoProvider> createTargetFunction, [CanBeNull] CommandBase parentCommand)
            : base(Check.PassThroughNonNull(application, nameof(application)), createTargetFunction, parentCommand, null, 0)
        {
            application.Description = "Provides information about the licensed object";
        }

        public static void AddToParent([NotNull] CommandBase parentCommand)
        {
            // The provider lookup runs only when the target function is called, not when the
            // command is registered.
            parentCommand.AddCommand("licenseInfoProvider|lip", (application) => new LicenseInfoProviderCommand(application,
                (command) => ((TargetObjectCommand)parentCommand.ParentCommand).GetTargetService<ILicenseInfoProvider>(),
                parentCommand));
        }

        protected override void Reset([CanBeNull] CommandBase parentCommand)
        {
            base.Reset(parentCommand);

            // Reason for suppression: https://github.com/dotnet/docs/issues/4697
            // ReSharper disable once ExceptionNotDocumentedOptional
            LicenseInfoQCommand.AddToParent(this);
        }
    }
}
