/*
 * Declares the contract for talking to the user during OPC UA client work. It has a capability
 * check, two silencing flags, prompts for an endpoint domain mismatch and for certificate
 * acceptance, plain messages, and yes/no questions. The null handler and the console handler below
 * implement it.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Interaction
{
    /// <summary>
    /// Interface to be implemented by components that allow interaction with user in OPC UA client.
    /// </summary>
    [ComVisible(false)]
    public interface IEasyUAClientInteractionHandler
    {
        bool CanInteract();

        bool SilenceOtherConsole { get; }

        bool SilenceOtherWindows { get; }

        /// <summary>
        /// Each implementation here falls back to defaultReply: the null handler returns it at
        /// once, and the console handler returns it on timeout or on Enter.
        /// </summary>
        bool AllowEndpointDomain([NotNull] string endpointUrl, [NotNull] string domains,
            [NotNull] X509Certificate2 serverCertificate, bool defaultReply, int millisecondsTimeout);

        bool CancelNotificationGroup([NotNull] object cancellationGroup);

        [NotNull]
        Task GenericMessage([NotNull] string message, int millisecondsTimeout);

        [NotNull]
        Task<bool> GenericYesNoQuestion([NotNull] string question, bool defaultAnswer, int millisecondsTimeout);

        bool AcceptCertificate([NotNull] string caption, [NotNull] string endpointUriString,
            [NotNull] string validationErrorMessage, [NotNull] X509Certificate certificate, bool defaultAccept,
            int millisecondsTimeout, [CanBeNull] object cancellationGroup);
    }
}
