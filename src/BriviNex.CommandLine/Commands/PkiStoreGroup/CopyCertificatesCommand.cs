// ReSharper disable ArrangeThisQualifier
// ReSharper disable InconsistentNaming
// ReSharper disable LocalizableElement

using System.Linq;
using System.Security.Cryptography;
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

namespace BriviNex.CommandLine.Commands.PkiStoreGroup;

/// <summary>Command ‘copyCertificates’.</summary>
// ReSharper disable once ClassCanBeSealed.Global
internal class CopyCertificatesCommand : ActionCommand
{
    public CopyCertificatesCommand(CommandLineApplication application, CommandBase parentCommand)
        : base(Check.PassThroughNonNull(application, nameof(application)),
            parentCommand, null, -1)
    {
        application.Description = "Copy certificates from one PKI store to another";
    }

    public static void AddToParent(CommandBase parentCommand)
    {
        parentCommand.AddCommand("copyCertificates|cc",
            app =>
            {
                new CopyCertificatesCommand(app, parentCommand);
            });
    }

    /// <summary>
    /// The parent's Target is the IPkiStoreGroup itself, not a single store, so the copy runs
    /// between two named stores of that group. A failing cast throws.
    /// </summary>
    protected override bool ExecuteCommand()
    {
        var pkiStoreGroup = ((TargetObjectCommand<IPkiStoreGroup>)ParentCommand).Target;
        CopyCertificates(pkiStoreGroup, this._sourceStoreName, this._destinationStoreName, this._thumbprintPattern, this._password, this._overwrite, this._withPrivateKeys);
        return true;
    }

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

        // The three arguments are positional in this order: source store, destination store,
        // thumbprint pattern. Each one resets to empty in its first callback and stores the value
        // in its second.
        AddArgument("sourceStoreName", "Name of the store where the certificates reside",
            (application, argument) =>
        {
            this._sourceStoreName = "";
        }, (application, argument) =>
        {
            this._sourceStoreName = argument.ValueNotNull();
        }
        );
        AddArgument("destinationStoreName", "Name of the store where the certificates will be copied to",
            (application, argument) =>
        {
            this._destinationStoreName = "";
        }, (application, argument) =>
        {
            this._destinationStoreName = argument.ValueNotNull();
        }
        );
        AddArgument("thumbprintPattern", "Thumbprint pattern of the certificate(s) to be copied",
            (application, argument) =>
        {
            this._thumbprintPattern = "";
        }, (application, argument) =>
        {
            this._thumbprintPattern = argument.ValueNotNull();
        }
        );
        // This is a NoValue flag, and only with it can the overwrite confirmation below appear.
        AddOption("--overwrite|-o", "Allow certificates be overwritten in the destination store",
            CommandOptionType.NoValue,
            (_, option) =>
            {
                this._overwrite = option.HasValue();
            });
        // The password is passed through to CopyMatchingCertificates. It stays empty unless given.
        AddOption("--password|-p <string>", "The password required to access the certificate data",
            (_, option) =>
            {
                this._password = option.ValueNotNull();
            });
        // This is a NoValue flag, so keys are copied only when the option is present.
        AddOption("--withPrivateKeys|-wpk", "Copy the certificates together with their private keys",
            CommandOptionType.NoValue,
            (_, option) =>
            {
                this._withPrivateKeys = option.HasValue();
            });
        AddOption("--yes|-y", "Suppress prompting for confirmation", CommandOptionType.NoValue,
            (_, option) =>
            {
                this._yes = option.HasValue();
            });
        // Syntax parameters are registered for sourceStoreName and thumbprintPattern only, and the
        // return values are unused.
        AddParameter("sourceStoreName", "<string>");
        AddParameter("thumbprintPattern", "<string>");
    }

    private void CopyCertificates(IPkiStoreGroup pkiStoreGroup, string sourceStoreName, string destinationStoreName,
        string thumbprintPattern, string password, bool overwrite, bool withPrivateKeys)
    {
        // Check
        if (!this._yes && overwrite)
        {
            var sourceStore = pkiStoreGroup.FindStore(sourceStoreName);
            var destinationStore = pkiStoreGroup.FindStore(destinationStoreName);

            // If either store name is not found, the check is skipped and the names go straight to
            // CopyMatchingCertificates.
            if (sourceStore != null && destinationStore != null)
            {
                // Create advance list of all thumbprints (of the found certificates from the source)
                var sourceThumbprintList = sourceStore.SafeFindMatchingCertificates(thumbprintPattern).Select(
                    certificate => certificate.SafeGetThumbprint()).Where(s => !string.IsNullOrEmpty(s)).ToList();

                // If the source pattern matches A, B and C and the destination holds B and C,
                // count is 2. The prompt then warns that 2 certificate(s) will be overwritten and
                // defaults to no. Contains scans the list, so the cost grows with source matches
                // times destination size.
                int count = destinationStore.Certificates.Count(certificate =>
                    sourceThumbprintList.Contains(certificate.SafeGetThumbprint()));
                if (count > 0)
                {
                    var askResult = GenericInteraction.AskYesNo(ServiceProvider,
                        "",
                        $"During the copy, {count} certificate(s) will be overwritten in the destination PKI store. Are you sure?",
                        "BriviNex.{032DF3FB}",
                        false,
                        -1);
                    if (!askResult.Result)
                    {
                        GenericInteraction.Information(ServiceProvider, "Operation cancelled by the user.");
                        return;
                    }
                }
            }
        }

        // countCopied is captured by the closure and stays 0 if the copy throws. A
        // CryptographicException is rewrapped as an OperationException so that TryOperation
        // handles it.
        int countCopied = 0;
        TryOperation("Copying PKI certificates...", () =>
        {
            try
            {
                countCopied = pkiStoreGroup.CopyMatchingCertificates(sourceStoreName, destinationStoreName,
                    thumbprintPattern, overwrite, withPrivateKeys, password);
            }
            catch (CryptographicException exception)
            {
                throw new OperationException(exception);
            }
        });

        // The count is always output, followed by a warning when it is 0.
        OutputValue(countCopied, "Number of certificates copied");

        if (countCopied == 0)
            GenericInteraction.Warning(ServiceProvider, "No certificates were copied.");

    }

    /// <summary>
    /// These fields are filled by the argument and option callbacks in Reset and read by
    /// ExecuteCommand. The flags default to false and the strings to empty.
    /// </summary>
    private bool _overwrite;
    private bool _withPrivateKeys;
    private bool _yes;
    private string _destinationStoreName = "";
    private string _password = "";
    private string _sourceStoreName = "";
    private string _thumbprintPattern = "";
}
