/*
 * Provides an interaction handler that never asks anyone. It reports that interaction is possible
 * and returns true for both silencing flags. Questions are answered with the caller's default,
 * messages complete at once, and certificates are always refused.
 */
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using BriviNex.EasyOpc.UA.Interaction;

namespace BriviNex.EasyOpc.UA.Interaction
{
    internal class NullEasyUAClientInteractionHandler : IEasyUAClientInteractionHandler
    {
        // method
        public override string ToString()
        {
            return "Null";
        }

        // interface IEasyUAClientInteractionHandler

        // method
        public bool CanInteract()
        {
            // Interaction is possible but there is nothing to interact with.
            return true;
        }

        // property
        public bool SilenceOtherConsole
        {
            get { return true; }
        }

        // property
        public bool SilenceOtherWindows
        {
            get { return true; }
        }

        // method
        public bool AllowEndpointDomain(string endpointUrl, string domains, X509Certificate2 serverCertificate,
            bool defaultReply, int millisecondsTimeout)
        {
            // With no one to ask, the caller's default decides; for example, defaultReply true
            // allows the mismatched endpoint.
            return defaultReply;
        }

        // method
        public bool CancelNotificationGroup(object cancellationGroup)
        {
            // Reports success, since this handler never opens a notification that could need
            // cancelling.
            return true;
        }

        // method
        public Task GenericMessage(string message, int millisecondsTimeout)
        {
            // The returned task is already complete, so awaiting it returns at once.
            return Task.FromResult(0);
        }

        // method
        public Task<bool> GenericYesNoQuestion(string question, bool defaultAnswer, int millisecondsTimeout)
        {
            return Task.FromResult(defaultAnswer);
        }

        public bool AcceptCertificate(string caption, string endpointUriString, string validationErrorMessage,
            X509Certificate certificate,
            bool defaultAccept, int millisecondsTimeout, object cancellationGroup)
        {
            // Unlike the other prompts, defaultAccept is ignored here, so every certificate that
            // reaches this handler is rejected.
            return false;
        }
    }
}
