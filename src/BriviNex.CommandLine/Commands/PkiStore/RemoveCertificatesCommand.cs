// ReSharper disable ArrangeThisQualifier
// ReSharper disable InconsistentNaming
// ReSharper disable LocalizableElement

using System.Security.Cryptography;
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

namespace BriviNex.CommandLine.Commands.PkiStore;

/// <summary>Command ‘removeCertificates’.</summary>
// ReSharper disable once ClassCanBeSealed.Global
internal class RemoveCertificatesCommand : ActionCommand
{
    public RemoveCertificatesCommand(CommandLineApplication application, CommandBase parentCommand)
        : base(Check.PassThroughNonNull(application, nameof(application)),
            parentCommand, null, -1)
    {
        application.Description = "Remove certificates from a PKI store";
    }

    public static void AddToParent(CommandBase parentCommand)
    {
        parentCommand.AddCommand("removeCertificates|rc",
            app =>
            {
                new RemoveCertificatesCommand(app, parentCommand);
            });
    }

    /// <summary>
    /// The parent must be a TargetObjectCommand&lt;PkiStoreInfo&gt; or the cast throws. The method
    /// returns true because errors surface through TryOperation instead.
    /// </summary>
    protected override bool ExecuteCommand()
    {
        var pkiStore = ((TargetObjectCommand<PkiStoreInfo>)ParentCommand).Target.Store;
        RemoveCertificates(pkiStore, this._thumbprintPattern);
        return true;
    }

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

        // One callback resets the pattern to empty and the other stores the supplied value.
        AddArgument("thumbprintPattern", "Thumbprint pattern of the certificate(s) to be removed",
            (application, argument) =>
        {
            this._thumbprintPattern = "";
        }, (application, argument) =>
        {
            this._thumbprintPattern = argument.ValueNotNull();
        }
        );
        // This is a NoValue flag, so _yes is true only when --yes or -y is given.
        AddOption("--yes|-y", "Suppress prompting for confirmation", CommandOptionType.NoValue,
            (_, option) =>
            {
                this._yes = option.HasValue();
            });
        // Registers "<string>" as the syntax text for thumbprintPattern. The returned parameter is
        // not used.
        AddParameter("thumbprintPattern", "<string>");
    }

    /// <summary>
    /// Without --yes, the matching certificates are counted first. With 3 matches, the prompt reads
    /// "You are about to remove 3 certificate(s)..." and defaults to no, and declining returns
    /// before anything is removed. With 0 matches there is no prompt, and removal proceeds.
    /// </summary>
    private void RemoveCertificates(IPkiStore pkiStore, string thumbprintPattern)
    {
        // yes option not applied
        if (!this._yes)
        {
            int count = pkiStore.SafeMatchingCertificateCount(thumbprintPattern);
            if (count != 0)
            {
                var askResult = GenericInteraction.AskYesNo(ServiceProvider,
                    "",
                    $"You are about to remove {count} certificate(s) from the PKI store. Are you sure?",
                    "BriviNex.{BE3F331F}",
                    false,
                    -1);
                if (!askResult.Result)
                {
                    GenericInteraction.Information(ServiceProvider, "Operation cancelled by the user.");
                    return;
                }
            }
        }

        int countRemoved = 0;
        // countRemoved is captured by the closure, so it stays 0 if the removal throws. A
        // CryptographicException is rewrapped as an OperationException for TryOperation to handle.
        TryOperation("Removing PKI certificates...", () =>
        {
            try
            {
                countRemoved = pkiStore.RemoveMatchingCertificates(thumbprintPattern);
            }
            catch (CryptographicException exception)
            {
                throw new OperationException(exception);
            }
        });

        // The count is always output, and an extra warning follows when nothing was removed.
        OutputValue(countRemoved, "Number of certificates removed");

        if (countRemoved == 0)
            GenericInteraction.Warning(ServiceProvider, "No certificates were removed.");

    }

    /// <summary>
    /// These fields are set by the Reset callbacks. The pattern starts empty.
    /// </summary>
    private bool _yes;
    private string _thumbprintPattern = "";
}
