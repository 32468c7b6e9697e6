// ReSharper disable LocalizableElement

using System;
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.CommandLine.Commands.PkiStore;

/// <summary>
/// Command ‘pkiStore’.
/// </summary>
public class PkiStoreCommand : TargetObjectCommand<PkiStoreInfo>
{
    /// <summary>
    /// createTargetFunction produces the PkiStoreInfo target. Subcommands reach the store by
    /// casting ParentCommand back to this type, or to TargetObjectCommand&lt;PkiStoreInfo&gt;, and
    /// reading Target.Store.
    /// </summary>
    public PkiStoreCommand(CommandLineApplication application, Func<CommandBase, PkiStoreInfo> createTargetFunction, CommandBase parentCommand, int? interactiveUsage)
        : base(
            Check.PassThroughNonNull(application, nameof(application)), createTargetFunction, parentCommand, null, interactiveUsage)
    {
        application.Description = "Work with certificates and CRLs in the PKI store";
    }

    /// <summary>
    /// This name is used as the interactive prompt label for this command level.
    /// </summary>
    public override string GetPromptName() => "pkiStore";

    /// <summary>
    /// base.Reset runs first, then six subcommands register with this command. Each subcommand's
    /// AddToParent adds one name with its alias.
    /// </summary>
    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

        CertificateCommand.AddToParent(this);
        CertificatesQCommand.AddToParent(this);
        CrlsQCommand.AddToParent(this);
        ExportCertificateCommand.AddToParent(this);
        ImportCertificateCommand.AddToParent(this);
        RemoveCertificatesCommand.AddToParent(this);
    }
}
