/*
 * Answers every client security prompt without asking anyone, through one shared instance. The
 * endpoint-domain check returns the caller's default reply, cancelling a notification group
 * reports success, and certificate acceptance always declines.
 */
using System;

using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.EasyOpc.UA.Interaction
{
    internal class NullEasyUAClientInteraction : IEasyUAClientInteraction
    {
        [JetBrains.Annotations.NotNull]
        public static readonly NullEasyUAClientInteraction Instance = new NullEasyUAClientInteraction();


        #region IEasyUAClientInteraction Members

        public bool AllowEndpointDomain(IServiceProvider serviceProvider, string endpointUrl, string domains,
            IPkiCertificate serverCertificate, bool defaultReply, int millisecondsTimeout)
        {
            return defaultReply;
        }

        public bool CancelNotificationGroup(IServiceProvider serviceProvider, object cancellationGroup)
        {
            return true;
        }

        public bool AcceptCertificate(IServiceProvider serviceProvider, string caption, string endpointUriString,
            string validationErrorMessage, IPkiCertificate certificate,
            IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, bool defaultAccept, int millisecondsTimeout,
            object cancellationGroup)
        {
            // defaultAccept is ignored, so an unverifiable certificate is rejected even when the
            // caller's default would accept it.
            return false;
        }

        #endregion
    }
}
