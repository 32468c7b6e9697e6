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

/// <summary>Command ‘importCertificate’.</summary>
// ReSharper disable once ClassCanBeSealed.Global
internal class ImportCertificateCommand : ActionCommand
{
    public ImportCertificateCommand(CommandLineApplication application, CommandBase parentCommand)
        : base(Check.PassThroughNonNull(application, nameof(application)),
            parentCommand, null, -1)
    {
        application.Description = "Import certificate from a file";
    }

    public static void AddToParent(CommandBase parentCommand)
    {
        parentCommand.AddCommand("importCertificate|ic",
            app =>
            {
                new ImportCertificateCommand(app, parentCommand);
            });
    }

    /// <summary>
    /// The parent must be a PkiStoreCommand or the cast throws. Failures are reported through
    /// SetError in Import, so this returns true regardless.
    /// </summary>
    protected override bool ExecuteCommand()
    {
        var pkiStore = ((PkiStoreCommand)ParentCommand).Target.Store;
        Import(pkiStore, this._fileName, this._pkiFileFormat, this._password, this._overwrite);
        return true;
    }

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

#pragma warning disable IDE0079
#pragma warning disable CA1845
        CommandParameter pkiFileFormatParameter = AddParameter("pkiFileFormat",
            EnumUtilities.NameChoiceSyntaxString(typeof(PkiFileFormat)));
#pragma warning restore CA1845
#pragma warning restore IDE0079

        // Only a value callback is registered, so _fileName has no reset-to-empty step.
        AddArgument("fileName", "File name",
            (application, argument) =>
            {
                this._fileName = argument.ValueNotNull();
            });
        // The help default comes from the field at Reset time. The first callback restores Pfx and
        // the second parses the given name into PkiFileFormat.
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
        // This is a NoValue flag, so _overwrite is true only when the option is present.
        AddOption("--overwrite|-o", "Allow certificate be overwritten in the destination store",
            CommandOptionType.NoValue,
            (_, option) =>
            {
                this._overwrite = option.HasValue();
            });
        AddOption("--password|-p <string>", "The password required to access the certificate data",
            (_, option) =>
            {
                this._password = option.ValueNotNull();
            });
    }

    /// <summary>
    /// Prints "Importing PKI certificate in format 'Pfx'..." for the default format and then calls
    /// ImportCertificate2. That call takes overwrite before password, an order that differs from
    /// this method's own parameters. Its callback reports the file path, and a returned exception
    /// goes to SetError.
    /// </summary>
    private void Import(IPkiStore pkiStore, string fileName, PkiFileFormat pkiFileFormat, string password,
        bool overwrite)
    {
        GenericInteraction.Information(ServiceProvider, "Importing PKI certificate in format '", pkiFileFormat.ToString(),
            "'...");

        Exception? exception = pkiStore.ImportCertificate2(fileName, pkiFileFormat, overwrite, password, path =>
        {
            GenericInteraction.Information(ServiceProvider, "Certificate file path: ", path);
        });
        if (exception != null)
            SetError(exception);
    }

    /// <summary>
    /// These fields are filled by the Reset callbacks. The format defaults to Pfx and the strings
    /// default to empty.
    /// </summary>
    private bool _overwrite;
    private PkiFileFormat _pkiFileFormat = PkiFileFormat.Pfx;
    private string _fileName = "";
    private string _password = "";
}
