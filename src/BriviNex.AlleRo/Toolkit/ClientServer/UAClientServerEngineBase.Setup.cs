/*
 * Prepares an SDK ApplicationConfiguration after a provider has produced it, and installs the
 * engine's certificate validator into it. Setup runs in a fixed order: property overrides by path,
 * certificate search and validation options, and manifest values outside security. Then come the
 * security configuration with its certificate types and own certificates, the server configuration
 * hook, a name-against-certificate check that only logs, and the SDK's own Validate. Each step
 * returns an exception instead of throwing, and the first failure ends the sequence. The validator
 * setup wraps a plain SDK validator in a toolkit validator whose validation event reaches the
 * engine's fallback acceptance logic.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel.Linking.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using BriviNex.BaseLib.Security.Principal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Administration.Implementation;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Shims;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

public partial class UAClientServerEngineBase
{
    #region Public Methods

    [CanBeNull]
    public Exception ConfigureCertificateValidatorInSdkApplicationConfiguration([NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] UACertificateAcceptancePolicy certificateAcceptancePolicy, [CanBeNull] UAEndpointDescriptor endpointDescriptor)
    {
        sdkApplicationConfiguration.RequiresNotNull(nameof(sdkApplicationConfiguration));
        certificateAcceptancePolicy.RequiresNotNull(nameof(certificateAcceptancePolicy));

        var effectiveApplicationManifest = EffectiveApplicationManifest;

        // Create the underlying SDK certificate validator
        var sdkNormalCertificateValidator = new CertificateValidatorShim((ITelemetryContext)null);

        // The acceptance policy and the manifest's issuer, trusted and rejected store paths are
        // applied to the inner SDK validator here. They are applied again to the toolkit validator
        // after its Update has read the configuration, so they are the last settings made.
        certificateAcceptancePolicy.ApplyToSdkCertificateValidator(
            effectiveApplicationManifest.InstanceIssuerStorePath, effectiveApplicationManifest.InstanceTrustedStorePath,
            effectiveApplicationManifest.RejectedStorePath, sdkNormalCertificateValidator);

        // Create our certificate validator ('ToolkitCertificateValidator')
        var toolkitCertificateValidator = new ToolkitCertificateValidator(this, certificateAcceptancePolicy, sdkNormalCertificateValidator, null);
        // The handler captures this configuration, policy and endpoint, so the validator serves
        // that single endpoint context. Events pass through the SDK callback envelope to the
        // memoized fallback decision.
        toolkitCertificateValidator.CertificateValidation += (sender, args) => SdkCertificateValidator_CertificateValidation(sender, args,
            sdkApplicationConfiguration, certificateAcceptancePolicy, endpointDescriptor);

        // Update is waited on synchronously inside PerformSdkAction, whose returned exception is
        // passed back with a detail naming this step. The validator is assigned to the
        // configuration only after Update succeeds.
        var exception = PerformSdkAction(UASdkCallType.Environment, "ToolkitCertificateValidator.Update",
            () => toolkitCertificateValidator.Update(sdkApplicationConfiguration).Wait())
            ;
        if (exception != null)
        {
            exception.AddDetail("The error occurred while updating the toolkit certificate validator.");
            return exception;
        }

        certificateAcceptancePolicy.ApplyToSdkCertificateValidator(
            effectiveApplicationManifest.InstanceIssuerStorePath, effectiveApplicationManifest.InstanceTrustedStorePath,
            effectiveApplicationManifest.RejectedStorePath, toolkitCertificateValidator);

        sdkApplicationConfiguration.CertificateValidator = toolkitCertificateValidator;

        return null;
    }

    #endregion

    #region Protected Methods

    [CanBeNull]
    protected virtual Exception SetupSdkApplicationConfiguration([NotNull] ApplicationConfiguration sdkApplicationConfiguration)
    {
        sdkApplicationConfiguration.RequiresNotNull(nameof(sdkApplicationConfiguration));

        // Overrides are applied first, so any property they set that a later step also writes ends
        // up with the later value. An override path that fails stops the setup.
        var exception = ApplySdkApplicationConfigurationPropertyOverrides(sdkApplicationConfiguration, ClientServerEngineParameters.ConfigurationPropertyOverrides);
        if (exception != null)
            return exception;

        var effectiveApplicationManifest = EffectiveApplicationManifest;
        var parameters = ApplicationParameters;

        sdkApplicationConfiguration.SetRelaxedCertificateSearch(parameters.RelaxedCertificateSearch);
        sdkApplicationConfiguration.SetCertificateValidationOptions(CertificateValidationOptions.Default);

        effectiveApplicationManifest.ApplyToSdkApplicationConfigurationExceptSecurityConfiguration(sdkApplicationConfiguration);

        var sdkSecurityConfiguration = sdkApplicationConfiguration.SecurityConfiguration;
        exception = SetupSdkSecurityConfiguration(sdkApplicationConfiguration, sdkSecurityConfiguration);
        if (exception != null)
            return exception;

        // Created when missing, so the server setup hook always receives an object.
        sdkApplicationConfiguration.ServerConfiguration ??= new ServerConfiguration();
        exception = SetupSdkServerConfiguration(sdkApplicationConfiguration, sdkApplicationConfiguration.ServerConfiguration);
        if (exception != null)
            return exception;

        // SDK <-> application manifest cross-checks - match application name with certificate
        var sdkApplicationCertificatesEnumeration = sdkSecurityConfiguration.GetApplicationCertificates();
        // A mismatch is logged only when the manifest name equals neither the certificate's full
        // subject nor its common name. Name "App1" matches subject "CN=App1, O=Org" through the
        // common name, so nothing is logged.
        foreach (var sdkOwnCertificate in sdkApplicationCertificatesEnumeration)
        {
            var manifestApplicationName = effectiveApplicationManifest.ApplicationName;
            if (manifestApplicationName != sdkOwnCertificate.SubjectName)
            {
                var commonName = X500DistinguishedNameUtilities.FindCommonName(sdkOwnCertificate.SubjectName ?? "");
                if (manifestApplicationName != commonName)
                {
                    EventSource?.ApplicationConfigurationApplicationNameNotEqualToCertificateSubjectOrCommonName(
                        manifestApplicationName, sdkOwnCertificate.CertificateTypeString ?? "", sdkOwnCertificate.SubjectName ?? "");
                }
            }
        }

        // Validate the configuration
        exception = ValidateSdkApplicationConfiguration(sdkApplicationConfiguration);
        if (exception != null)
            return exception;

        EventSource?.ApplicationConfigurationParameters(sdkApplicationConfiguration.ProductUri ?? "");

        return null;
    }

    /// <summary>
    /// Derives the certificate types from the manifest's security policies. The type ids of all
    /// policies are unioned, so a type needed by two policies appears once; unsupported ids are
    /// dropped and the rest converted to SDK types and set on the configuration. The same ids then
    /// select the own certificate identifiers, which replace the application certificates.
    /// </summary>
    [CanBeNull]
    protected Exception RefreshSdkApplicationCertificatePack([NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] SecurityConfiguration sdkSecurityConfiguration)
    {
        sdkApplicationConfiguration.RequiresNotNull(nameof(sdkApplicationConfiguration));
        sdkSecurityConfiguration.RequiresNotNull(nameof(sdkSecurityConfiguration));

        var standardSecurityPolicyUriEnumeration = EffectiveApplicationManifest.SecurityPolicyUriStrings;
        var standardSecurityPolicyNodeIdHashSet = new HashSet<UANodeId>();
        foreach (var standardSecurityPolicyUri in standardSecurityPolicyUriEnumeration)
        {
            standardSecurityPolicyNodeIdHashSet.UnionWith(UACertificateUtilities.GetCertificateTypeIdSetForSecurityPolicy(standardSecurityPolicyUri));
        }
        var certificateTypeNodeIdEnumeration = standardSecurityPolicyNodeIdHashSet.Where(UACertificateUtilities.IsCertificateTypeIdSupported).ToList();
        var exception = UACertificateUtilities.ConvertCertificateTypeIdsToSdkCertificateTypes(certificateTypeNodeIdEnumeration, out var sdkCertificateTypeNodeIdCollection);
        if (exception != null)
            return exception;
        sdkApplicationConfiguration.SetCertificateTypes(sdkCertificateTypeNodeIdCollection);

        exception = UACertificateUtilities.GetOwnSdkCertificateIdentifierCollection(
            (name, action) => PerformSdkAction(UASdkCallType.Environment, name, action),
            sdkApplicationConfiguration, "", certificateTypeNodeIdEnumeration, ApplicationState, out var sdkCertificateIdentifierCollection)
            ;
        if (exception != null)
            return exception;

        sdkSecurityConfiguration.SetApplicationCertificates(sdkCertificateIdentifierCollection);

        return null;
    }

    [CanBeNull]
    protected virtual Exception SetupSdkSecurityConfiguration([NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] SecurityConfiguration sdkSecurityConfiguration)
    {
        sdkApplicationConfiguration.RequiresNotNull(nameof(sdkApplicationConfiguration));
        sdkSecurityConfiguration.RequiresNotNull(nameof(sdkSecurityConfiguration));

        sdkSecurityConfiguration.SuppressNonceValidationErrors = true;
        var certificateAcceptancePolicy = EngineParameters.CertificateAcceptancePolicy;

        EffectiveApplicationManifest.ApplyToSdkSecurityConfiguration(certificateAcceptancePolicy.GetSdkCertificateValidationOptions(), sdkSecurityConfiguration);

        sdkSecurityConfiguration.RejectSHA1SignedCertificates = !certificateAcceptancePolicy.AllowSha1SignedCertificates;
        // Clamped to the ushort range because the SDK property is ushort, so 100000 becomes 65535
        // instead of wrapping in the cast.
        sdkSecurityConfiguration.MinimumCertificateKeySize = (ushort)Math.Min(certificateAcceptancePolicy.MinimumCertificateKeySize, ushort.MaxValue);

        // Every trust list, for peers, issuers, HTTPS and users, has special folder names in its
        // store paths replaced before the certificate pack refresh.
        RelaxSdkCertificateTrustList(sdkSecurityConfiguration.TrustedIssuerCertificates);
        RelaxSdkCertificateTrustList(sdkSecurityConfiguration.TrustedPeerCertificates);
        RelaxSdkCertificateTrustList(sdkSecurityConfiguration.HttpsIssuerCertificates);
        RelaxSdkCertificateTrustList(sdkSecurityConfiguration.TrustedHttpsCertificates);
        RelaxSdkCertificateTrustList(sdkSecurityConfiguration.TrustedUserCertificates);
        RelaxSdkCertificateTrustList(sdkSecurityConfiguration.UserIssuerCertificates);

        var exception = RefreshSdkApplicationCertificatePack(sdkApplicationConfiguration, sdkSecurityConfiguration);
        if (exception != null)
            return exception;

        return null;
    }

    /// <summary>
    /// The base implementation only checks arguments. Overrides can fill the server part of the
    /// configuration, which SetupSdkApplicationConfiguration has already made non-null.
    /// </summary>
    [CanBeNull]
    protected virtual Exception SetupSdkServerConfiguration([NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] ServerConfiguration sdkServerConfiguration)
    {
        sdkApplicationConfiguration.RequiresNotNull(nameof(sdkApplicationConfiguration));
        sdkServerConfiguration.RequiresNotNull(nameof(sdkServerConfiguration));

        return null;
    }

    #endregion

    #region Internal Static Methods

    /// <summary>
    /// Rewrites each identifier's store path with the SDK's special-folder substitution and stores
    /// an empty path when the result is null. A null list and null identifiers are skipped.
    /// </summary>
    internal static void RelaxSdkCertificateTrustList(CertificateTrustList sdkCertificateTrustList)
    {
        sdkCertificateTrustList?.TrustedCertificates.ForEach(identifier =>
        {
            if (identifier != null)
                identifier.StorePath = Utils.ReplaceSpecialFolderNames(identifier.StorePath) ?? "";
        });
    }

    #endregion

    #region Private Static Methods

    /// <summary>
    /// Sets each value at its property path in the configuration object, treating a null path as
    /// empty. It stops at the first path that fails, leaving earlier overrides applied.
    /// </summary>
    [CanBeNull]
    [ThrowsNothing]
    private static Exception ApplySdkApplicationConfigurationPropertyOverrides([NotNull] ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull, ElementsCanBeNull] StringObjectDictionary configurationPropertyOverrides)
    {
        foreach (var (path, value) in configurationPropertyOverrides)
        {
            var exception = ArgumentLinkingUtilities.TrySetElement(path ?? "", false, true, sdkApplicationConfiguration, value);
            if (exception != null)
                return exception;
        }

        return null;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Only logs and never changes the configuration. A name that is not a valid common name is
    /// reported with its length and the check stops. Otherwise the name goes through
    /// MakeCommonNameValid, and a result that is not proper is reported.
    /// </summary>
    private void CheckSdkApplicationConfiguration([NotNull] ApplicationConfiguration sdkApplicationConfiguration)
    {
        var originalApplicationName = sdkApplicationConfiguration.ApplicationName ?? "";
        var x520ApplicationName = originalApplicationName;
        if (!X509CertificateUtilities.IsValidCommonName(x520ApplicationName))
        {
            EventSource?.ApplicationConfigurationApplicationNameNotAX520CommonName(x520ApplicationName, x520ApplicationName?.Length ?? 0);
            return;
        }

        var fixedApplicationName = X509CertificateUtilities.MakeCommonNameValid(x520ApplicationName);
#pragma warning disable CS0618
        var properApplicationName = X509CertificateUtilities.IsProperCommonName(fixedApplicationName);
#pragma warning restore CS0618
        if (!properApplicationName)
        {
            EventSource?.ApplicationConfigurationApplicationNameNotProper(fixedApplicationName, "\0#");
            return;
        }
    }

    [CanBeNull]
    private Exception ValidateSdkApplicationConfiguration([NotNull] ApplicationConfiguration sdkApplicationConfiguration)
    {
        // Runs the SDK's Validate for this engine's application type synchronously and records
        // that type in the call's diagnostic details.
        var exception = PerformSdkAction(UASdkCallType.Environment, "ApplicationConfiguration.Validate",
            diagnostics => diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "applicationType = {0}", SdkApplicationType),
            _ => { },
            () => sdkApplicationConfiguration.Validate(SdkApplicationType).Wait());
        if (exception != null)
        {
            exception.AddDetail("The error occurred while validating the (client or server) application configuration.");
            // For an access-denied inner exception on Windows, the detail adds the process
            // identity's logon name, which identifies the account that was refused.
            if (exception.InnerException is UnauthorizedAccessException && RuntimeInformationUtilities.OSPlatformIsWindows)
            {
                var windowsIdentity = WindowsIdentityUtilities.SafeGetCurrent();
                exception.AddDetail("The Windows logon name of the identity the process runs with is \"" + windowsIdentity?.SafeGetName() + "\".");
            }
            return exception;
        }

        return null;
    }

    #endregion
}
