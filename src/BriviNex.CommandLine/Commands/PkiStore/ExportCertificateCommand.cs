// ReSharper disable ArrangeThisQualifier
// ReSharper disable InconsistentNaming
// ReSharper disable LocalizableElement

using System;
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.CommandLine.Commands.PkiStore;

/// <summary>Command ‘exportCertificate’.</summary>
// ReSharper disable once ClassCanBeSealed.Global
internal class ExportCertificateCommand : ActionCommand
{
    public ExportCertificateCommand(CommandLineApplication application, CommandBase parentCommand)
        : base(Check.PassThroughNonNull(application, nameof(application)),
            parentCommand, null, -1)
    {
        application.Description = "Export certificate to a file";
    }

    public static void AddToParent(CommandBase parentCommand)
    {
        parentCommand.AddCommand("exportCertificate|ec",
            app =>
            {
                new ExportCertificateCommand(app, parentCommand);
            });
    }

    /// <summary>
    /// The parent must be a PkiStoreCommand or the cast throws. All inputs come from fields that
    /// the callbacks registered in Reset fill in. It returns true even when the export fails,
    /// because failures reach SetError inside Export instead.
    /// </summary>
    protected override bool ExecuteCommand()
    {
        var pkiStore = ((PkiStoreCommand)ParentCommand).Target.Store;
        Export(pkiStore, this._thumbprintPattern, this._fileName, this._pkiFileFormat, this._withPrivateKey,
            this._password);
        return true;
    }

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

#pragma warning disable IDE0079
#pragma warning disable CA1845
        // The parameter text is built from the PkiFileFormat enum names and is placed in the
        // --pkiFileFormat option syntax below.
        CommandParameter pkiFileFormatParameter = AddParameter("pkiFileFormat",
            EnumUtilities.NameChoiceSyntaxString(typeof(PkiFileFormat)));
#pragma warning restore CA1845
#pragma warning restore IDE0079

        // Unlike fileName, this argument passes two callbacks. One resets the pattern to empty and
        // the other stores the given value.
        AddArgument("thumbprintPattern", "Thumbprint pattern of the certificate",
            (application, argument) =>
        {
            this._thumbprintPattern = "";
        }, (application, argument) =>
        {
            this._thumbprintPattern = argument.ValueNotNull();
        }
        );
        // Only a value callback is given, so no reset of the file name to empty is registered
        // here.
        AddArgument("fileName", "File name",
            (application, argument) =>
            {
                this._fileName = argument.ValueNotNull();
            });
        // The default shown in the help text is interpolated from the field as it stands when
        // Reset runs. The first callback restores Pfx, and the second parses the given name with
        // ParseEnum.
        AddOption($"--pkiFileFormat|-pff {pkiFileFormatParameter}", $"PKI file format (default {this._pkiFileFormat})",
            CommandOptionType.SingleValue,
            (_, option) =>
            {
                this._pkiFileFormat = PkiFileFormat.Pfx;
            },
            (_, option) =>
            {
                this._pkiFileFormat = ParseEnum<PkiFileFormat>(option.ValueNotNull());
            });
        AddOption("--password|-p <string>", "The password required to access the certificate data",
            (_, option) =>
            {
                this._password = option.ValueNotNull();
            });
        // This is a NoValue option, so the flag reflects only whether the option appears.
        AddOption("--withPrivateKey|-wpk", "Export the certificate together with its private key",
            CommandOptionType.NoValue,
            (_, option) =>
            {
                this._withPrivateKey = option.HasValue();
            });
    }

    /// <summary>
    /// Writes a progress message first, for example "Exporting PKI certificate in format 'Pfx',
    /// with private key..." when withPrivateKey is true. It then hands all inputs to
    /// ExportCertificate, whose callback reports the file path. A returned exception is passed to
    /// SetError rather than thrown.
    /// </summary>
    private void Export(IPkiStore pkiStore, string thumbprintPattern, string fileName,
        PkiFileFormat pkiFileFormat, bool withPrivateKey, string password)
    {
        GenericInteraction.Information(ServiceProvider,
            "Exporting PKI certificate in format '", pkiFileFormat.ToString(), "'",
            withPrivateKey ? ", with private key" : "", "...");

        Exception? exception = pkiStore.ExportCertificate(thumbprintPattern, fileName, pkiFileFormat, withPrivateKey,
            password, path =>
            {
                GenericInteraction.Information(ServiceProvider, "Certificate file path: ", path);
            });
        if (exception != null)
            SetError(exception);
    }

    /// <summary>
    /// These fields are written by the Reset callbacks and read in ExecuteCommand. The format
    /// starts as Pfx and the strings start empty.
    /// </summary>
    private bool _withPrivateKey;
    private PkiFileFormat _pkiFileFormat = PkiFileFormat.Pfx;
    private string _fileName = "";
    private string _password = "";
    private string _thumbprintPattern = "";
}
