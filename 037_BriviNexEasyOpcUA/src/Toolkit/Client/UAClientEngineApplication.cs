using System;
using System.Collections.Generic;
using System.IO;
using Opc.Ua;
using JetBrains.Annotations;
using Opc.Ua.Gds.Client;
using Opc.Ua.Security;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Utilities;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Gds.Internal;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Class UAClientEngineApplication.
/// Implements the <see cref="ISdkClientApplication" />
/// </summary>
/// <seealso cref="ISdkClientApplication" />
////////////////////////////////////////////////////////////////////////////////////////////////////
internal class UAClientEngineApplication : ISdkClientApplication
{
    /// <summary>
    /// Engine that owns the SDK application configuration; every member below builds a fresh inner
    /// application from it on each call rather than caching one, so each operation sees the
    /// engine's current configuration.
    /// </summary>
    [NotNull]
    private readonly UAClientEngine _clientEngine;

    #region Private Methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the inner SDK client application.
    /// </summary>
    /// <param name="sdkClientApplication">The SDK client application.</param>
    /// <returns>Exception.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    [CanBeNull]
    private Exception GetInnerSdkClientApplication(
        [CanBeNull] out ISdkClientApplication sdkClientApplication)
    {
        // Cleared first so the out value is null on every failure return.
        sdkClientApplication = null;

        // Obtain the SdkApplicationConfiguration
        Exception exception = _clientEngine.GetSdkApplicationConfiguration(out var applicationConfiguration);
        // A configuration failure is handed back unchanged as the return value instead of being
        // thrown, matching the exception-returning contract of this interface.
        if (exception != null)
            return exception;

        // The inner application gets delegates rather than values, so the application path, the
        // key password and the action wrapper are all read when the inner code invokes them, not
        // when this object is built.
        sdkClientApplication = new SdkApplicationConfigurationClientApplication(
            applicationConfiguration,
            () =>
            {
                // Null when no application assembly is known; the null-conditional keeps that case
                // on the empty-path branch below.
                string codeBase = AssemblyUtilities.ApplicationAssembly?.CodeBase;
                // Empty path is returned when there is no code base, so callers must accept an
                // empty string here.
                var path = string.Empty;
                // Skip URI parsing entirely for a null or empty code base.
                if (!string.IsNullOrEmpty(codeBase))
                {
                    // The safe constructor is used so a malformed code base yields null instead of
                    // throwing inside the delegate.
                    var codeBaseUri = UriUtilities.SafeNew(codeBase);
                    // A file URI is turned into its local file system path; anything else,
                    // including a failed parse, falls back to the raw code base string. The
                    // comparison with true treats a null URI as not a file.
                    path = codeBaseUri?.SafeIsFile() == true ? codeBaseUri.LocalPath : codeBase;
                }
                // Either the local path, the raw code base, or empty.
                return path;
            },
            () => _clientEngine.ClientEngineParameters.ApplicationParameters.ApplicationInstanceCertificatePrivateKeyPassword,
            (name, action) => _clientEngine.PerformSdkAction(UASdkCallType.Environment, name, action));
        // Null signals success; the out value is set only on this path.
        return null;
    }

    #endregion

