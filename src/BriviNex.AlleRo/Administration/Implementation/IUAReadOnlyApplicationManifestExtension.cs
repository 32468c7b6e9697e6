using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Sdk.Extensions;


namespace BriviNex.EasyOpc.UA.Administration.Implementation
{
    /// <summary>
    /// Some useful methods related to UA application.
    /// </summary>
    internal static class IUAReadOnlyApplicationManifestExtension
    {
        /// <summary>
        /// Applies the current application manifest to the specified SDK application configuration, except for
        /// SDK security configuration.
        /// </summary>
        public static void ApplyToSdkApplicationConfigurationExceptSecurityConfiguration(
            [NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration)
        {
            // Copy application manifest information to SDK application configuration

            sdkApplicationConfiguration.ApplicationUri = readOnlyApplicationManifest.ApplicationUriString;

            // Identity fields are copied one by one; the security configuration is handled
            // separately by ApplyToSdkSecurityConfiguration.
            string applicationName = readOnlyApplicationManifest.ApplicationName;
            sdkApplicationConfiguration.ApplicationName = applicationName;
            #pragma warning disable 612 // Deprecated
            // ProductUri is deprecated in the SDK but is still set, so the manifest value reaches
            // the configuration.
            sdkApplicationConfiguration.ProductUri = readOnlyApplicationManifest.ProductUriString;
            #pragma warning restore 612
            sdkApplicationConfiguration.SetCountryName(
                readOnlyApplicationManifest.CountryName);
            sdkApplicationConfiguration.SetLocalityName(
                readOnlyApplicationManifest.LocalityName);
            sdkApplicationConfiguration.SetOrganizationName(
                readOnlyApplicationManifest.OrganizationName);
            sdkApplicationConfiguration.SetOrganizationalUnitName(
                readOnlyApplicationManifest.OrganizationalUnitName);
            sdkApplicationConfiguration.SetStateOrProvinceName(
                readOnlyApplicationManifest.StateOrProvinceName);

            // The base subject name is set here; ApplyToSdkSecurityConfiguration also writes the
            // same subject into each application certificate identifier.
            sdkApplicationConfiguration.SetCertificateBaseSubjectName(
                readOnlyApplicationManifest.InstanceCertificateSubject);

            // Only the own and trusted paths are set at this point; issuer, rejected and HTTPS
            // stores are set through the security configuration.
            sdkApplicationConfiguration.SetCertificateStorePath(
                readOnlyApplicationManifest.InstanceOwnStorePath);
            sdkApplicationConfiguration.SetTrustedPeersStorePath(
                readOnlyApplicationManifest.InstanceTrustedStorePath);

            // Update remaining directly
            readOnlyApplicationManifest.UpdateSdkApplicationConfiguration(sdkApplicationConfiguration);
        }

        /// <summary>
        /// Applies the current application manifest to the specified SDK security configuration.
        /// </summary>
        public static void ApplyToSdkSecurityConfiguration(
            [NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest,
            // ReSharper disable once IdentifierTypo
            CertificateValidationOptions sdkCertificateValidationOptions,
            [NotNull] SecurityConfiguration sdkSecurityConfiguration)
        {
            // Replace the certificate subject names by what is specified in the application manifest.
            CertificateIdentifierCollection applicationCertificates = sdkSecurityConfiguration.GetApplicationCertificates();
            // A configuration without application certificates is left as it is rather than given
            // new identifiers.
            if (applicationCertificates != null)
            {
                foreach (CertificateIdentifier certificateIdentifier in applicationCertificates)
                {
                    // Every application certificate gets the same subject from the manifest,
                    // whatever subject it had before.
                    certificateIdentifier.SubjectName = readOnlyApplicationManifest.InstanceCertificateSubject;
                }
            }

            // Inject certificate stores
            sdkSecurityConfiguration.TrustedIssuerCertificates ??= new CertificateTrustList();
            // Each trust list is created when null, so UpdateFrom always has a target; existing
            // lists are updated in place.
            sdkSecurityConfiguration.TrustedIssuerCertificates.UpdateFrom(
                readOnlyApplicationManifest.InstanceIssuerStorePath, sdkCertificateValidationOptions);

            sdkSecurityConfiguration.TrustedPeerCertificates ??= new CertificateTrustList();
            sdkSecurityConfiguration.TrustedPeerCertificates.UpdateFrom(
                readOnlyApplicationManifest.InstanceTrustedStorePath, sdkCertificateValidationOptions);
            // The rejected store is a plain store identifier, so it takes no validation options.
            sdkSecurityConfiguration.RejectedCertificateStore ??= new CertificateStoreIdentifier();
            sdkSecurityConfiguration.RejectedCertificateStore.UpdateFrom(
                readOnlyApplicationManifest.RejectedStorePath, CertificateValidationOptions.Default);

            sdkSecurityConfiguration.HttpsIssuerCertificates ??= new CertificateTrustList();
            sdkSecurityConfiguration.HttpsIssuerCertificates.UpdateFrom(
                readOnlyApplicationManifest.HttpsIssuerStorePath, sdkCertificateValidationOptions);

            sdkSecurityConfiguration.TrustedHttpsCertificates ??= new CertificateTrustList();
            #pragma warning disable 618 // Deprecated
            // The deprecation warning is suppressed only around this one call.
            sdkSecurityConfiguration.TrustedHttpsCertificates.UpdateFrom(
            #pragma warning restore 618
                readOnlyApplicationManifest.HttpsTrustedStorePath, sdkCertificateValidationOptions);
        }

        /// <summary>
        /// Returns a new instance of the <see cref="IUAReadOnlyApplicationManifest" /> interface that is backed by
        /// <paramref name="value"/>, overridden by the typed property values of
        /// <paramref name="readOnlyApplicationManifest"/>.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static IUAReadOnlyApplicationManifest DefaultTo(
            [NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest,
            [NotNull] IUAReadOnlyApplicationManifest value)
        {
            // Arguments are swapped on purpose: the argument is the base and this manifest
            // overrides it, so this manifest wins wherever it specifies a value.
            return value.OverrideBy(readOnlyApplicationManifest);
        }

        /// <summary>
        /// Returns a new instance of the <see cref="IUAReadOnlyApplicationManifest" /> interface that contains the
        /// same content as the current instance.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The <see cref="Memoize" /> method is recommended over the <see cref="Resolve" /> method because it provides
        /// a more light-weight result.
        /// </para>
        /// </remarks>
        [MustUseReturnValue]
        [NotNull]
        public static IUAReadOnlyApplicationManifest Memoize(
            [NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest)
        {
            // Makes a snapshot through the UAApplicationManifest constructor; this is the only
            // method here that checks for null before use.
            return new UAApplicationManifest(Check.PassThroughNonNull(readOnlyApplicationManifest, nameof(readOnlyApplicationManifest)));
        }

        /// <summary>
        /// Returns a new instance of the <see cref="IUAReadOnlyApplicationManifest" /> interface that is backed by
        /// the current instance, but using the values of the <c>other</c> instance for members that are different while the
        /// value in the current instance was unspecified.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static IUAReadOnlyApplicationManifest OverrideBy(
            [NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest,
            [NotNull] IUAReadOnlyApplicationManifest other)
        {
            return new UAOverridingApplicationManifest(readOnlyApplicationManifest, other);
        }

        /// <summary>
        /// Returns a new instance of the <see cref="IUAReadOnlyApplicationManifest" /> interface, with all properties
        /// fully resolved (not returning <c>null</c> from any of the typed properties).
        /// </summary>
        /// <remarks>
        /// <para>
        /// The <see cref="Memoize" /> method is recommended over the <see cref="Resolve" /> method because it provides
        /// a more light-weight result.
        /// </para>
        /// </remarks>
        [MustUseReturnValue]
        [NotNull]
        public static IUAReadOnlyApplicationManifest Resolve(
            [NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest)
        {
            return new UAResolvingApplicationManifest(readOnlyApplicationManifest);
        }

        /// <summary>
        /// Returns a new instance of the <see cref="IUAReadOnlyApplicationManifest" /> interface that is backed by
        /// the current instance, but the values security policies supported is restricted to the ones specified
        /// by the parameters.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static IUAReadOnlyApplicationManifest Restrict(
            [NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest,
            bool allowObsoleteSecurityPolicies,
            bool allowNoneSecurityPolicy,
            bool allowEccSecurityPolicies,
            bool allowRsaSecurityPolicies)
        {
            return new UARestrictingApplicationManifest(
                readOnlyApplicationManifest, allowObsoleteSecurityPolicies, allowNoneSecurityPolicy,
                allowEccSecurityPolicies, allowRsaSecurityPolicies
            );
        }

        /// <summary>
        /// Updates the corresponding values in the specified SDK application configuration.
        /// </summary>
        public static void UpdateSdkApplicationConfiguration(
            [NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration)
        {
            sdkApplicationConfiguration.ApplicationType = readOnlyApplicationManifest.ApplicationType.ToSdkApplicationType();
            // Each collection is wrapped in a new SDK StringCollection rather than handed over as
            // the manifest's own type.
            sdkApplicationConfiguration.SetDiscoveryUriStrings(new Opc.Ua.StringCollection(readOnlyApplicationManifest.DiscoveryUriStrings));
            sdkApplicationConfiguration.SetSecurityPolicyUriStrings(new Opc.Ua.StringCollection(readOnlyApplicationManifest.SecurityPolicyUriStrings));
            sdkApplicationConfiguration.SetServerCapabilities(new Opc.Ua.StringCollection(readOnlyApplicationManifest.ServerCapabilities));
        }
    }
}
