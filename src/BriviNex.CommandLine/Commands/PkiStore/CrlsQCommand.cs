/*
 * Registers the 'crls?' command (alias 'cr?') under a parent command and, when run, takes the PKI
 * store from the parent's target and sets the store's CRL infos as the command result. The parent
 * must be a TargetObjectCommand<PkiStoreInfo>, or the cast in ExecuteCommand throws. The result
 * factory given to the base constructor always yields VoidObject.Instance, so the command carries
 * no argument object of its own.
 */
using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

namespace BriviNex.CommandLine.Commands.PkiStore;

/// <summary>
/// Command ‘crls’.
/// </summary>
// ReSharper disable once ClassCanBeSealed.Global
internal class CrlsQCommand : ArgumentsActionCommand<VoidObject>
{
    /// <summary>
    /// Reset adds this as the usage example, and it is empty.
    /// </summary>
    public const string BasicUsageExample = "";

    public CrlsQCommand(CommandLineApplication application, CommandBase parentCommand)
        : base(Check.PassThroughNonNull(application, nameof(application)),
            parentCommand, null,
            () => VoidObject.Instance)
    {
        application.Description = "Display the PKI certificate revocation lists (CRLs) in the store";
    }

    public static void AddToParent(CommandBase parentCommand)
    {
        parentCommand.AddCommand("crls?|cr?",
            app =>
            {
                new CrlsQCommand(app, parentCommand);
            });
    }

    protected override bool ExecuteCommand()
    {
        CrlsQuery(((TargetObjectCommand<PkiStoreInfo>)ParentCommand).Target.Store);
        return true;
    }

    protected override void Reset(CommandBase parentCommand)
    {
        base.Reset(parentCommand);

        AddUsageExample(BasicUsageExample);
    }

    /// <summary>
    /// The warning does not stop the query: GetCrlInfos is still called and its result set even
    /// when the store reports no CRL support.
    /// </summary>
    private void CrlsQuery(IPkiStore pkiStore)
    {
        // If crls are not supported, emit interim warning
        if (!pkiStore.SupportsCrls)
            GenericInteraction.Warning(ServiceProvider,
                "The PKI store does not support certificate revocation lists (CRLs).");

        // Output the result 
        SetResultObject(pkiStore.GetCrlInfos());
    }
}
