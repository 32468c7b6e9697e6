using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Gds.Implementation;

/// <summary>
/// Extension methods on the IEasyUACertificateManagement object.
/// </summary>
internal static class IEasyUACertificateManagementExtension
{
    /// <see cref="IEasyUACertificateManagement.FinishRequest"/>
    [Throws(typeof(UAException))]
    internal static void FinishRequest([NotNull] this IEasyUACertificateManagement certificateManagement,
        [NotNull] UAEndpointDescriptor gdsEndpointDescriptor, [NotNull] UANodeId applicationId, [NotNull] UANodeId requestId,
        [NotNull] out IPkiCertificate pkiCertificate, [CanBeNull] out byte[] formattedPrivateKey, [ItemNotNull] [NotNull] out IPkiCertificate[] issuerPkiCertificateArray)
    {
        // The raw call has already rejected a null certificate and null issuer entries, so only
        // parsing can fail from here on.
        certificateManagement.FinishRequest(gdsEndpointDescriptor, applicationId, requestId,
            out byte[] certificate, out formattedPrivateKey, out byte[][] issuerCertificateArray);
        // A certificate that cannot be parsed is reported as UAException, so callers deal with a
        // single exception type.
        var exception = IPkiCertificateUtilities.TryCreatePkiCertificate(certificate, out pkiCertificate);
        if (exception is not null)
            throw UAException.Create(exception);

        // Issuer certificates are converted in order, and unlike the leaf certificate above, this
        // step does not go through the exception check.
        issuerPkiCertificateArray = IPkiCertificateUtilities.SafeCreatePkiCertificates(issuerCertificateArray).ToArray();
    }

    /// <summary>
    /// Returns a version of this object with tracing capabilities.
    /// </summary>
    /// <remarks>
    /// Any method called on this object will be wrapped by tracing code.
    /// </remarks>
    /// <returns>The version of this object with tracing.</returns>
    [NotNull]
    [ThrowsNothing]
    internal static IEasyUACertificateManagement Trace([NotNull] this IEasyUACertificateManagement certificateManagement)
        => new TracingEasyUACertificateManagement(Check.PassThroughNonNull(certificateManagement, nameof(certificateManagement)));
}
