using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

namespace BriviNex.EasyOpc.UA.Interaction
{
    /// <summary>
    /// Hooks that let the client ask how to treat a server whose identity could not be fully
    /// verified. Each method returns true to let the connection proceed.
    /// </summary>
    [ComVisible(false)]
    public interface IEasyUAClientInteraction
    {
        /// <summary>
        /// Informs that the actual host is not a member of list of host names in the certificate.
        /// Returns true if the connection should proceed.
        /// </summary>
        bool AllowEndpointDomain([NotNull] IServiceProvider serviceProvider, [NotNull] string endpointUrl,
            [NotNull] string domains, [NotNull] IPkiCertificate serverCertificate, bool defaultReply,
            int millisecondsTimeout);

        /// <summary>
        /// Returns true in both implementations shown.
        /// </summary>
        bool CancelNotificationGroup([NotNull] IServiceProvider serviceProvider, [NotNull] object cancellationGroup);

        /// <summary>
        /// Causes the application to prompt user to accept the certificate.
        /// Returns true if the connection should proceed.
        /// </summary>
        bool AcceptCertificate([NotNull] IServiceProvider serviceProvider, [NotNull] string caption,
            [NotNull] string endpointUriString, [NotNull] string validationErrorMessage,
            [NotNull] IPkiCertificate certificate, [CanBeNull] IPkiCommunicationStoreGroup pkiCommunicationStoreGroup,
            bool defaultAccept, int millisecondsTimeout, [CanBeNull] object cancellationGroup);
    }
}
