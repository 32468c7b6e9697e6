using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Gds.Internal;
using Opc.Ua;
using Opc.Ua.Gds.Client;
using Opc.Ua.Security;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// An interface to client functionality typically provided by the OPC UA .NET Standard application SDK.
    /// </summary>
    internal interface ISdkClientApplication
    {
        /// <summary>
        /// Returns a structured exception upon failure.
        /// </summary>
        [CanBeNull]
        Exception AddTrustList([NotNull] UATrustListDataType trustList);

        /// <summary>
        /// Returns a structured exception upon failure.
        /// </summary>
        [CanBeNull]
        Exception BinaryDecodeSdkObject([NotNull] System.IO.Stream stream, [NotNull] IEncodeable sdkEncodeable);

        /// <summary>
        /// Returns a structured exception upon failure. The request is built from the private key
        /// in the named file, opened with the given password, and covers the given domain names;
        /// the out array is only meaningful when no exception is returned.
        /// </summary>
        [CanBeNull]
        Exception CreateCsr([NotNull] string privateKeyFileName, [NotNull] string privateKeyPassword,
            [NotNull] IEnumerable<string> domainNames, [CanBeNull] out byte[] certificateSigningRequest);

        /// <summary>
        /// Returns a structured exception upon failure.
        /// </summary>
        [CanBeNull]
        Exception GetApplicationConfiguration([CanBeNull] out ApplicationConfiguration sdkApplicationConfiguration);

        /// <summary>
        /// Returns a structured exception upon failure.
        /// </summary>
        [CanBeNull]
        Exception GetApplicationManifest([CanBeNull] out UAApplicationManifest applicationManifest);

        /// <summary>
        /// Returns a structured exception upon failure.
        /// </summary>
        [CanBeNull]
        Exception GetApplicationStoreGroup([CanBeNull] out IPkiApplicationStoreGroup pkiApplicationStoreGroup);

        /// <summary>
        /// Returns a structured exception upon failure. When an exception is returned, the out
        /// certificate is not to be relied upon.
        /// </summary>
        [CanBeNull]
        Exception GetInstanceCertificate([CanBeNull] out IPkiCertificate pkiCertificate);

        /// <summary>
        /// Returns a structured exception upon failure.
        /// <returns>If the instance certificate private key doesn't exist locally (although other things,
        /// such as a certificate thumbprint, may still exist), returns data with <c>null</c>.</returns>
        /// </summary>
        [CanBeNull]
        Exception GetInstanceCertificatePrivateKey([CanBeNull] out IPkiCertificate privateKeyPkiCertificate);

        /// <summary>
        /// Returns a structured exception upon failure. Yields the SDK registration record of this
        /// application, as used with a global discovery server.
        /// </summary>
        [CanBeNull]
        Exception GetRegisteredApplication([CanBeNull] out RegisteredApplication sdkRegisteredApplication);

        /// <summary>
        /// Returns a structured exception upon failure. Yields the SDK security view of this
        /// application, covering its certificate and stores.
        /// </summary>
        [CanBeNull]
        Exception GetSecuredApplication([CanBeNull] out SecuredApplication sdkSecuredApplication);

        /// <summary>
        /// Returns a structured exception upon failure. Callers replacing the certificate use this
        /// together with SetInstanceCertificate.
        /// </summary>
        [CanBeNull]
        Exception RemoveInstanceCertificate();

        /// <summary>
        /// Returns a structured exception upon failure.
        /// </summary>
        /// <param name="privateKeyFormat">Resulting from a call to
        /// <see cref="IPkiCertificate.PrivateKeyFormat"/>.</param>
        /// <param name="formattedPrivateKey">Resulting from a call to
        /// <see cref="IPkiCertificate.GetFormattedPrivateKey"/>.</param>
        [CanBeNull]
        Exception SetInstanceCertificate([NotNull] IPkiCertificate certificate, [NotNull] string privateKeyFormat,
            [CanBeNull] byte[] formattedPrivateKey);
    }
}
