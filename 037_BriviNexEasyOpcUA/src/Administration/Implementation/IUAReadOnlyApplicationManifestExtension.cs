/*
 * Copies the settings of a read-only application manifest onto OPC UA SDK configuration objects,
 * and builds new manifests by wrapping existing ones.
 * ApplyToSdkApplicationConfigurationExceptSecurityConfiguration sets identity, subject-name parts
 * and store paths, then calls UpdateSdkApplicationConfiguration for the type, discovery URIs,
 * security policies and server capabilities. Security settings are applied separately by
 * ApplyToSdkSecurityConfiguration, which needs the SecurityConfiguration object and the caller's
 * validation options. The composition methods return wrapper manifests that leave the input
 * untouched.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Discovery.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Administration.Implementation
{
	internal static class IUAReadOnlyApplicationManifestExtension
	{
		/// <summary>
		/// Writes every non-security setting. UpdateSdkApplicationConfiguration runs last, so the
		/// type, URI and capability lists it sets replace any earlier values for those properties.
		/// </summary>
		public static void ApplyToSdkApplicationConfigurationExceptSecurityConfiguration(
			[NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest,
			[NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration)
		{
			sdkApplicationConfiguration.ApplicationUri = readOnlyApplicationManifest.ApplicationUriString;

			// Set the application name
			var sdkApplicationName = readOnlyApplicationManifest.ApplicationName;
			sdkApplicationConfiguration.ApplicationName = sdkApplicationName;

			// Set the subject-name-like information
			sdkApplicationConfiguration.ProductUri = readOnlyApplicationManifest.ProductUriString;
			// The subject-name parts go in one by one through the SDK extension setters, in the
			// same order as the manifest's properties.
			sdkApplicationConfiguration.SetCountryName(readOnlyApplicationManifest.CountryName);
			sdkApplicationConfiguration.SetLocalityName(readOnlyApplicationManifest.LocalityName);
			sdkApplicationConfiguration.SetOrganizationName(readOnlyApplicationManifest.OrganizationName);
			sdkApplicationConfiguration.SetOrganizationalUnitName(readOnlyApplicationManifest.OrganizationalUnitName);
			sdkApplicationConfiguration.SetStateOrProvinceName(readOnlyApplicationManifest.StateOrProvinceName);

			// Set "my" certificate subject
			sdkApplicationConfiguration.SetCertificateBaseSubjectName(readOnlyApplicationManifest.InstanceCertificateSubject);

			// Store paths
			sdkApplicationConfiguration.SetCertificateStorePath(readOnlyApplicationManifest.InstanceOwnStorePath);
			// InstanceTrustedStorePath is also the source of TrustedPeerCertificates in
			// ApplyToSdkSecurityConfiguration, so both configuration objects point at the same
			// trusted store.
			sdkApplicationConfiguration.SetTrustedPeersStorePath(readOnlyApplicationManifest.InstanceTrustedStorePath);

			// Update parts that are independent of the application configuration
			UpdateSdkApplicationConfiguration(readOnlyApplicationManifest, sdkApplicationConfiguration);
		}

		public static void ApplyToSdkSecurityConfiguration(
			[NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest,
			CertificateValidationOptions sdkCertificateValidationOptions,
			[NotNull] SecurityConfiguration sdkSecurityConfiguration)
		{
			// Update certificate subject in application certificate(s) - there could be different cerificate values
			// for RSA and ECC, so update all of them
			var sdkApplicationCertificates = sdkSecurityConfiguration.GetApplicationCertificates();
			// When GetApplicationCertificates returns null, no subject names are changed and the
			// method goes on to the trust lists.
			if (sdkApplicationCertificates != null)
			{
				foreach (var sdkCertificateIdentifier in sdkApplicationCertificates)
				{
					// Every identifier gets the same subject, whatever its key type.
					sdkCertificateIdentifier.SubjectName = readOnlyApplicationManifest.InstanceCertificateSubject;
				}
			}

			// Make sure the properties are initialized
			if (sdkSecurityConfiguration.TrustedIssuerCertificates == null)
				sdkSecurityConfiguration.TrustedIssuerCertificates = new CertificateTrustList();
			// Each missing list or store identifier is created first, so UpdateFrom always has an
			// object to fill.
			sdkSecurityConfiguration.TrustedIssuerCertificates.UpdateFrom(
				readOnlyApplicationManifest.InstanceIssuerStorePath, sdkCertificateValidationOptions);

			// Make sure the properties are initialized
			if (sdkSecurityConfiguration.TrustedPeerCertificates == null)
				sdkSecurityConfiguration.TrustedPeerCertificates = new CertificateTrustList();
			sdkSecurityConfiguration.TrustedPeerCertificates.UpdateFrom(
				readOnlyApplicationManifest.InstanceTrustedStorePath, sdkCertificateValidationOptions);

			// Make sure the properties are initialized
			if (sdkSecurityConfiguration.RejectedCertificateStore == null)
				sdkSecurityConfiguration.RejectedCertificateStore = new CertificateStoreIdentifier();
			// The rejected store is updated with CertificateValidationOptions.Default rather than
			// the caller's options, unlike the four trust lists.
			sdkSecurityConfiguration.RejectedCertificateStore.UpdateFrom(readOnlyApplicationManifest.RejectedStorePath,
				CertificateValidationOptions.Default);

			// Make sure the properties are initialized
			if (sdkSecurityConfiguration.HttpsIssuerCertificates == null)
				sdkSecurityConfiguration.HttpsIssuerCertificates = new CertificateTrustList();
			sdkSecurityConfiguration.HttpsIssuerCertificates.UpdateFrom(
				readOnlyApplicationManifest.HttpsIssuerStorePath, sdkCertificateValidationOptions);

			// Make sure the properties are initialized
			if (sdkSecurityConfiguration.TrustedHttpsCertificates == null)
				sdkSecurityConfiguration.TrustedHttpsCertificates = new CertificateTrustList();
			sdkSecurityConfiguration.TrustedHttpsCertificates.UpdateFrom(
				readOnlyApplicationManifest.HttpsTrustedStorePath, sdkCertificateValidationOptions);
		}

		/// <summary>
		/// Swaps the roles of the two manifests: a.DefaultTo(b) builds the same wrapper as
		/// b.OverrideBy(a).
		/// </summary>
		[MustUseReturnValue]
		[NotNull]
		public static IUAReadOnlyApplicationManifest DefaultTo([NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest,
			[NotNull] IUAReadOnlyApplicationManifest value) => value.OverrideBy(readOnlyApplicationManifest);

		/// <summary>
		/// Only this composition method passes its argument through Check.PassThroughNonNull; the
		/// others hand their arguments to the wrapper constructors unchecked.
		/// </summary>
		[MustUseReturnValue]
		[NotNull]
		public static IUAReadOnlyApplicationManifest Memoize([NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest) =>
			new UAApplicationManifest(Check.PassThroughNonNull(readOnlyApplicationManifest, nameof(readOnlyApplicationManifest)));

		[MustUseReturnValue]
		[NotNull]
		public static IUAReadOnlyApplicationManifest OverrideBy([NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest,
			[NotNull] IUAReadOnlyApplicationManifest other) => new UAOverridingApplicationManifest(readOnlyApplicationManifest, other);

		[MustUseReturnValue]
		[NotNull]
		public static IUAReadOnlyApplicationManifest Resolve([NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest) =>
			new UAResolvingApplicationManifest(readOnlyApplicationManifest);

		/// <summary>
		/// The three policy flags reach UARestrictingApplicationManifest in the order obsolete,
		/// ECC, RSA.
		/// </summary>
		[MustUseReturnValue]
		[NotNull]
		public static IUAReadOnlyApplicationManifest Restrict([NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest,
			bool allowObsoleteSecurityPolicies, bool allowEccSecurityPolicies, bool allowRsaSecurityPolicies) =>
			new UARestrictingApplicationManifest(readOnlyApplicationManifest, allowObsoleteSecurityPolicies, allowEccSecurityPolicies,
				allowRsaSecurityPolicies);

		/// <summary>
		/// Applies UA Application Information to SDK ApplicationConfiguration.
		/// </summary>
		/// <param name="readOnlyApplicationManifest">The object of this extension method.</param>
		/// <param name="sdkApplicationConfiguration">The SDK application configuration object in context.</param>
		public static void UpdateSdkApplicationConfiguration([NotNull] this IUAReadOnlyApplicationManifest readOnlyApplicationManifest,
			[NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration)
		{
			// Called last by ApplyToSdkApplicationConfigurationExceptSecurityConfiguration, and
			// can also be called on its own to refresh just these four settings.
			sdkApplicationConfiguration.ApplicationType = readOnlyApplicationManifest.ApplicationType.ToSdkApplicationType();

			// Each manifest sequence is copied into a new StringCollection before it is passed on,
			// so the SDK configuration holds its own collection instead of the manifest's.
			sdkApplicationConfiguration.SetDiscoveryUriStrings(new StringCollection(readOnlyApplicationManifest.DiscoveryUriStrings));

			sdkApplicationConfiguration.SetSecurityPolicyUriStrings(new StringCollection(readOnlyApplicationManifest.SecurityPolicyUriStrings));

			sdkApplicationConfiguration.SetServerCapabilities(new StringCollection(readOnlyApplicationManifest.ServerCapabilities));
		}
	}
}
