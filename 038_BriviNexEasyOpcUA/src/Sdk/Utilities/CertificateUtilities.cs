using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    /// <summary>
    /// Utilities for <see cref="X509Certificate2"/>.
    /// </summary>
    internal static class CertificateUtilities
    {
        #region Internal Methods

        /// <summary>
        /// Returns a value indicating whether the given <see cref="Uri"/> matches the certificate.
        /// </summary>
        /// <param name="uri">An URI.</param>
        /// <param name="x509Certificate2">A certificate.</param>
        /// <param name="strict">True if all elements of the URL must match the certificate.</param>
        /// <returns>True if the URI matches the certificate.</returns>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        internal static bool UriMatchCertificate([NotNull] Uri uri, [NotNull] X509Certificate2 x509Certificate2,
            bool strict)
        {
            // The names are fully qualified because the Opc.Ua namespace is imported, and a short
            // name could bind to a different type.
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(uri, nameof(uri));
            BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(x509Certificate2, nameof(x509Certificate2));

            // The result is always false, whatever the strict flag is, so no URI ever matches a
            // certificate here.
            return default(bool);
        }

        #endregion
    }
}
