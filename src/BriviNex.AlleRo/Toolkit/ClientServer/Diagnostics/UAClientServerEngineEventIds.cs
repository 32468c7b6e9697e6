namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer.Diagnostics
{
    /// <summary>
    /// Event IDs in the <see cref="UAClientServerEngine"/> engine component.
    /// </summary>
    internal static class UAClientServerEngineEventIds
    {
        /// <summary>
        /// Event ID: Application manifest errors.
        /// </summary>
        public const int EngineApplicationManifestErrors = 112;

        /// <summary>
        /// Event ID: Application manifest warnings.
        /// </summary>
        public const int EngineApplicationManifestWarnings = 113;

        /// <summary>
        /// Event ID: SDK configuration provider failure.
        /// </summary>
        public const int SdkConfigurationProviderFailure = 131;

        /// <summary>
        /// Event ID: SDK configuration provider success.
        /// </summary>
        public const int SdkConfigurationProviderSuccess = 132;

        /// <summary>
        /// Event ID: SDK configuration: app.config file.
        /// </summary>
        public const int SdkConfigurationAppConfigFile = 133;

        /// <summary>
        /// Event ID: Application Name is not X520 Common Name (User Agent).
        /// </summary>
        public const int ApplicationConfigurationApplicationNameNotAX520CommonName = 141;

        /// <summary>
        /// Event ID: Application Name is not proper (does not match client pattern).
        /// </summary>
        public const int ApplicationConfigurationApplicationNameNotProper = 142;

        /// <summary>
        /// Event ID: Application Name does is not equal to certificate's subject.
        /// </summary>
        public const int ApplicationConfigurationApplicationNameNotEqualToCertificateSubject = 143;

        /// <summary>
        /// Event ID: Application configuration parameters.
        /// </summary>
        public const int ApplicationConfigurationParameters = 144;

        /// <summary>
        /// Event ID: Validating HTTPS certificate (which is a server message transport certificate for an HTTPS-based application) discovered while connecting to an OPC UA
        /// server endpoint with host name "{endpointOperationParameters.EndpointLocator.HostNameSpecifier}".
        /// </summary>
        public const int ServerHttpsCertificateValidationError = 151;

        /// <summary>
        /// Event ID: Host name could not be resolved - (maybe) checking the Common Name of the HTTPS certificate.
        /// </summary>
        public const int ServerHttpsCertificateFallbackRejected = 152;

        /// <summary>
        /// Event ID: The final validation was passed for the certificate, and not for the external host name.
        /// For instance, if the OPC UA server endpoint host name is an IP address, but the certificate contains a distinguished name in the Common Name, and the Subject Alternative Name contains a "DNS" entry for the host name.
        /// </summary>
        public const int ServerHttpsCertificateFallbackAccepted = 153;

        /// <summary>
        /// Event ID: The final validation was inconclusive, the original error needs to be thrown.
        /// </summary>
        public const int ServerHttpsCertificateFallbackInconclusive = 154;

        /// <summary>
        /// Event ID: «Using application's own instance certificate parameters from SDK».
        /// </summary>
        public const int OwnInstanceCertificateParameters = 161;

        /// <summary>
        /// Event ID: Using own instance certificate: SDK subject name: «{sdkApplicationInstance.ApplicationName}",
        /// distinguished name: «{(this.SdkApplicationConfiguration is null ? 
        /// NullValue.Text : 
        /// DistinguishedName.ToString(this.SdkApplicationConfiguration.ApplicationName, x509SubjectName))}»
        /// </summary>
        public const int OwnInstanceCertificateApplication = 162;

        /// <summary>
        /// Event ID: SDK directory «{sdkApplicationInstance.ApplicationConfiguration.SecurityConfiguration.ApplicationCertificate.StorePath}»
        /// is relative, using «{fileDirectoryPath}» instead.
        /// </summary>
        public const int OwnInstanceCertificateDirectoryResolved = 163;

        /// <summary>
        /// Event ID: Change of application registration (or status) at the application level, e.g., server capabilities.
        /// </summary>
        public const int ApplicationStatePersistenceInFailure = 2101;

        /// <summary>
        /// Event ID: Change of previously failed application registration (or status) at the application level persistence, e.g., server capabilities.
        /// </summary>
        public const int ApplicationStatePersistenceFailureCleared = 2102;

        /// <summary>
        /// Event ID: Application registration (or status) missing in application manifest, e.g., server capabilities.
        /// </summary>
        public const int ApplicationStateMissing = 2103;

        /// <summary>
        /// Event ID: Application registration (or status) is being loaded for application manifest, e.g., server capabilities.
        /// </summary>
        public const int ApplicationStateLoading = 2104;

        /// <summary>
        /// Event ID: Application registration (or status) has been loaded for application manifest, e.g., server capabilities.
        /// </summary>
        public const int ApplicationStateLoaded = 2105;
    }
}
