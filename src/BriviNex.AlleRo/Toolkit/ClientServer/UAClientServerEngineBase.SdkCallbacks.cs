using System;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Shims;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

public partial class UAClientServerEngineBase
{
    #region Public Methods

    /// <summary>
    /// Removes the cached results of certificate validations.
    /// </summary>
    public void ClearValidatedCertificates()
    {
        // Does nothing when no configuration exists yet. InternalClearValidatedCertificates
        // requires a configuration.
        lock (Serialize)
        {
            var sdkApplicationConfiguration = InternalGetSdkApplicationConfiguration();
            if (sdkApplicationConfiguration == null)
                return;

            InternalClearValidatedCertificates();
        }
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Fallback option for SDK validation reporting OPC-UA certificates as invalid.
    /// </summary>
    /// <param name="sdkError">Result of SDK validation.</param>
    /// <param name="pkiCertificate">The certificate being considered, as a structure encapsulating extra data about the
    /// certificate besides of those stored within the certificate itself.</param>
    /// <param name="sdkApplicationConfiguration">The SDK application configuration.</param>
    /// <param name="certificateAcceptancePolicy">The certificate acceptance policy from engine's parameters.</param>
    /// <param name="endpointDescriptor">The descriptor of the endpoint the certificate validation error occurred on, which
    /// can be the client connection endpoint or the server discovery endpoint. If null, the endpoint is not known.</param>
    /// <returns>
    /// Returns a value true if the certificate should be accepted, false if it should be rejected based on this
    /// test, and null when the test is inconclusive.
    /// </returns>
    protected abstract bool? SdkAcceptInstanceCertificate(
        [NotNull] ServiceResult sdkError,
        [NotNull] BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate pkiCertificate,
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy,
        [CanBeNull] UAEndpointDescriptor endpointDescriptor);

    /// <summary>
    /// Transmits the information about an invalid certificate to the application asking it for a decision whether
    /// the certificate should be discarded or accepted.
    /// </summary>
    /// <param name="caption">Caption to use in the dialog.</param>
    /// <param name="endpointUriString">OPC-UA endpoint URI where the certificate has been used, or null if not known.</param>
    /// <param name="validationErrorMessage">Error message from the cert validation.</param>
    /// <param name="certificate">Certificate with the information.</param>
    /// <param name="pkiCommunicationStoreGroup">Store group associated with the application.</param>
    /// <param name="defaultAccept">The value to return if the user is unavailable.</param>
    /// <param name="millisecondsTimeout">Amount of time to wait for the user to choose accept or reject.
    /// Timeout in milliseconds. Values less than 0, e.g. -1, mean to wait indefinitely.</param>
    /// <param name="cancellationGroup">The cancellation group for the wait. Specify null for the default, which
    /// is no 'external' cancellation.</param>
    /// <returns>Value of <i>true</i> if the certificate is to be accepted, <i>false</i> if not.</returns>
    protected virtual bool UserAcceptCertificate(
        [NotNull] string caption,
        [CanBeNull] string endpointUriString,
        [NotNull] string validationErrorMessage,
        [NotNull] BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate certificate,
        [CanBeNull] BaseLib.Security.Cryptography.PkiCertificates.IPkiCommunicationStoreGroup pkiCommunicationStoreGroup,
        bool defaultAccept,
        int millisecondsTimeout,
        [CanBeNull] object cancellationGroup)
    {
        caption.RequiresNotNull(nameof(caption));
        validationErrorMessage.RequiresNotNull(nameof(validationErrorMessage));
        certificate.RequiresNotNull(nameof(certificate));

        // The base class has no user interface, so the policy default is returned without waiting.
        return defaultAccept;
    }

    [CanBeNull]
    protected internal ICertificatePasswordProvider GetSdkCertificatePasswordProvider([NotNull] string certificateSubId,
        [NotNull] CertificateIdentifier sdkCertificateIdentifier)
    {
        certificateSubId.RequiresNotNull(nameof(certificateSubId));
        sdkCertificateIdentifier.RequiresNotNull(nameof(sdkCertificateIdentifier));

        var certificatePrivateKeyPassword = ApplicationParameters.FindInstanceCertificatePrivateKeyPassword(certificateSubId);

        // Null or empty passwords result in no provider, which leaves the key unprotected.
        if (string.IsNullOrEmpty(certificatePrivateKeyPassword))
            return null;

        return new SingleCertificatePasswordProvider(sdkCertificateIdentifier, certificatePrivateKeyPassword);
    }

    /// <summary>
    /// Creates an SDK certificate validator part that is to be used for HTTPS.
    /// </summary>
    /// <param name="sdkCertificateValidator">Created SDK certificate validator; null if error.</param>
    /// <returns>Returns null if no error; the exception object otherwise.</returns>
    [CanBeNull]
    protected virtual Exception CreateSdkCertificateValidatorForHttps([CanBeNull] out CertificateValidator sdkCertificateValidator)
    {
        sdkCertificateValidator = new CertificateValidatorShim((ITelemetryContext)null);
        return null;
    }

    /// <summary>
    /// Called when an instance certificate becomes positively validated after falling back on custom validation.
    /// </summary>
    /// <param name="pkiCertificate">The certificate being accepted.</param>
    /// <param name="endpointDescriptor">The descriptor of the endpoint the certificate validation fallback acceptance
    /// occurred on. If null, the endpoint is not known.</param>
    protected virtual void OnSdkInstanceCertificateFallbackAccepted(
        [NotNull] BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate pkiCertificate,
        [CanBeNull] UAEndpointDescriptor endpointDescriptor)
    {
        pkiCertificate.RequiresNotNull(nameof(pkiCertificate));
    }

    /// <summary>
    /// Called when an instance certificate remains inconclusive after falling back on custom validation.
    /// </summary>
    /// <param name="pkiCertificate">The certificate being considered.</param>
    /// <param name="endpointDescriptor">The descriptor of the endpoint the certificate validation fallback inconclusion
    /// occurred on. If null, the endpoint is not known.</param>
    protected virtual void OnSdkInstanceCertificateFallbackInconclusive(
        [NotNull] BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate pkiCertificate,
        [CanBeNull] UAEndpointDescriptor endpointDescriptor)
    {
        pkiCertificate.RequiresNotNull(nameof(pkiCertificate));
    }

    /// <summary>
    /// Called when an instance certificate becomes negatively validated after falling back on custom validation.
    /// </summary>
    /// <param name="pkiCertificate">The certificate being rejected.</param>
    /// <param name="endpointDescriptor">The descriptor of the endpoint the certificate validation fallback rejection
    /// occurred on. If null, the endpoint is not known.</param>
    protected virtual void OnSdkInstanceCertificateFallbackRejected(
        [NotNull] BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate pkiCertificate,
        [CanBeNull] UAEndpointDescriptor endpointDescriptor)
    {
        pkiCertificate.RequiresNotNull(nameof(pkiCertificate));
    }

    /// <summary>
    /// Called when SDK instance certificate validation reports an error.
    /// </summary>
    /// <param name="sdkError">Result of SDK certificate validation.</param>
    /// <param name="certificateAcceptancePolicy">The certificate acceptance policy from engine's parameters.</param>
    /// <param name="endpointDescriptor">The descriptor of the endpoint the exception occurred on. If null, the endpoint
    /// is not known.</param>
    /// <preliminary/>
    /// <remarks>
    /// Can be used for adding some logging of the exceptions for debugging or troubleshooting purposes.
    /// </remarks>
    protected virtual void OnSdkInstanceCertificateValidationError(
        [NotNull] ServiceResult sdkError,
        [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy,
        [CanBeNull] UAEndpointDescriptor endpointDescriptor)
    {
        sdkError.RequiresNotNull(nameof(sdkError));
        certificateAcceptancePolicy.RequiresNotNull(nameof(certificateAcceptancePolicy));
    }

    /// <summary>
    /// Core of the <see cref="M:BriviNex.EasyOpc.UA.Toolkit.ClientServer.UAClientServerEngineBase.SdkAcceptInstanceCertificate"/>
    /// method.
    /// </summary>
    /// <param name="sdkError">Result of SDK validation.</param>
    /// <param name="pkiCertificate">The certificate being considered.</param>
    /// <param name="sdkApplicationConfiguration">The SDK application configuration.</param>
    /// <param name="certificateAcceptancePolicy">Certificate acceptance policy from engine's parameters.</param>
    /// <param name="endpointDescriptor">The descriptor of the endpoint the certificate validation error occurred on. If
    /// null, the endpoint is not known.</param>
    /// <param name="userInteractionParameters">User interaction parameters from application parameters.</param>
    /// <returns>
    /// Returns a value true if the certificate should be accepted, false if it should be rejected based on this
    /// test, and null when the test is inconclusive.
    /// </returns>
    protected bool? SdkAcceptInstanceCertificateCore(
        [NotNull] ServiceResult sdkError,
        [NotNull] BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate pkiCertificate,
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy,
        [CanBeNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] UAUserInteractionParameters userInteractionParameters)
    {
        sdkError.RequiresNotNull(nameof(sdkError));
        pkiCertificate.RequiresNotNull(nameof(pkiCertificate));
        sdkApplicationConfiguration.RequiresNotNull(nameof(sdkApplicationConfiguration));
        certificateAcceptancePolicy.RequiresNotNull(nameof(certificateAcceptancePolicy));
        userInteractionParameters.RequiresNotNull(nameof(userInteractionParameters));

        OnSdkInstanceCertificateValidationError(sdkError, certificateAcceptancePolicy, endpointDescriptor);

        var fallbackAcceptResult = SdkFallbackAcceptInstanceCertificate(sdkError, pkiCertificate, sdkApplicationConfiguration,
            certificateAcceptancePolicy, userInteractionParameters, endpointDescriptor);

        if (fallbackAcceptResult != null)
        {
            if (fallbackAcceptResult.Value)
                OnSdkInstanceCertificateFallbackAccepted(pkiCertificate, endpointDescriptor);
            else
                OnSdkInstanceCertificateFallbackRejected(pkiCertificate, endpointDescriptor);
        }
        else
        {
            OnSdkInstanceCertificateFallbackInconclusive(pkiCertificate, endpointDescriptor);
        }

        return fallbackAcceptResult;
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Decision order: accept-any, then the trusted endpoint list, then the user prompt if allowed.
    /// Otherwise the result is null, meaning inconclusive, not a rejection.
    /// </summary>
    internal bool? FallbackAcceptCertificate(
        [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy,
        [CanBeNull] string endpointUrlString,
        bool matchSchemeAndAuthorityOnly,
        [NotNull] BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate certificate,
        [CanBeNull] BaseLib.Security.Cryptography.PkiCertificates.IPkiCommunicationStoreGroup pkiCommunicationStoreGroup,
        [NotNull] UAUserInteractionParameters userInteractionParameters,
        [NotNull] string caption,
        [NotNull] string validationErrorMessage,
        [CanBeNull] object cancellationGroup)
    {
        if (certificateAcceptancePolicy.AcceptAnyCertificate)
            return true;

        if (endpointUrlString != null)
        {
            // Trusted endpoint list
            var trust = false;
            if (matchSchemeAndAuthorityOnly)
            {
                if (UriUtilities.TryNew(endpointUrlString, out var endpointUri) == null)
                {
                    var endpointSchemeAndAuthority = endpointUri.GetSchemeAndAuthority();
                    trust = certificateAcceptancePolicy.TrustedEndpointUrlStrings.Any(urlString =>
                        UriUtilities.TryNew(urlString, out var uri) == null && uri.GetSchemeAndAuthority() == endpointSchemeAndAuthority);
                }
            }
            else
            {
                // Otherwise the match requires an exact string in the trusted list.
                trust = certificateAcceptancePolicy.TrustedEndpointUrlStrings.Contains(endpointUrlString);
            }
            if (trust)
                return true;
        }

        var defaultAccept = certificateAcceptancePolicy.DefaultUserAcceptCertificate;
        var acceptNotificationTimeout = userInteractionParameters.AcceptNotificationTimeout;
        const int focusHandling = 2;
        // The message passed to the prompt always ends with " [2]".
        validationErrorMessage += $" [{focusHandling}]";

        if (certificateAcceptancePolicy.AllowUserAcceptCertificate)
        {
            return UserAcceptCertificate(caption, endpointUrlString, validationErrorMessage, certificate,
                pkiCommunicationStoreGroup, defaultAccept, acceptNotificationTimeout, cancellationGroup);
        }
        else
        {
            return null;
        }
    }

    internal bool? SdkFallbackAcceptInstanceCertificate(
        [NotNull] ServiceResult sdkError,
        [NotNull] BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate certificate,
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy,
        [NotNull] UAUserInteractionParameters userInteractionParameters,
        [CanBeNull] UAEndpointDescriptor endpointDescriptor)
    {
        var endpointUrlString = endpointDescriptor?.UrlString;
        // The presence of the endpoint decides which side the certificate came from: known
        // endpoint means server, unknown means client.
        var caption = endpointDescriptor is not null ? "OPC-UA Server Instance Certificate Not Validated" : "OPC-UA Client Instance Certificate Not Validated";
        var validationErrorMessage = GetBriefErrorMessageDescend(sdkError);
        var pkiCommunicationStoreGroup = CreateApplicationStoreGroup(sdkApplicationConfiguration).InstanceGroup;

        return FallbackAcceptCertificate(certificateAcceptancePolicy, endpointUrlString, false, certificate, pkiCommunicationStoreGroup,
            userInteractionParameters, caption, validationErrorMessage, this);
    }

    #endregion

    #region Private Methods

    private void InternalClearValidatedCertificates()
    {
        var sdkApplicationConfiguration = InternalGetSdkApplicationConfiguration();
        sdkApplicationConfiguration.CertificateValidator.Update(sdkApplicationConfiguration).Wait();
    }

    /// <summary>
    /// Acceptances are cached for the engine's lifetime. A later rejection removes the entry, and
    /// an inconclusive result leaves the cache as it was.
    /// </summary>
    private bool? MemoizedSdkAcceptInstanceCertificate(
        [NotNull] ServiceResult sdkError,
        [NotNull] BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate pkiCertificate,
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy,
        [CanBeNull] UAEndpointDescriptor endpointDescriptor)
    {
        // The lock is not held during the decision, which may block on the user. Two threads may
        // therefore both evaluate the same certificate.
        lock (_fallbackAcceptedInstanceCertificateSet)
        {
            if (_fallbackAcceptedInstanceCertificateSet.Contains(pkiCertificate))
                return true;
        }

        var acceptInstanceCertificateResult = SdkAcceptInstanceCertificate(sdkError, pkiCertificate, sdkApplicationConfiguration,
            certificateAcceptancePolicy, endpointDescriptor);

        if (acceptInstanceCertificateResult != null)
        {
            if (acceptInstanceCertificateResult.Value)
            {
                lock (_fallbackAcceptedInstanceCertificateSet)
                {
                    _fallbackAcceptedInstanceCertificateSet.Add(pkiCertificate);
                }
            }
            else
            {
                lock (_fallbackAcceptedInstanceCertificateSet)
                {
                    _fallbackAcceptedInstanceCertificateSet.Remove(pkiCertificate);
                }
            }
        }

        return acceptInstanceCertificateResult;
    }

    private void OnSdkCertificateValidation(
        [NotNull] CertificateValidator sender,
        [NotNull] CertificateValidationEventArgs e,
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy,
        [CanBeNull] UAEndpointDescriptor endpointDescriptor)
    {
        var sdkError = e.Error;
        BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate pkiCertificate =
            new BaseLib.Security.Cryptography.PkiCertificates.PkiCertificate(e.Certificate);
        var acceptResult = MemoizedSdkAcceptInstanceCertificate(sdkError, pkiCertificate, sdkApplicationConfiguration, certificateAcceptancePolicy, endpointDescriptor);

        // The SDK's decision is overridden only on a conclusive answer; null leaves the event
        // arguments unchanged.
        if (acceptResult != null)
        {
            e.AcceptAll = acceptResult.Value;
        }
    }

    private void SdkCertificateValidator_CertificateValidation(
        [NotNull] CertificateValidator sender,
        [NotNull] CertificateValidationEventArgs e,
        [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy,
        [CanBeNull] UAEndpointDescriptor endpointDescriptor)
    {
        // The certificate and error are each shortened to 50 characters on a single line for the
        // call diagnostics.
        SdkCallbackEnvelope("CertificateValidator.CertificateValidation", $"Certificate = \"{e.Certificate.ToString(true).MakeSingleLine().Ellipt(50)}\", Error = \"{e.Error.ToString().MakeSingleLine().Ellipt(50)}\"",
            () => OnSdkCertificateValidation(sender, e, sdkApplicationConfiguration, certificateAcceptancePolicy, endpointDescriptor));
    }

    #endregion
}