    #region Construction

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Initializes a new instance of the <see cref="UAClientEngineApplication" /> class.
    /// </summary>
    /// <param name="clientEngine">The client engine.</param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public UAClientEngineApplication(
        [NotNull] UAClientEngine clientEngine)
    {
        // Stored as given; the annotation states it must not be null, and every member
        // dereferences it.
        _clientEngine = clientEngine;
    }

    #endregion

    #region ISdkClientApplication Members

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the application store group.
    /// </summary>
    /// <param name="pkiApplicationStoreGroup">The PKI application store group.</param>
    /// <returns>Exception.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public Exception GetApplicationStoreGroup(
        out IPkiApplicationStoreGroup pkiApplicationStoreGroup)
    {
        // Cleared before the lookup so a failed lookup never leaves a stale value in the out
        // parameter.
        pkiApplicationStoreGroup = null;
        // This lookup-then-delegate pattern repeats in every member below: any configuration
        // failure is returned before the inner application is touched.
        Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
        if (exception != null)
            return exception;
        // The inner call's result and out value pass straight through.
        return sdkClientApplication.GetApplicationStoreGroup(out pkiApplicationStoreGroup);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Adds the trust list.
    /// </summary>
    /// <param name="trustList">The trust list.</param>
    /// <returns>Exception.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public Exception AddTrustList(
        UATrustListDataType trustList)
    {
        // Same pattern: configuration failure short-circuits before the trust list is handed on.
        Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
        if (exception != null)
            return exception;
        return sdkClientApplication.AddTrustList(trustList);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Binary decodes the SDK object.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <param name="sdkEncodeable">The SDK encodeable.</param>
    /// <returns>System.Exception.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public Exception BinaryDecodeSdkObject(
        Stream stream,
        IEncodeable sdkEncodeable)
    {
        // Decoding also needs the inner application, so a configuration failure prevents reading
        // the stream at all.
        Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
        if (exception != null)
            return exception;
        return sdkClientApplication.BinaryDecodeSdkObject(stream, sdkEncodeable);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Creates the CSR.
    /// </summary>
    /// <param name="privateKeyFileName">Name of the private key file.</param>
    /// <param name="privateKeyPassword">The private key password.</param>
    /// <param name="domainNames">The domain names.</param>
    /// <param name="certificateSigningRequest">The certificate signing request.</param>
    /// <returns>System.Exception.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public Exception CreateCsr(
        string privateKeyFileName,
        string privateKeyPassword,
        IEnumerable<string> domainNames,
        out byte[] certificateSigningRequest)
    {
        // Cleared so no request bytes are exposed when creation fails.
        certificateSigningRequest = null;
        // The request is created only after the configuration is obtained.
        Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
        if (exception != null)
            return exception;
        // The password and domain names are passed through unchanged.
        return sdkClientApplication.CreateCsr(privateKeyFileName, privateKeyPassword, domainNames, out certificateSigningRequest);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the application configuration.
    /// </summary>
    /// <param name="sdkApplicationConfiguration">The SDK application configuration.</param>
    /// <returns>Exception.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public Exception GetApplicationConfiguration(
        out ApplicationConfiguration sdkApplicationConfiguration)
    {
        // Cleared so failures report a null configuration.
        sdkApplicationConfiguration = null;
        // Configuration is rebuilt through the inner application rather than taken from the engine
        // directly.
        Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
        if (exception != null)
            return exception;
        return sdkClientApplication.GetApplicationConfiguration(out sdkApplicationConfiguration);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the application manifest.
    /// </summary>
    /// <param name="applicationManifest">The application manifest.</param>
    /// <returns>Exception.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public Exception GetApplicationManifest(
        out UAApplicationManifest applicationManifest)
    {
        // Cleared so failures report a null manifest.
        applicationManifest = null;
        Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
        if (exception != null)
            return exception;
        return sdkClientApplication.GetApplicationManifest(out applicationManifest);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the instance certificate.
    /// </summary>
    /// <param name="pkiCertificate">The instance certificate.</param>
    /// <returns>Exception.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public Exception GetInstanceCertificate(
        out IPkiCertificate pkiCertificate)
    {
        // Cleared so failures report a null certificate.
        pkiCertificate = null;
        Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
        if (exception != null)
            return exception;
        return sdkClientApplication.GetInstanceCertificate(out pkiCertificate);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the instance certificate private key.
    /// </summary>
    /// <param name="privateKeyPkiCertificate">The instance certificate's private key PKI certificate.</param>
    /// <returns>Exception.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public Exception GetInstanceCertificatePrivateKey(
        out IPkiCertificate privateKeyPkiCertificate)
    {
        // Cleared so failures report a null private-key certificate.
        privateKeyPkiCertificate = null;
        Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
        if (exception != null)
            return exception;
        return sdkClientApplication.GetInstanceCertificatePrivateKey(out privateKeyPkiCertificate);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the registered application.
    /// </summary>
    /// <param name="sdkRegisteredApplication">The SDK registered application.</param>
    /// <returns>Exception.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public Exception GetRegisteredApplication(
        out RegisteredApplication sdkRegisteredApplication)
    {
        // Cleared so failures report a null registered application.
        sdkRegisteredApplication = null;
        Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
        if (exception != null)
            return exception;
        return sdkClientApplication.GetRegisteredApplication(out sdkRegisteredApplication);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the secured application.
    /// </summary>
    /// <param name="sdkSecuredApplication">The SDK secured application.</param>
    /// <returns>Exception.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public Exception GetSecuredApplication(
        out SecuredApplication sdkSecuredApplication)
    {
        // Cleared so failures report a null secured application.
        sdkSecuredApplication = null;
        Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
        if (exception != null)
            return exception;
        return sdkClientApplication.GetSecuredApplication(out sdkSecuredApplication);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Removes the instance certificate.
    /// </summary>
    /// <returns>Exception.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public Exception RemoveInstanceCertificate()
    {
        // Removal needs the inner application; a configuration failure skips the disconnect below.
        Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
        if (exception != null)
            return exception;

        // The engine is disconnected only when removal succeeds, so a failed removal leaves
        // existing connections in place.
        exception = sdkClientApplication.RemoveInstanceCertificate();
        if (exception != null)
            return exception;

        // If a certificate is removed, the current engine application configuration should be recreated on next use
        // There is no proper API to do that, so use ExternalDisconnect
        _clientEngine.ExternalDisconnect();

        // Null here means both removal and disconnect request completed.
        return null;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Sets the instance certificate.
    /// </summary>
    /// <param name="certificate">The certificate.</param>
    /// <param name="privateKeyFormat">The private key format.</param>
    /// <param name="formattedPrivateKey">The formatted private key.</param>
    /// <returns>Exception.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////
    public Exception SetInstanceCertificate(
        IPkiCertificate certificate,
        string privateKeyFormat,
        byte[] formattedPrivateKey)
    {
        // Setting a certificate, like removal, disconnects the engine when it succeeds.
        Exception exception = GetInnerSdkClientApplication(out ISdkClientApplication sdkClientApplication);
        if (exception != null)
            return exception;

        exception = sdkClientApplication.SetInstanceCertificate(certificate, privateKeyFormat, formattedPrivateKey);
        if (exception != null)
            return exception;

        // If a certificate is set, the current engine application configuration should be recreated on next use
        // There is no proper API to do that, so use ExternalDisconnect
        _clientEngine.ExternalDisconnect();

        return null;
    }

    #endregion
}

}
