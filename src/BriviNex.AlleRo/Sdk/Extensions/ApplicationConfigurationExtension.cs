using System;
using System.Collections.Generic;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// <see cref="ApplicationConfiguration"/> extension methods.
    /// </summary>
    internal static class ApplicationConfigurationExtension
    {
        /// <summary>
        /// Property key prefix.
        /// </summary>
        private const string PropertyKeyPrefix = "{7BBE12A5-670C-4A16-98C5-BC3F847C94F5}.";

        /// <summary>
        /// Property key.
        /// </summary>
        private const string CertificateBaseSubjectNamePropertyKey =
            PropertyKeyPrefix + "CertificateBaseSubjectName";
        /// <summary>
        /// The remaining keys share the same prefix so that every entry this class stores in the
        /// Properties dictionary sits in its own namespace and cannot collide with keys placed
        /// there by other code.
        /// </summary>
        private const string CertificateStorePathPropertyKey =
            PropertyKeyPrefix + "CertificateStorePath";
        private const string CertificateTypesPropertyKey =
            PropertyKeyPrefix + "CertificateTypes";
        private const string CertificateValidationOptionsPropertyKey =
            PropertyKeyPrefix + "CertificateValidationOptions";
        private const string CountryNamePropertyKey =
            PropertyKeyPrefix + "CountryName";
        private const string DiscoveryUriStringsPropertyKey =
            PropertyKeyPrefix + "DiscoveryUriStrings";
        private const string LocalityNamePropertyKey =
            PropertyKeyPrefix + "LocalityName";
        private const string OrganizationNamePropertyKey =
            PropertyKeyPrefix + "OrganizationName";
        private const string OrganizationalUnitNamePropertyKey =
            PropertyKeyPrefix + "OrganizationalUnitName";
        private const string RelaxedCertificateSearchPropertyKey =
            PropertyKeyPrefix + "RelaxedCertificateSearch";
        private const string SecurityPolicyUriStringsPropertyKey =
            PropertyKeyPrefix + "SecurityPolicyUriStrings";
        private const string ServerCapabilitiesPropertyKey =
            PropertyKeyPrefix + "ServerCapabilities";
        private const string StateOrProvinceNamePropertyKey =
            PropertyKeyPrefix + "StateOrProvinceName";
        private const string TrustedPeersStorePathPropertyKey =
            PropertyKeyPrefix + "TrustedPeersStorePath";

        /// <summary>
        /// Field info.
        /// </summary>
        [NotNull]
        private static readonly FieldInfo m_telemetryFieldInfo = typeof(ApplicationConfiguration).GetRequiredField("m_telemetry",
            BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Gets the certificate base subject name associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <returns>Certificate base subject name.</returns>
        [NotNull]
        public static string GetCertificateBaseSubjectName([NotNull] this ApplicationConfiguration applicationConfiguration)
        {
            // Find returns null when the key is absent; a missing or wrongly typed entry reads as
            // an empty string rather than null, so callers never need a null check.
            return applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties.Find(CertificateBaseSubjectNamePropertyKey) as string ?? "";
        }

        /// <summary>
        /// Sets the certificate base subject name associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetCertificateBaseSubjectName([NotNull] this ApplicationConfiguration applicationConfiguration,
            [NotNull] string value)
        {
            // Stores the value under a prefixed key in the configuration's Properties dictionary;
            // setting it again replaces the earlier value, and a null value throws before anything
            // is written.
            applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties[CertificateBaseSubjectNamePropertyKey] = value.PassThroughNonNull(nameof(value));
        }

        /// <summary>
        /// Gets the certificate store path associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <returns>Certificate store path.</returns>
        [NotNull]
        public static string GetCertificateStorePath([NotNull] this ApplicationConfiguration applicationConfiguration)
        {
            // Falls back to an empty string when nothing was stored, so an empty path and an unset
            // path look the same to callers.
            return applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties.Find(CertificateStorePathPropertyKey) as string ?? "";
        }

        /// <summary>
        /// Sets the certificate store path associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetCertificateStorePath([NotNull] this ApplicationConfiguration applicationConfiguration,
            [NotNull] string value)
        {
            applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties[CertificateStorePathPropertyKey] = value.PassThroughNonNull(nameof(value));
        }
        /// <summary>
        /// Gets the certificate types associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <returns>Certificate types.</returns>
        [NotNull, ItemNotNull]
        public static NodeIdCollection GetCertificateTypes([NotNull] this ApplicationConfiguration applicationConfiguration)
        {
            // When the entry is absent, a new empty collection is returned on each call, so adding
            // items to that result does not store them; call the setter to persist.
            return applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties.Find(CertificateTypesPropertyKey) as NodeIdCollection
                ?? [];
        }

        /// <summary>
        /// Sets the certificate types associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetCertificateTypes([NotNull] this ApplicationConfiguration applicationConfiguration,
            [NotNull, ItemNotNull] NodeIdCollection value)
        {
            // The collection is stored by reference, so later changes to it made by the caller are
            // seen by subsequent reads.
            applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties[CertificateTypesPropertyKey] = value.PassThroughNonNull(nameof(value));
        }
        /// <summary>
        /// Gets the certificate validation options associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <returns>Certificate validation options.</returns>
        public static CertificateValidationOptions GetCertificateValidationOptions([NotNull] this ApplicationConfiguration applicationConfiguration)
        {
            // The "as" cast to a nullable enum yields null for a missing or differently typed
            // entry, and GetValueOrDefault then gives the enum's zero value.
            return (applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties.Find(CertificateValidationOptionsPropertyKey)
                as CertificateValidationOptions?).GetValueOrDefault();
        }

        /// <summary>
        /// Sets the certificate validation options associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetCertificateValidationOptions([NotNull] this ApplicationConfiguration applicationConfiguration,
            CertificateValidationOptions value)
        {
            // A value type is boxed into the dictionary; the getter relies on it being stored as
            // exactly this enum type.
            applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties[CertificateValidationOptionsPropertyKey] = value;
        }

        /// <summary>
        /// Gets the country name associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <returns>Country name.</returns>
        [NotNull]
        public static string GetCountryName([NotNull] this ApplicationConfiguration applicationConfiguration)
        {
            // Missing entries read as an empty string, so an empty value and an unset value look
            // the same to callers.
            return applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties.Find(CountryNamePropertyKey) as string ?? "";
        }

        /// <summary>
        /// Sets the country name associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetCountryName([NotNull] this ApplicationConfiguration applicationConfiguration,
            [NotNull] string value)
        {
            applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties[CountryNamePropertyKey] = value.PassThroughNonNull(nameof(value));
        }

        /// <summary>
        /// Gets the discovery Uri strings associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <returns>Discovery Uri strings.</returns>
        [NotNull, ItemNotNull]
        public static StringCollection GetDiscoveryUriStrings([NotNull] this ApplicationConfiguration applicationConfiguration)
        {
            // A missing entry yields a fresh empty collection each time; mutating it does not
            // change the configuration.
            return applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties.Find(DiscoveryUriStringsPropertyKey) as StringCollection
                ?? [];
        }

        /// <summary>
        /// Sets the discovery Uri strings associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetDiscoveryUriStrings([NotNull] this ApplicationConfiguration applicationConfiguration,
            [NotNull, ItemNotNull] StringCollection value)
        {
            // Stored by reference; the caller's later edits to the collection remain visible
            // through the getter.
            applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties[DiscoveryUriStringsPropertyKey] = value.PassThroughNonNull(nameof(value));
        }

        /// <summary>
        /// Gets the locality name associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <returns>Locality name.</returns>
        [NotNull]
        public static string GetLocalityName([NotNull] this ApplicationConfiguration applicationConfiguration)
        {
            // An empty string stands for "not set" here as well.
            return applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties.Find(LocalityNamePropertyKey) as string ?? "";
        }

        /// <summary>
        /// Sets the locality name associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetLocalityName([NotNull] this ApplicationConfiguration applicationConfiguration,
            [NotNull] string value)
        {
            applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties[LocalityNamePropertyKey] = value.PassThroughNonNull(nameof(value));
        }

        /// <summary>
        /// Gets the organization name associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <returns>Organization name.</returns>
        [NotNull]
        public static string GetOrganizationName([NotNull] this ApplicationConfiguration applicationConfiguration)
        {
            // An empty string stands for "not set" here as well.
            return applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties.Find(OrganizationNamePropertyKey) as string ?? "";
        }

        /// <summary>
        /// Sets the organization name associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetOrganizationName([NotNull] this ApplicationConfiguration applicationConfiguration,
            [NotNull] string value)
        {
            applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties[OrganizationNamePropertyKey] = value.PassThroughNonNull(nameof(value));
        }

        /// <summary>
        /// Gets the organizational unit name associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <returns>Organizational unit name.</returns>
        [NotNull]
        public static string GetOrganizationalUnitName([NotNull] this ApplicationConfiguration applicationConfiguration)
        {
            // An empty string stands for "not set" here as well.
            return applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties.Find(OrganizationalUnitNamePropertyKey) as string ?? "";
        }

        /// <summary>
        /// Sets the organizational unit name associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetOrganizationalUnitName([NotNull] this ApplicationConfiguration applicationConfiguration,
            [NotNull] string value)
        {
            applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties[OrganizationalUnitNamePropertyKey] = value.PassThroughNonNull(nameof(value));
        }

        /// <summary>
        /// Gets the relaxed certificate search associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <returns>Relaxed certificate search.</returns>
        public static bool GetRelaxedCertificateSearch([NotNull] this ApplicationConfiguration applicationConfiguration)
        {
            // The nullable cast turns both a missing key and a non-bool entry into null.
            var result = applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties.Find(RelaxedCertificateSearchPropertyKey) as bool?;
            // An unset or non-bool entry counts as false, so the relaxed search is off unless it
            // was explicitly set to true.
            return (result.HasValue && result.Value);
        }

        /// <summary>
        /// Sets the relaxed certificate search associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetRelaxedCertificateSearch([NotNull] this ApplicationConfiguration applicationConfiguration,
            bool value)
        {
            applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties[RelaxedCertificateSearchPropertyKey] = value;
        }

        /// <summary>
        /// Gets the security policy Uri strings associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <returns>Security policy Uri strings.</returns>
        [NotNull, ItemNotNull]
        public static StringCollection GetSecurityPolicyUriStrings([NotNull] this ApplicationConfiguration applicationConfiguration)
        {
            // A missing entry yields a fresh empty collection that is not stored back.
            return applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties.Find(SecurityPolicyUriStringsPropertyKey) as StringCollection
                ?? [];
        }

        /// <summary>
        /// Sets the security policy Uri strings associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetSecurityPolicyUriStrings([NotNull] this ApplicationConfiguration applicationConfiguration,
            [NotNull, ItemNotNull] StringCollection value)
        {
            applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties[SecurityPolicyUriStringsPropertyKey] = value.PassThroughNonNull(nameof(value));
        }

        /// <summary>
        /// Gets the server capabilities associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <returns>Server capabilities.</returns>
        [NotNull, ItemNotNull]
        public static StringCollection GetServerCapabilities([NotNull] this ApplicationConfiguration applicationConfiguration)
        {
            // A missing entry yields a fresh empty collection that is not stored back.
            return applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties.Find(ServerCapabilitiesPropertyKey) as StringCollection
                ?? [];
        }

        /// <summary>
        /// Sets the server capabilities associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetServerCapabilities([NotNull] this ApplicationConfiguration applicationConfiguration,
            [NotNull, ItemNotNull] StringCollection value)
        {
            applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties[ServerCapabilitiesPropertyKey] = value.PassThroughNonNull(nameof(value));
        }
        /// <summary>
        /// Gets the state or province name associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <returns>State or province name.</returns>
        [NotNull]
        public static string GetStateOrProvinceName([NotNull] this ApplicationConfiguration applicationConfiguration)
        {
            // An empty string stands for "not set" here as well.
            return applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties.Find(StateOrProvinceNamePropertyKey) as string ?? "";
        }

        /// <summary>
        /// Sets the state or province name associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetStateOrProvinceName([NotNull] this ApplicationConfiguration applicationConfiguration,
            [NotNull] string value)
        {
            applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties[StateOrProvinceNamePropertyKey] = value.PassThroughNonNull(nameof(value));
        }

        /// <summary>
        /// Sets the telemetry associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetTelemetry([NotNull] this ApplicationConfiguration applicationConfiguration,
            [CanBeNull] ITelemetryContext value)
        {
            // Writes the non-public instance field through reflection because the type offers no
            // public way to set it; null is passed through and clears the field.
            m_telemetryFieldInfo.SetValue(applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)), value);
        }

        /// <summary>
        /// Gets the trusted peers store path associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <returns>Trusted peers store path.</returns>
        [NotNull]
        public static string GetTrustedPeersStorePath([NotNull] this ApplicationConfiguration applicationConfiguration)
        {
            // An empty string stands for "not set" here as well.
            return applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties.Find(TrustedPeersStorePathPropertyKey) as string ?? "";
        }

        /// <summary>
        /// Sets the trusted peers store path associated with the given object.
        /// </summary>
        /// <param name="applicationConfiguration">The object.</param>
        /// <param name="value">The value to set.</param>
        public static void SetTrustedPeersStorePath([NotNull] this ApplicationConfiguration applicationConfiguration,
            [NotNull] string value)
        {
            applicationConfiguration.PassThroughNonNull(nameof(applicationConfiguration)).Properties[TrustedPeersStorePathPropertyKey] = value.PassThroughNonNull(nameof(value));
        }
    }
}
