using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Interaction;

/// <summary>
/// An object used to connect to interactive functions in the EasyOPC.UA Client-Server component.
/// </summary>
[ComVisible(false)]
public interface IEasyUAClientServerInteraction
{
    /// <summary>
    /// Determines whether to allow endpoint domain.
    /// </summary>
    /// <param name="serviceProvider">An object that implements <see cref="IServiceProvider"/> for accessing underlying services that can be used to adjust the call.</param>
    /// <param name="endpointUrl">Endpoint URL.</param>
    /// <param name="domains">The domains.</param>
    /// <param name="defaultReply">If set to <c>true</c>, default value to reply.</param>
    /// <param name="millisecondsTimeout">Timeout in milliseconds.</param>
    bool AllowEndpointDomain([NotNull] IServiceProvider serviceProvider, [NotNull] string endpointUrl, [NotNull] string domains, [NotNull] BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate serverCertificate,
        bool defaultReply, int millisecondsTimeout);

    /// <summary>
    /// Cancels works to which given "cancellation group" object belongs.
    /// </summary>
    /// <param name="serviceProvider">An object that implements <see cref="IServiceProvider"/> for accessing underlying services that can be used to adjust the call.</param>
    /// <param name="cancellationGroup">The cancellation group.</param>
    /// <remarks>
    /// The actual type of the cancellation group object is implementation-defined.
    /// </remarks>
    bool CancelNotificationGroup([NotNull] IServiceProvider serviceProvider, [NotNull] object cancellationGroup);

    /// <summary>
    /// Determines whether to accept invalid server certificate.
    /// </summary>
    /// <param name="serviceProvider">An object that implements <see cref="IServiceProvider"/> for accessing underlying services that can be used to adjust the call.</param>
    /// <param name="caption">The caption of the question.</param>
    /// <param name="endpointUriString">The endpoint uri string.</param>
    /// <param name="validationErrorMessage">Validation error message.</param>
    /// <param name="certificate">The server certificate.</param>
    /// <param name="pkiCommunicationStoreGroup">The PKI communication store group.</param>
    /// <param name="defaultAccept">If set to <c>true</c>, default value to accept.</param>
    /// <param name="millisecondsTimeout">Timeout in milliseconds.</param>
    /// <param name="cancellationGroup">The cancellation group.</param>
    /// <remarks>
    /// The actual type of the cancellation group object is implementation-defined.
    /// </remarks>
    bool AcceptCertificate([NotNull] IServiceProvider serviceProvider, [NotNull] string caption, [CanBeNull] string endpointUriString, [NotNull] string validationErrorMessage,
        [NotNull] BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate certificate, [CanBeNull] BaseLib.Security.Cryptography.PkiCertificates.IPkiCommunicationStoreGroup pkiCommunicationStoreGroup,
        bool defaultAccept, int millisecondsTimeout, [CanBeNull] object cancellationGroup);
}
