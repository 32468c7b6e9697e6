/*
 * Answers the OPC UA client's security questions on the console. Each prompt method puts its
 * messages and question inside one lambda, hands it to the rich console's
 * SerializeAndPerformInputAction with the console parameters, and returns the lambda's boolean.
 * AllowEndpointDomain reports that the endpoint host is missing from the certificate's domains and
 * asks yes or no. AcceptCertificate shows the certificate and offers temporary acceptance or
 * rejection, plus permanent trust when a store group is given; permanent trust is written to that
 * store before the answer is returned. Group cancellation keeps no state and reports success.
 */
using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Console.Interaction.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.Utilities;
using BriviNex.EasyOpc.UA.Interaction;

namespace BriviNex.EasyOpc.UA.Plugins.ConsoleInteraction.Implementation
{
    internal class ConsoleEasyUAClientInteraction : BriviNex.BaseLib.Console.Interaction.Internal.ConsoleInteraction, IEasyUAClientInteraction
    {
        /// <summary>
        /// The provider is checked for null before the base constructor gets it; every member below
        /// reaches the generic and console interactions through InteractionProvider.
        /// </summary>
        public ConsoleEasyUAClientInteraction([NotNull] ConsoleInteractionProvider consoleInteractionProvider) : base(Check.PassThroughNonNull(consoleInteractionProvider, nameof(consoleInteractionProvider)))
        {
        }


        #region IEasyUAClientInteraction Members

        public bool AllowEndpointDomain(IServiceProvider serviceProvider, string endpointUrl, string domains,
            IPkiCertificate serverCertificate, bool defaultReply, int millisecondsTimeout)
        {
            var consoleGenericInteraction = this.InteractionProvider.ConsoleGenericInteraction;
            // The whole exchange is one lambda, and its boolean result becomes this method's
            // result.
            var result = consoleGenericInteraction.RichConsole.SerializeAndPerformInputAction(
                consoleGenericInteraction.Parameters,
                () =>
                {
                    consoleGenericInteraction.Information(serviceProvider);
                    consoleGenericInteraction.Caption(serviceProvider, "OPC-UA Endpoint Domain Mismatch");
                    consoleGenericInteraction.Warning(serviceProvider,
                        "The effective host name in endpoint URL returned by the server does not match any of the domain names in the server certificate.");
                    consoleGenericInteraction.Information(serviceProvider,
                        "Endpoint URL as returned by the server: ", endpointUrl);
                    consoleGenericInteraction.Information(serviceProvider,
                        "The server certificate is for following domain names or IP addresses: ", domains);
                    // defaultReply and millisecondsTimeout pass straight through to AskYesNo, so
                    // the answer on timeout depends on that call; only its Result is used.
                    var okResult = this.InteractionProvider.GenericInteraction.AskYesNo(
                        serviceProvider,
                        "This may be an indication of a spoofing attempt. Do you want to allow the endpoint anyway?",
                        defaultReply, millisecondsTimeout);
                    return okResult.Result;
                }
            );
            return result;
        }

        public bool CancelNotificationGroup(IServiceProvider serviceProvider, object cancellationGroup)
        {
            // No state is kept per cancellation group here, so this call does nothing except
            // report success.
            return true;
        }

        public bool AcceptCertificate(IServiceProvider serviceProvider, string caption, string endpointUriString,
            string validationErrorMessage, IPkiCertificate certificate,
            IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, bool defaultAccept, int millisecondsTimeout,
            object cancellationGroup)
        {
            var consoleGenericInteraction = this.InteractionProvider.ConsoleGenericInteraction;
            var result = consoleGenericInteraction.RichConsole.SerializeAndPerformInputAction(
                consoleGenericInteraction.Parameters,
                () =>
                {
                    consoleGenericInteraction.Information(serviceProvider);
                    consoleGenericInteraction.Caption(serviceProvider, caption);
                    consoleGenericInteraction.Warning(serviceProvider,
                        "The identity of the remote OPC UA server cannot be verified. Do you want to connect anyway?");
                    consoleGenericInteraction.Information(serviceProvider,
                        "The remote OPC UA server could not be authenticated due to problems with the certificate it provided. It may be unsafe to proceed.");
                    consoleGenericInteraction.Information(serviceProvider, "Information:");
                    consoleGenericInteraction.Information(serviceProvider, "  Server endpoint: ", endpointUriString);
                    consoleGenericInteraction.Information(serviceProvider, "  Validation errors: ",
                        validationErrorMessage);
                    consoleGenericInteraction.Information(serviceProvider);
                    // The overview is indented two columns under the listed details; the
                    // null-conditional call skips indenting when no overview string comes back.
                    consoleGenericInteraction.Information(serviceProvider,
                        certificate.SafeGetOverviewString()?.IndentLines(2, true));
                    var hasTrusting = pkiCommunicationStoreGroup != null;
                    var choiceStrings = new System.Collections.Generic.List<string>();
                    // The indexes are tracked because permanent trust is offered only with a store
                    // group. Without one, temporary is 0, reject is 1, and permanent stays -1, so
                    // it matches no offered choice.
                    var permanentTrustChoiceIndex = -1;
                    var temporaryTrustChoiceIndex = choiceStrings.Count;
                    choiceStrings.Add("Accept &temporarily");
                    var rejectChoiceIndex = choiceStrings.Count;
                    choiceStrings.Add("&Reject");
                    if (hasTrusting)
                    {
                        // Inserting at the front moves the other options down one place, so every
                        // index goes up by one: permanent 0, temporary 1, reject 2.
                        choiceStrings.Insert(0, "Trust &permanently");
                        permanentTrustChoiceIndex++;
                        temporaryTrustChoiceIndex++;
                        rejectChoiceIndex++;
                    }
                    // The default never points at permanent trust; defaultAccept only chooses
                    // between temporary acceptance and rejection.
                    var defaultChoiceIndex = defaultAccept ? temporaryTrustChoiceIndex : rejectChoiceIndex;
                    var choiceResult = consoleGenericInteraction.ChooseSingle(serviceProvider,
                        "How do you want to treat the certificate?",
                        choiceStrings.ToArray(), true, defaultChoiceIndex, millisecondsTimeout);
                    var chosenChoiceIndex = choiceResult.Result;
                    // This index is -1 unless a store group was given, so a matching choice means
                    // the store group used below is not null.
                    if (chosenChoiceIndex == permanentTrustChoiceIndex)
                    {
                        // Actual trusting
                        var exception = CryptographyUtilities.TryCryptographicAction(() =>
                        {
                            pkiCommunicationStoreGroup.TrustPeerCertificate(certificate);
                        });
                        if (exception != null)
                        {
                            consoleGenericInteraction.Fault(serviceProvider, "OPC UA certificate permanent trust error",
                                exception);
                        }
                    }
                    // Both permanent and temporary acceptance let the connection proceed. For
                    // example, with a store group, choice 2 returns false while 0 or 1 return
                    // true.
                    return chosenChoiceIndex != rejectChoiceIndex;
                }
            );
            return result;
        }

        #endregion
    }
}
