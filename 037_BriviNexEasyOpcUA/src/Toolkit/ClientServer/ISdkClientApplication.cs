namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    using System;
    using System.IO;
    using System.Collections.Generic;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
    using BriviNex.EasyOpc.UA.Administration;
    using BriviNex.EasyOpc.UA.Gds.Internal;

    /// <summary>
    /// An interface of an object that represents an OPC UA client application interface to the third party OPC UA SDK.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Except for a very special cases, all members of this interface should not return null references.
    /// When an error occurs, structured exceptions are used.
    /// </para>
    /// <para>
    /// <para>
    /// As a convention, when the final return value is meaningful despite an exception thrown from the method, the method
    /// should fill the return objects instead of returning null references.
    /// </para>
    /// </para>
    /// </remarks>
    internal interface ISdkClientApplication
    {
        /// <summary>
        /// Adds a trust list to the application.
        /// </summary>
        /// <param name="trustList">
        /// Trust list to add.
        /// </param>
        /// <returns>
        /// Any exception that occurs while performing the operation,
        /// or a null reference if no exception occurs.
        /// </returns>
        [CanBeNull]
        Exception AddTrustList([NotNull] UATrustListDataType trustList);

        /// <summary>
        /// Binary-decodes a structure from the specified stream.
        /// </summary>
        /// <param name="stream">
        /// Stream to read the encoded structure from.
        /// </param>
        /// <param name="sdkEncodeable">
        /// The structure to read into.
        /// </param>
        /// <returns>
        /// Any exception that occurs while performing the operation,
        /// or a null reference if no exception occurs.
        /// </returns>
        [CanBeNull]
        Exception BinaryDecodeSdkObject([NotNull] Stream stream, [NotNull] Opc.Ua.IEncodeable sdkEncodeable);

        /// <summary>
        /// Creates CSR (Certificate Signing Request) for this application instance.
        /// </summary>
        /// <param name="privateKeyFileName">
        /// File name to use for a new private key.
        /// </param>
        /// <param name="privateKeyPassword">
        /// Password to use for a new private key.
        /// </param>
        /// <param name="domainNames">
        /// Domain names for the certificate.
        /// </param>
        /// <param name="certificateSigningRequest">
        /// The CSR in encoded (DER) form.
        /// </param>
        /// <returns>
        /// Any exception that occurs while performing the operation,
        /// or a null reference if no exception occurs.
        /// </returns>
        [CanBeNull]
        Exception CreateCsr(
            [NotNull] string privateKeyFileName, [NotNull] string privateKeyPassword,
            [NotNull] IEnumerable<string> domainNames, [CanBeNull] out byte[] certificateSigningRequest);

        /// <summary>
        /// Gets the SDK's application configuration for this application.
        /// </summary>
        /// <param name="sdkApplicationConfiguration">
        /// The application configuration.
        /// </param>
        /// <returns>
        /// Any exception that occurs while performing the operation,
        /// or a null reference if no exception occurs.
        /// </returns>
        [CanBeNull]
        Exception GetApplicationConfiguration([CanBeNull] out Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration);

        /// <summary>
        /// Gets client application manifest that reflects the current application configuration.
        /// </summary>
        /// <param name="applicationManifest">
        /// Filled client application manifest.
        /// </param>
        /// <returns>
        /// Any exception that occurs while performing the operation,
        /// or a null reference if no exception occurs.
        /// </returns>
        [CanBeNull]
        Exception GetApplicationManifest(
            [CanBeNull] out UAApplicationManifest applicationManifest);

        /// <summary>
        /// Gets the SDK's application store group for this application.
        /// </summary>
        /// <param name="pkiApplicationStoreGroup">
        /// The application store group.
        /// </param>
        /// <returns>
        /// Any exception that occurs while performing the operation,
        /// or a null reference if no exception occurs.
        /// </returns>
        [CanBeNull]
        Exception GetApplicationStoreGroup(
            [CanBeNull] out IPkiApplicationStoreGroup pkiApplicationStoreGroup);

        /// <summary>
        /// Gets the instance certificate of this application.
        /// </summary>
        /// <param name="pkiCertificate">
        /// Instance certificate of this application.
        /// </param>
        /// <returns>
        /// Any exception that occurs while performing the operation,
        /// or a null reference if no exception occurs.
        /// </returns>
        [CanBeNull]
        Exception GetInstanceCertificate([CanBeNull] out IPkiCertificate pkiCertificate);

        /// <summary>
        /// Gets the instance certificate, with private key, of this application.
        /// </summary>
        /// <param name="privateKeyPkiCertificate">
        /// Instance certificate, with private key, of this application.
        /// </param>
        /// <returns>
        /// Any exception that occurs while performing the operation,
        /// or a null reference if no exception occurs.
        /// </returns>
        [CanBeNull]
        Exception GetInstanceCertificatePrivateKey([CanBeNull] out IPkiCertificate privateKeyPkiCertificate);

        /// <summary>
        /// Gets the object representing a registered application.
        /// </summary>
        /// <param name="sdkRegisteredApplication">
        /// Registered application of this client application, or a null reference if no application with the given
        /// application URI was registered at the GDS.
        /// </param>
        /// <returns>
        /// Any exception that occurs while performing the operation,
        /// or a null reference if no exception occurs.
        /// </returns>
        [CanBeNull]
        Exception GetRegisteredApplication([CanBeNull] out Opc.Ua.Gds.Client.RegisteredApplication sdkRegisteredApplication);

        /// <summary>
        /// Gets the application as a SDK object.
        /// </summary>
        /// <param name="sdkSecuredApplication">
        /// The corresponding SDK object.
        /// </param>
        /// <returns>
        /// Any exception that occurs while performing the operation,
        /// or a null reference if no exception occurs.
        /// </returns>
        [CanBeNull]
        Exception GetSecuredApplication([CanBeNull] out Opc.Ua.Security.SecuredApplication sdkSecuredApplication);

        /// <summary>
        /// Removes the client's instance certificate from the store.
        /// </summary>
        /// <returns>
        /// Any exception that occurs while performing the operation,
        /// or a null reference if no exception occurs.
        /// </returns>
        [CanBeNull]
        Exception RemoveInstanceCertificate();

        /// <summary>
        /// Sets the application's instance certificate.
        /// </summary>
        /// <param name="certificate">Certificate to set.</param>
        /// <param name="privateKey">Private key to set.</param>
        /// <returns>
        /// Any exception that occurs while performing the operation,
        /// or a null reference if no exception occurs.
        /// </returns>
        [CanBeNull]
        Exception SetInstanceCertificate([CanBeNull] IPkiCertificate certificate, [CanBeNull] byte[] privateKey);
    }
}
