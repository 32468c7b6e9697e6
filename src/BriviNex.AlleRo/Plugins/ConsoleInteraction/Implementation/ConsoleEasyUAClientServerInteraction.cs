/*
 * Shows OPC UA client/server prompts on a console and returns the user's decision as a bool.
 * AllowEndpointDomain reports a host name that does not match the server certificate's domains and
 * asks a yes/no question. AcceptCertificate prints certificate validation details and lets the
 * user accept temporarily or reject. When a PKI store group is given, it also offers permanent
 * trust and writes the certificate to that group. Both dialogs run inside
 * RichConsole.SerializeAndPerformInputAction and return the lambda's result.
 * CancelNotificationGroup performs no interaction.
 */
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Console.Interaction.Internal;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.Interaction;
using BriviNex.BaseLib.Security.Cryptography.Utilities;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
namespace BriviNex.EasyOpc.UA.Plugins.ConsoleInteraction.Implementation;

internal class ConsoleEasyUAClientServerInteraction : ConsoleInteractionBase, IEasyUAClientServerInteraction
{
    /// <summary>
    /// PassThroughNonNull checks the provider before the base class receives it.
    /// </summary>
    public ConsoleEasyUAClientServerInteraction([NotNull] ConsoleInteractionProvider consoleInteractionProvider) : base(consoleInteractionProvider.PassThroughNonNull(nameof(consoleInteractionProvider)))
    {
    }

    public bool AllowEndpointDomain(
        IServiceProvider? serviceProvider,
        string endpointUrl,
        string domains,
        IPkiCertificate serverCertificate,
        bool defaultReply,
        int millisecondsTimeout)
    {
        ConsoleGenericInteraction consoleGenericInteraction = this.ConsoleInteractionProvider.ConsoleGenericInteraction;
        
        return consoleGenericInteraction.RichConsole.SerializeAndPerformInputAction(consoleGenericInteraction.Parameters, () =>
        {
            consoleGenericInteraction.Information(serviceProvider);
            consoleGenericInteraction.Caption(serviceProvider, "OPC-UA Endpoint Domain Mismatch");
            consoleGenericInteraction.Warning(serviceProvider, "The effective host name in endpoint URL returned by the server does not match any of the domain names in the server certificate.", null);
            consoleGenericInteraction.Information(serviceProvider, "Endpoint URL as returned by the server: ", endpointUrl);
            consoleGenericInteraction.Information(serviceProvider, "The server certificate is for following domain names or IP addresses: ", domains);
       
            // The question goes through GenericInteraction, not the console-specific object.
            // defaultReply and millisecondsTimeout are passed on unchanged, so that call decides
            // the answer when no reply arrives in time.
            return this.ConsoleInteractionProvider.GenericInteraction.AskYesNo(serviceProvider,
                "",
                "This may be an indication of a spoofing attempt. Do you want to allow the endpoint anyway?",
                "BriviNex.{D9D60D05}",
                defaultReply,
                millisecondsTimeout).Result;
        });
    }

    public bool CancelNotificationGroup(
        IServiceProvider? serviceProvider,
        object cancellationGroup)
    {
        // Returns true for any cancellationGroup and takes no other action.
        return true;
    }

    public bool AcceptCertificate(
        IServiceProvider? serviceProvider,
        string caption,
        string? endpointUriString,
        string validationErrorMessage,
        IPkiCertificate certificate,
        IPkiCommunicationStoreGroup? pkiCommunicationStoreGroup,
        bool defaultAccept,
        int millisecondsTimeout,
        object cancellationGroup)
    {
        ConsoleGenericInteraction consoleGenericInteraction = this.ConsoleInteractionProvider.ConsoleGenericInteraction;
        
        return consoleGenericInteraction.RichConsole.SerializeAndPerformInputAction(consoleGenericInteraction.Parameters, () =>
        {
            consoleGenericInteraction.Information(serviceProvider);
            consoleGenericInteraction.Caption(serviceProvider, caption);
            // A null endpointUriString selects the wording for a remote client and a non-null one
            // the wording for a remote server. The same test later decides whether the endpoint
            // line is printed.
            consoleGenericInteraction.Warning(serviceProvider, endpointUriString is null ?
                "The identity of the remote OPC UA client cannot be verified. Do you want to allow the connection anyway?" :
                "The identity of the remote OPC UA server cannot be verified. Do you want to connect anyway?", null);
            consoleGenericInteraction.Information(serviceProvider, endpointUriString is null ?
                "The remote OPC UA client could not be authenticated due to problems with the certificate it provided. It may be unsafe to proceed." :
                "The remote OPC UA server could not be authenticated due to problems with the certificate it provided. It may be unsafe to proceed.");
            consoleGenericInteraction.Information(serviceProvider, "Information:");
            if (endpointUriString is not null)
            {
                consoleGenericInteraction.Information(serviceProvider, "  Server endpoint: ", endpointUriString);
            }
            consoleGenericInteraction.Information(serviceProvider, "  Validation errors: ", validationErrorMessage);
            consoleGenericInteraction.Information(serviceProvider);
            // The certificate overview is indented by two. If SafeGetOverviewString yields null,
            // EmptyIfNull makes the line print empty.
            consoleGenericInteraction.Information(serviceProvider,
                (certificate.SafeGetOverviewString()?.IndentLines(2, true)).EmptyIfNull());
            
            bool isPkiPresent = pkiCommunicationStoreGroup is not null;

            // Offsets are recorded before the optional insert and then shifted. Without PKI the
            // options are accept at 0 and reject at 1. With PKI, trust goes in at 0, accept moves
            // to 1 and reject to 2.
            var options = new List<string>();
            options.Add("Accept &temporarily");
            int copyOfDefaultKeyOffset = options.Count - 1;
            options.Add("&Reject");
            int rejectOffset = options.Count - 1;
            int keyOffset = 0;
            if (isPkiPresent)
            {
                options.Insert(0, "Trust &permanently");
                copyOfDefaultKeyOffset++;
                rejectOffset++;
            }

            // The default choice is accept or reject, never permanent trust. For example, with PKI
            // and defaultAccept true, the default is 1.
            int defaultKeyOffset = defaultAccept ? copyOfDefaultKeyOffset : rejectOffset;

            int index = consoleGenericInteraction.ChooseSingle(serviceProvider, "",
                "How do you want to treat the certificate?",
                options.ToArray(), "BriviNex.{C5FFC8E4}",
                true,
                defaultKeyOffset,
                millisecondsTimeout).Result;

            // keyOffset stays 0, so this branch runs only when the trust option exists and the
            // user picked it.
            if (isPkiPresent && index == keyOffset)
            {
                // TryCryptographicAction hands back the exception instead of throwing it. A
                // failure is shown through Fault, and the method still returns true below.
                var exception = CryptographyUtilities.TryCryptographicAction(() =>
                    pkiCommunicationStoreGroup!.TrustPeerCertificate(certificate));
                if (exception is not null)
                {
                    consoleGenericInteraction.Fault(serviceProvider, "OPC UA certificate permanent trust error", exception);
                }
            }

            // Any choice except reject, permanent trust included, yields true.
            return index != rejectOffset;
        });
    }
}
