using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Security.Certificates;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// Provides utilities for UA certificates.
/// </summary>
[PublicAPI]
[CLSCompliant(false)]
[ComVisible(false)]
public static class UACertificateUtilities
{
    #region Private Constants

    /// <summary>
    /// Together with the postfix, this encloses the sub-Id at the end of a common name, as in "Base
    /// ((sub))". FormatCommonName writes this shape and ParseCommonName reads it back, so both
    /// constants must stay in step.
    /// </summary>
    private const string CertificateSubIdPrefix = "((";
    private const string CertificateSubIdPostfix = "))";

    #endregion

    #region Public Methods

    /// <summary>
    /// Gets the set of standard certification type ids that are supported for the specified security policy style.
    /// </summary>
    /// <param name="securityPolicyUriString">The security policy URI.</param>
    /// <returns>
    /// The set of certificate type ids.
    /// </returns>
#pragma warning disable CA1707 // Identifiers should not contain underscores
    [NotNull]
    [ItemNotNull]
    public static ISet<UANodeId> GetCertificateTypeIdSetForSecurityPolicy([NotNull] string securityPolicyUriString)
#pragma warning restore CA1707 // Identifiers should not contain underscores
    {
        Always.RequiresNotNull(securityPolicyUriString);

        // Several SDK types can map to one UA node id, and the set removes the duplicates. The
        // order it returns in is the order SelectOwnSdkCertificateIdentifier tries the types.
        return new HashSet<UANodeId>(CertificateIdentifier.MapSecurityPolicyToCertificateTypes(securityPolicyUriString).Select(ConvertSdkCertificateTypeToCertificateTypeId));
    }

    /// <summary>
    /// Determines whether the specified certificate type id is supported.
    /// </summary>
    /// <param name="certificateTypeId">The certificate type id.</param>
    /// <returns>
    /// A Boolean value that indicates whether the specified certificate type id is supported.
    /// </returns>
#pragma warning disable CA1707 // Identifiers should not contain underscores
    public static bool IsCertificateTypeIdSupported([NotNull] UANodeId certificateTypeId)
#pragma warning restore CA1707 // Identifiers should not contain underscores
    {
        Always.RequiresNotNull(certificateTypeId);

        // A conversion failure is not passed on here. It only makes the answer false, so callers
        // cannot tell an id that fails to convert from a known but unsupported type.
        var error = ConvertCertificateTypeIdToSdkCertificateType(certificateTypeId, out var sdkCertificateType);
        if (error != null)
        {
            return false;
        }

        if (!Utils.IsSupportedCertificateType(sdkCertificateType))
        {
            return false;
        }

        return true;
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Converts the collection of certificate type IDs to a collection of SDK certificate types.
    /// </summary>
    /// <param name="certificateTypeIds">The certificate type ids.</param>
    /// <param name="sdkCertificateTypes">The SDK certificate type.</param>
    /// <returns>
    /// The error code that reports an error or <see langword="null"/> if no error occurred.
    /// </returns>
    [CanBeNull]
    internal static Exception ConvertCertificateTypeIdsToSdkCertificateTypes([NotNull] [ItemNotNull] IEnumerable<UANodeId> certificateTypeIds, [CanBeNull] [ItemNotNull] out NodeIdCollection sdkCertificateTypes)
    {
        // The collection is created before the loop. On an early error the caller still receives a
        // non-null collection, partly filled with the types converted before the failing one.
        sdkCertificateTypes = new NodeIdCollection();
        foreach (var elem in certificateTypeIds)
        {
            var error = ConvertCertificateTypeIdToSdkCertificateType(elem, out var sdkCertifcateType);
            if (error != null)
            {
                // The first id that fails to convert stops the loop. The remaining ids are never
                // looked at.
                return error;
            }

            sdkCertificateTypes.Add(sdkCertifcateType);
        }

        return null;
    }

    /// <summary>
    /// Converts the certificate type ID to a SDK certificate type.
    /// </summary>
    /// <param name="certificateTypeId">The certificate type id.</param>
    /// <param name="sdkCertificateType">Receives the SDK node ID of the certificate type.</param>
    /// <returns>
    /// The error code that reports an error or <see langword="null"/> if no error occurred.
    /// </returns>
    [CanBeNull]
    internal static Exception ConvertCertificateTypeIdToSdkCertificateType([NotNull] UANodeId certificateTypeId, [CanBeNull] out NodeId sdkCertificateType)
    {
        // Only standard-namespace ids convert. Any other namespace comes back from the UAConverter
        // call as an error, which is wrapped below.
        var error = UAConverter.MakeStandardSdkNodeId(certificateTypeId, out sdkCertificateType);
        if (error != null)
        {
            return new CustomException("Error converting OPC UA certificate type Id to SDK certificate type.", error).
                SetErrorId("BriviNex.{78CDB344}");
        }

        return null;
    }

    /// <summary>
    /// Converts the SDK certificate type to a certificate type ID.
    /// </summary>
    /// <param name="sdkCertificateType">Type of the SDK certificate.</param>
    /// <returns>
    /// The ID of the certificate type.
    /// </returns>
    [NotNull]
    internal static UANodeId ConvertSdkCertificateTypeToCertificateTypeId([CanBeNull] NodeId sdkCertificateType)
    {
        // The identifier alone is carried over and always placed in the standard namespace. A null
        // SDK type maps to UANodeId.Null, which GetExactSdkCertificateIdentifier later turns into
        // the RSA SHA-256 default.
        return sdkCertificateType != null ? UANodeId.CreateStandard(sdkCertificateType.Identifier) : UANodeId.Null;
    }

    /// <summary>
    /// Finds the SDK certificate for an OPC UA application, given the certificate specification.
    /// </summary>
    /// <param name="performActionFunction">The function to invoke when executing the SDK action.</param>
    /// <param name="sdkApplicationConfiguration">The SDK application configuration.</param>
    /// <param name="certificateSubId">The certificate sub-Id.</param>
    /// <param name="certificateTypeId">The certificate type id.</param>
    /// <param name="needPrivateKey">If set to <see langword="true"/>, requests a certificate with accessible private key. This is <see langword="true"/> for server certificates,
    /// but can be <see langword="false"/> for client certificates, as the client just needs to pass the certificate.</param>
    /// <param name="privateKeyPassword">The password to use for private key, or <see langword="null"/> to use the one configured in the application configuration.</param>
    /// <param name="applicationState">The application state structure using which to read data, or <see langword="null"/> to read from the OPC UA application instance provider itself.</param>
    /// <param name="x509Certificate2">Receives the requested certifiacate, or <see langword="null"/> if none found.</param>
    /// <returns>
    /// The error code that reports an error or <see langword="null"/> if no error occurred.
    /// </returns>
    [CanBeNull]
    internal static Exception FindOwnCertificate([NotNull] Func<string, Action, Exception> performActionFunction, [NotNull] ApplicationConfiguration sdkApplicationConfiguration, [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, bool needPrivateKey, [NotNull] string privateKeyPassword, [CanBeNull] UAApplicationState applicationState, [CanBeNull] out X509Certificate2 x509Certificate2)
    {
        // The out value is cleared first, so it stays null on every error path.
        x509Certificate2 = null;

        var error = GetOwnSdkCertificateIdentifier(performActionFunction, sdkApplicationConfiguration, certificateSubId, certificateTypeId, applicationState, out var sdkCertificateIdentifier);
        if (error != null)
        {
            return error;
        }

        // The password provider is built from the identifier finally chosen, which may be the
        // relaxed one, so that the password attaches to the certificate actually searched for.
        var sdkCertificatePasswordProvider = GetSingleCertificatePasswordProvider(sdkCertificateIdentifier, privateKeyPassword);

        // Finding no certificate is not an error. In that case this returns null with a null
        // certificate, and callers must check both.
        error = SdkCertificateIdentifierFind(performActionFunction, sdkCertificateIdentifier, needPrivateKey, sdkCertificatePasswordProvider, out var tempCertificate);
        if (error != null)
        {
            return error;
        }

        x509Certificate2 = tempCertificate;

        return null;
    }

    /// <summary>
    /// Gets the subject name constructed from the application certificate's subject name.
    /// </summary>
    /// <param name="sdkApplicationConfiguration">The <see cref="ApplicationConfiguration">SDK application configuration object</see>.</param>
    /// <param name="certificateSubId">The certificate sub-Id.</param>
    /// <param name="certificateRequestedSubjectName">Receives the X.500 subject name of the certificate.</param>
    /// <returns>
    /// The error code that reports an error or <see langword="null"/> if no error occurred.
    /// </returns>
    [CanBeNull]
    internal static Exception GetCertificateRequestedSubjectName([NotNull] ApplicationConfiguration sdkApplicationConfiguration, [NotNull] string certificateSubId, [CanBeNull] out string certificateRequestedSubjectName)
    {
        certificateRequestedSubjectName = null;

        var baseSubjectName = sdkApplicationConfiguration.GetCertificateBaseSubjectName();
        // An empty base name is rejected because the sub-Id would otherwise be merged into a
        // subject with no distinguishing elements.
        if (string.IsNullOrEmpty(baseSubjectName))
        {
            return new CustomException("The OPC UA application certificate base subject name must not be empty.").
                SetErrorId("BriviNex.{C27F2AA2}");
        }

        // Only the CN element changes here. For example, base "CN=App, O=Org" with sub-Id "x"
        // becomes "CN=App ((x)), O=Org".
        certificateRequestedSubjectName = FormatSubjectName(baseSubjectName, certificateSubId);

        return null;
    }

    /// <summary>
    /// Gets the certificate's subject name.
    /// </summary>
    /// <param name="sdkApplicationConfiguration">The (SDK) application configuration.</param>
    /// <param name="certificateSubId">The certificate relative Id.</param>
    /// <param name="applicationState">The application state structure using which to read data, or <see langword="null"/> to read from the OPC UA application instance provider itself.</param>
    /// <param name="certificateSubjectName">Receives the certificate subject name.</param>
    /// <returns>
    /// The error code that reports an error or <see langword="null"/> if no error occurred.
    /// </returns>
    [CanBeNull]
    internal static Exception GetExactCertificateSubjectName([NotNull] ApplicationConfiguration sdkApplicationConfiguration, [NotNull] string certificateSubId, [CanBeNull] UAApplicationState applicationState, [CanBeNull] out string certificateSubjectName)
    {
        if (applicationState != null)
        {
            // A subject name stored in the application state wins over the one computed from the
            // configuration. If the lookup fails, the computed name is used instead.
            if (applicationState.TryGetCertificateSubjectName(certificateSubId, out certificateSubjectName))
            {
                return null;
            }
        }

        return GetCertificateRequestedSubjectName(sdkApplicationConfiguration, certificateSubId, out certificateSubjectName);
    }

    /// <summary>
    /// Gets the store path of the only application certificate defined in the (SDK) application configuration, if there is only one.
    /// </summary>
    /// <param name="sdkApplicationConfiguration">The (SDK) application configuration.</param>
    /// <param name="storePath">Receives the single store path.</param>
    /// <returns>
    /// The error code that reports an error or <see langword="null"/> if no error occurred.
    /// </returns>
    [CanBeNull]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    internal static Exception GetSingleSdkApplicationCertificateStorePath([NotNull] ApplicationConfiguration sdkApplicationConfiguration, [CanBeNull] out string storePath)
    {
        // A configured store path takes priority. Only a null path falls through to the
        // per-certificate identifiers, and an empty string is returned as it is.
        storePath = sdkApplicationConfiguration.GetCertificateStorePath();
        if (storePath != null)
        {
            return null;
        }

        var sdkCertificateIdentifierCollection = sdkApplicationConfiguration.SecurityConfiguration.GetApplicationCertificates();
        // The null-conditional check catches a zero count only. A null collection passes this test
        // and then fails at the indexer below.
        if (sdkCertificateIdentifierCollection?.Count == 0)
        {
            return new CustomException("Cannot determine single OPC UA application certificate store path, because there are no application certificate identifiers defined in the security configuration.").
                SetErrorId("BriviNex.{1B92C16E}");
        }

        // A single identifier, or several that share one path (which may be null), gives success.
        // Any difference between them is an error.
        storePath = sdkCertificateIdentifierCollection![0]?.StorePath;
        // Each entry is compared with the first using ordinal string inequality, so paths that
        // differ only in case count as different.
        for (var index = 1; index < sdkCertificateIdentifierCollection.Count; index++)
        {
            if (sdkCertificateIdentifierCollection[index]?.StorePath != storePath)
            {
                return new CustomException("Cannot determine single OPC UA application certificate store path, because the application certificate identifiers in the security configuration specify different store paths.").
                    SetErrorId("BriviNex.{DF55A1A3}");
            }
        }

        return null;
    }

    /// <summary>
    /// Gets the subject name of the only application certificate defined in the (SDK) application configuration, if there is only one.
    /// </summary>
    /// <param name="sdkApplicationConfiguration">The (SDK) application configuration.</param>
    /// <param name="subjectName">Receives the single subject name.</param>
    /// <returns>
    /// The error code that reports an error or <see langword="null"/> if no error occurred.
    /// </returns>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [CanBeNull]
    internal static Exception GetSingleSdkApplicationCertificateSubjectName([NotNull] ApplicationConfiguration sdkApplicationConfiguration, [CanBeNull] out string subjectName)
    {
        // A configured base subject name takes priority, as with the store path. Only null falls
        // through to the per-certificate identifiers.
        subjectName = sdkApplicationConfiguration.GetCertificateBaseSubjectName();
        if (subjectName != null)
        {
            return null;
        }

        var sdkCertificateIdentifierCollection = sdkApplicationConfiguration.SecurityConfiguration.GetApplicationCertificates();
        // This mirrors the store path check. A null collection is not caught here and fails at the
        // indexer below.
        if (sdkCertificateIdentifierCollection?.Count == 0)
        {
            return new CustomException("Cannot determine single OPC UA application certificate subject name, because there are no application certificate identifiers defined in the security configuration.").
                SetErrorId("BriviNex.{2BFE5F98}");
        }

        subjectName = sdkCertificateIdentifierCollection![0]?.SubjectName;
        for (var index = 1; index < sdkCertificateIdentifierCollection.Count; index++)
        {
            if (sdkCertificateIdentifierCollection[index]?.SubjectName != subjectName)
            {
                return new CustomException("Cannot determine single OPC UA application certificate subject name, because the application certificate identifiers in the security configuration specify different subject names.").
                    SetErrorId("BriviNex.{8C5AA3D1}");
            }
        }

        return null;
    }

    /// <summary>
    /// Gets the SDK certificate identifier for an OPC UA own instance certificate.
    /// This tries to locate the certificate in the store by the requested certificate type otherwise, it tries other compatible types as well.
    /// </summary>
    /// <param name="performActionFunction">The function to invoke when executing the SDK action.</param>
    /// <param name="sdkApplicationConfiguration">The (SDK) application configuration.</param>
    /// <param name="certificateSubId">The certificate relative Id.</param>
    /// <param name="certificateTypeId">The certificate type id.</param>
    /// <param name="applicationState">The application state structure using which to read data, or <see langword="null"/> to read from the OPC UA application instance provider itself.</param>
    /// <param name="sdkOwnCertificateIdentifier">Receives the certificate identifier.</param>
    /// <returns>
    /// The error code that reports an error or <see langword="null"/> if no error occurred.
    /// </returns>
    [CanBeNull]
    internal static Exception GetOwnSdkCertificateIdentifier([NotNull] Func<string, Action, Exception> performActionFunction, [NotNull] ApplicationConfiguration sdkApplicationConfiguration, [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, [CanBeNull] UAApplicationState applicationState, [CanBeNull] out CertificateIdentifier sdkOwnCertificateIdentifier)
    {
        var error = GetExactSdkCertificateIdentifier(sdkApplicationConfiguration, certificateSubId, certificateTypeId, applicationState, out sdkOwnCertificateIdentifier);
        if (error != null)
        {
            return error;
        }

        // A thumbprint makes the subject and type irrelevant to matching, so relaxed searching
        // could not find anything different.
        if (!string.IsNullOrEmpty(sdkOwnCertificateIdentifier.Thumbprint))
        {
            // If thumbprint is specified, we don't need to check anything else, because the certificate matching will only match the thumbprint.
            return null;
        }

        // Without relaxed search, the exact identifier is returned even if no certificate exists
        // for it.
        if (!sdkApplicationConfiguration.GetRelaxedCertificateSearch())
        {
            return null;
        }

        // First, try the exact certificate.
        error = SdkCertificateIdentifierFind(performActionFunction, sdkOwnCertificateIdentifier, false, null, out var x509Certificate2);
        // An exact match that succeeds keeps the identifier. A lookup error is deliberately
        // treated the same as not found, and the relaxed search is attempted.
        if (error == null && x509Certificate2 != null)
        {
            return null;
        }

        // Try "relaxing" the certificate type.
        error = GetExactSdkCertificateIdentifier(sdkApplicationConfiguration, certificateSubId, certificateTypeId, applicationState, out var tempCertificateIdentifier);
        if (error != null)
        {
            // From here on, every failure falls back silently to the exact identifier and returns
            // success. Only errors from the first exact construction are ever reported.
            return null;
        }

        error = SdkCertificateIdentifierFindByCommonNameAndCertificateType(performActionFunction, tempCertificateIdentifier, out x509Certificate2);
        if (error != null)
        {
            return null;
        }

        if (x509Certificate2 == null)
        {
            return null;
        }

        // The identifier is replaced only when the search by common name and certificate type
        // actually returned a certificate.
        sdkOwnCertificateIdentifier = tempCertificateIdentifier;

        return null;
    }

    /// <summary>
    /// Gets the SDK certificate identifiers for an OPC UA own instance certificate, one for each of the specified certificate types.
    /// This tries to locate the certificate in the store by the requested certificate type otherwise, it tries other compatible types as well.
    /// </summary>
    /// <param name="performActionFunction">The function to invoke when executing the SDK action.</param>
    /// <param name="sdkApplicationConfiguration">The (SDK) application configuration.</param>
    /// <param name="certificateSubId">The certificate relative Id.</param>
    /// <param name="certificateTypeIdList">The certificate type id list.</param>
    /// <param name="applicationState">The application state structure using which to read data, or <see langword="null"/> to read from the OPC UA application instance provider itself.</param>
    /// <param name="sdkOwnCertificateIdentifierCollection">Receives the certificate identifier collection.</param>
    /// <returns>
    /// The error code that reports an error or <see langword="null"/> if no error occurred.
    /// </returns>
    [CanBeNull]
    internal static Exception GetOwnSdkCertificateIdentifierCollection([NotNull] Func<string, Action, Exception> performActionFunction, [NotNull] ApplicationConfiguration sdkApplicationConfiguration, [NotNull] string certificateSubId, [NotNull] [ItemNotNull] IReadOnlyList<UANodeId> certificateTypeIdList, [CanBeNull] UAApplicationState applicationState, [CanBeNull] [ItemNotNull] out CertificateIdentifierCollection sdkOwnCertificateIdentifierCollection)
    {
        // Errors are gathered rather than stopping the loop, so the collection holds every type
        // that succeeded even when an error is returned.
        sdkOwnCertificateIdentifierCollection = new CertificateIdentifierCollection();
        var exceptions = new List<Exception>();

        foreach (var certificateTypeId in certificateTypeIdList)
        {
            var error = GetOwnSdkCertificateIdentifier(performActionFunction, sdkApplicationConfiguration, certificateSubId, certificateTypeId, applicationState, out var sdkOwnCertificateIdentifier);
            if (error != null)
            {
                exceptions.Add(error);
            }
            else
            {
                sdkOwnCertificateIdentifierCollection.Add(sdkOwnCertificateIdentifier);
            }
        }

        // This returns null for no errors, the error itself for one, and an aggregate for several.
        return exceptions.NoneOrSingleOrAggregate();
    }

    /// <summary>
    /// Gets the SDK certificate identifier for an OPC UA own trusted peer certificate.
    /// </summary>
    /// <param name="performActionFunction">The function to invoke when executing the SDK action.</param>
    /// <param name="sdkApplicationConfiguration">The (SDK) application configuration.</param>
    /// <param name="certificateSubId">The certificate relative Id.</param>
    /// <param name="certificateTypeId">The certificate type id.</param>
    /// <param name="applicationState">The application state structure using which to read data, or <see langword="null"/> to read from the OPC UA application instance provider itself.</param>
    /// <param name="sdkOwnTrustedPeerCertificateIdentifier">Receives the certificate identifier.</param>
    /// <returns>
    /// The error code that reports an error or <see langword="null"/> if no error occurred.
    /// </returns>
    [CanBeNull]
    internal static Exception GetOwnTrustedPeersSdkCertificateIdentifier([NotNull] Func<string, Action, Exception> performActionFunction, [NotNull] ApplicationConfiguration sdkApplicationConfiguration, [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, [CanBeNull] UAApplicationState applicationState, [CanBeNull] out CertificateIdentifier sdkOwnTrustedPeerCertificateIdentifier)
    {
        sdkOwnTrustedPeerCertificateIdentifier = null;

        var trustedPeersStorePath = sdkApplicationConfiguration.GetTrustedPeersStorePath();
        // The store path is checked before the own identifier is resolved, so a missing trusted
        // peers store fails without any store access.
        if (string.IsNullOrEmpty(trustedPeersStorePath))
        {
            return new CustomException("The OPC UA trusted peers certificate store path must not be empty.").
                SetErrorId("BriviNex.{947EAD70}");
        }

        var error = GetOwnSdkCertificateIdentifier(performActionFunction, sdkApplicationConfiguration, certificateSubId, certificateTypeId, applicationState, out var sdkOwnCertificateIdentifier);
        if (error != null)
        {
            return error;
        }

        // A shallow copy is taken so that the own identifier is never modified. RevertToClean must
        // run before the store is changed, so that no state tied to the original store carries
        // over.
        sdkOwnTrustedPeerCertificateIdentifier = (CertificateIdentifier) sdkOwnCertificateIdentifier.MemberwiseClone();
        sdkOwnTrustedPeerCertificateIdentifier.RevertToClean();
        sdkOwnTrustedPeerCertificateIdentifier.StorePath = trustedPeersStorePath;
        // The store type is derived from the new path, because the trusted peers store may be of a
        // different kind than the own store.
        sdkOwnTrustedPeerCertificateIdentifier.StoreType = CertificateStoreIdentifier.DetermineStoreType(trustedPeersStorePath);

        return null;
    }

    /// <summary>
    /// Gets SDK certificate type name for representing it in the engine layer.
    /// </summary>
    /// <param name="sdkCertificateType">Type of the SDK certificate.</param>
    /// <returns>
    /// Certificate type identifier.
    /// </returns>
    [NotNull]
    internal static string GetSdkCertificateTypeName([CanBeNull] NodeId sdkCertificateType)
    {
        if (sdkCertificateType == null)
        {
            // A null type gives an empty string rather than null, to keep the NotNull contract.
            return "";
        }

        // When the SDK has no string for the type, the NodeId text is used as the fallback.
        return GetSdkCertificateTypeString(sdkCertificateType) ?? sdkCertificateType.ToString();
    }

    /// <summary>
    /// Gets SDK certificate type string for representing it in the engine layer.
    /// </summary>
    /// <param name="sdkCertificateType">Type of the SDK certificate.</param>
    /// <returns>
    /// The certificate type string, or <see langword="null"/> if there is none.
    /// </returns>
    [CanBeNull]
    internal static string GetSdkCertificateTypeString([CanBeNull] NodeId sdkCertificateType)
    {
        // A throwaway identifier is used only to reach the SDK's mapping from type to string. The
        // local name hides the CertificateIdentifier type inside this method.
        var CertificateIdentifier = new CertificateIdentifier
        {
            CertificateType = sdkCertificateType
        };
        return CertificateIdentifier.CertificateTypeString;
    }

    /// <summary>
    /// Converts the certificate generation parameters' minimum key size for RSA to a form accepted by the SDK.
    /// </summary>
    /// <param name="certificateGenerationParameters">The certificate generation parameters containing the key size.</param>
    /// <returns>
    /// The key size in a form accepted by the SDK.
    /// </returns>
    internal static ushort GetSdkMinimumCertificateKeySize([NotNull] CertificateGenerationParameters certificateGenerationParameters)
    {
        // To work around an "The certificate key is too short..." error when lower keys sizes
        // are selected, we need to round the selected size to 1024.
        var minimumKeySizeForRsa = certificateGenerationParameters.MinimumKeySizeForRsa;
        // The size is rounded up to the next multiple of 1024. For example, 1500 becomes 2048 and
        // 2048 stays 2048.
        if (minimumKeySizeForRsa % 1024 != 0)
        {
            // For sizes close to the top of the integer range, this multiplication can overflow
            // before the ushort clamp below applies.
            minimumKeySizeForRsa = ((minimumKeySizeForRsa / 1024) + 1) * 1024;
        }

        // Treat very small positive values as exactly as minimum as SDK allows.
        // ReSharper disable once RedundantCast
        // ReSharper disable once RedundantNameQualifier
        return minimumKeySizeForRsa switch
        {
            // The list pattern seems to miss the unsigned properties. Adding them causes unnecessary complexity.
            // ReSharper disable once RedundantNameQualifier
            var value when value != 0 && value < X509Defaults.RSAKeySizeMin => X509Defaults.RSAKeySizeMin,
            var value when value <= ushort.MaxValue => (ushort) value,
            // ReSharper disable once RedundantCast
            _ => (ushort) ushort.MaxValue,
        };
    }

    /// <summary>
    /// Gets the single certificate password provider, if there is one.
    /// </summary>
    /// <param name="sdkMatchCertificateIdentifier">The SDK certificate identifier.</param>
    /// <param name="privateKeyPassword">The private key password.</param>
    /// <returns>
    /// The certificate password provider or <see langword="null"/> if there is none.
    /// </returns>
    [CanBeNull]
    internal static ICertificatePasswordProvider GetSingleCertificatePasswordProvider([NotNull] CertificateIdentifier sdkMatchCertificateIdentifier, [NotNull] string privateKeyPassword)
    {
        // An empty password is treated as none, and the configured password applies.
        if (!string.IsNullOrEmpty(privateKeyPassword))
        {
            return new SingleCertificatePasswordProvider(sdkMatchCertificateIdentifier, privateKeyPassword);
        }

        return null;
    }

    /// <summary>
    /// Parses the provided common name.
    /// </summary>
    /// <param name="commonName">The common name.</param>
    /// <param name="baseCommonName">The base common name (to be constructed).</param>
    /// <param name="subId">The sub-Id (to be constructed).</param>
    internal static void ParseCommonName([NotNull] string commonName, [NotNull] out string baseCommonName, [NotNull] out string subId)
    {
        baseCommonName = commonName;
        subId = "";

        // A name without the "))" ending is returned unchanged, with an empty sub-Id.
        if (!commonName.EndsWith(CertificateSubIdPostfix, StringComparison.Ordinal))
        {
            return;
        }

        var tempName = commonName.LeftExcept(CertificateSubIdPostfix.Length);
        // The last "((" is used, so that "A ((b)) ((c))" parses as base "A ((b))" with sub-Id "c".
        var pos = tempName.LastIndexOf(CertificateSubIdPrefix, StringComparison.Ordinal);
        if (pos == -1)
        {
            return;
        }

        // Trailing spaces are trimmed to undo the space that FormatCommonName inserts. For
        // example, "App ((x))" gives "App" and "x".
        baseCommonName = tempName.Left(pos).TrimEnd();
        subId = tempName.Mid(pos + CertificateSubIdPrefix.Length);
    }

    /// <summary>
    /// Finds the certificate using the specified certificate identifier.
    /// </summary>
    /// <param name="performActionFunction">The function to invoke when executing the SDK action.</param>
    /// <param name="sdkCertificateIdentifier">The SDK certificate identifier.</param>
    /// <param name="needPrivateKey">If set to <see langword="true"/>, requests a certificate with accessible private key. This is <see langword="true"/> for server certificates,
    /// but can be <see langword="false"/> for client certificates, as the client just needs to pass the certificate.</param>
    /// <param name="sdkCertificatePasswordProvider">The SDK password provider for the certificate (can be <see langword="null"/>).</param>
    /// <param name="x509Certificate2">Receives the certificate, or <see langword="null"/> if none found.</param>
    /// <returns>
    /// The error code that reports an error or <see langword="null"/> if no error occurred.
    /// </returns>
    [CanBeNull]
    internal static Exception SdkCertificateIdentifierFind([NotNull] Func<string, Action, Exception> performActionFunction, [NotNull] CertificateIdentifier sdkCertificateIdentifier,
        bool needPrivateKey, [CanBeNull] ICertificatePasswordProvider sdkCertificatePasswordProvider,
        [CanBeNull] out X509Certificate2 x509Certificate2)
    {
        x509Certificate2 = null;
        X509Certificate2 tempCertificate = null;
        // The SDK task is waited on synchronously, inside performActionFunction. Exceptions from
        // it become the returned error rather than being thrown.
        var error = performActionFunction.Invoke("CertificateIdentifierExtension.Find2", () => tempCertificate = sdkCertificateIdentifier.Find2(needPrivateKey, sdkCertificatePasswordProvider).Result);
        if (error != null)
        {
            return error;
        }
        // The certificate is assigned only after success, so the out value stays null when the
        // action reports an error.
        x509Certificate2 = tempCertificate;
        return null;
    }

    /// <summary>
    /// Finds the certificate using the specified certificate identifier, using the certificate type from the identifier.
    /// </summary>
    /// <param name="performActionFunction">The function to invoke when executing the SDK action.</param>
    /// <param name="sdkCertificateIdentifier">The SDK certificate identifier.</param>
    /// <param name="x509Certificate2">Receives the certificate, or <see langword="null"/> if none found.</param>
    /// <returns>
    /// The error code that reports an error or <see langword="null"/> if no error occurred.
    /// </returns>
    [CanBeNull]
    internal static Exception SdkCertificateIdentifierFindByCommonNameAndCertificateType([NotNull] Func<string, Action, Exception> performActionFunction, [NotNull] CertificateIdentifier sdkCertificateIdentifier, [CanBeNull] out X509Certificate2 x509Certificate2)
    {
        x509Certificate2 = null;
        X509Certificate2 tempCertificate = null;
        // The type and common name come from the identifier, while its subject and thumbprint are
        // not matched exactly. This is what makes the search relaxed.
        var error = performActionFunction.Invoke("CertificateIdentifierExtension.FindByCommonNameAndCertificateType", () => tempCertificate = sdkCertificateIdentifier.FindByCommonNameAndCertificateType().Result);
        if (error != null)
        {
            return error;
        }
        x509Certificate2 = tempCertificate;
        return null;
    }

    /// <summary>
    /// Selects an own SDK certificate identifier from the given application certificates.
    /// This tries all certificate types compatible with the security policy of the provided endpoint
    /// </summary>
    /// <param name="performActionFunction">The function to invoke when executing the SDK action.</param>
    /// <param name="sdkApplicationConfiguration">The  (SDK) application configuration.</param>
    /// <param name="certificateSubId">The certificate sub-Id.</param>
    /// <param name="securityPolicyUriString">The security policy URI.</param>
    /// <param name="applicationState">The application state structure using which to read data, or <see langword="null"/> to read from the OPC UA application instance provider itself.</param>
    /// <param name="sdkOwnCertificateIdentifier">Receives the certificate identifier.</param>
    /// <returns>
    /// The error code that reports an error or <see langword="null"/> if no error occurred.
    /// </returns>
    [CanBeNull]
    internal static Exception SelectOwnSdkCertificateIdentifier([NotNull] Func<string, Action, Exception> performActionFunction, [NotNull] ApplicationConfiguration sdkApplicationConfiguration, [NotNull] string certificateSubId, [NotNull] string securityPolicyUriString, [CanBeNull] UAApplicationState applicationState, [CanBeNull] out CertificateIdentifier sdkOwnCertificateIdentifier)
    {
        var certificateTypeIdSet = GetCertificateTypeIdSetForSecurityPolicy(securityPolicyUriString);
        var exceptions = new List<Exception>();
        // The first type, in set order, whose certificate actually exists wins. Errors from
        // earlier types are discarded once a match is found.
        foreach (var certificateTypeId in certificateTypeIdSet)
        {
            var error = GetOwnSdkCertificateIdentifier(performActionFunction, sdkApplicationConfiguration, certificateSubId, certificateTypeId, applicationState, out var tempCertificateIdentifier);
            if (error != null)
            {
                exceptions.Add(error);
                continue;
            }

            error = SdkCertificateIdentifierFind(performActionFunction, tempCertificateIdentifier, false, null, out var x509Certificate2);
            if (error != null)
            {
                // A find error is recorded and the next type is tried. A null certificate with no
                // error is skipped without being recorded.
                exceptions.Add(error);
            }
            else if (x509Certificate2 != null)
            {
                sdkOwnCertificateIdentifier = tempCertificateIdentifier;
                return null;
            }
        }

        sdkOwnCertificateIdentifier = null;
        // Null is returned when no type matched and no errors occurred, so a null error here can
        // come with a null identifier. This includes a policy that maps to no types.
        return exceptions.NoneOrSingleOrAggregate();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Formats the common name.
    /// </summary>
    /// <param name="baseCommonName">Name of the base common.</param>
    /// <param name="subId">The sub identifier.</param>
    /// <returns>
    /// The formatted common name.
    /// </returns>
    [NotNull]
    private static string FormatCommonName([NotNull] string baseCommonName, [NotNull] string subId)
    {
        // With no sub-Id, the base is returned unchanged and no parentheses are added.
        if (!string.IsNullOrEmpty(subId))
        {
            return FormattableString.Invariant($"{baseCommonName} {CertificateSubIdPrefix}{subId}{CertificateSubIdPostfix}");
        }

        return baseCommonName;
    }

    /// <summary>
    /// Formats the subject name, merging the instance identification sub-ID into the subject name.
    /// </summary>
    /// <param name="baseSubjectName">The base subject name.</param>
    /// <param name="subId">The sub-Id.</param>
    /// <returns>
    /// The formatted subject name.
    /// </returns>
    /// <remarks>
    /// Note that while all CN elements of the baseSubjectName will be replaced by the new common name (which
    /// is null by default), the rest of the subject name will remain unmodified. 
    /// </remarks>
    [NotNull]
    private static string FormatSubjectName([NotNull] string baseSubjectName, [NotNull] string subId)
    {
        // A missing CN becomes an empty string. If the sub-Id is also empty, the common name stays
        // empty and the CN element is removed below.
        var commonName = FormatCommonName(X500DistinguishedNameUtilities.FindCommonName(baseSubjectName) ?? "", subId);
        string subjectName;
        if (string.IsNullOrEmpty(commonName))
        {
            // The result of the removal is ignored, so a subject with no CN element comes back as
            // the out value.
            X500DistinguishedNameUtilities.RemoveElement(baseSubjectName, "CN", out subjectName).Ignore();
        }
        else
        {
            subjectName = X500DistinguishedNameUtilities.SetElementValue(baseSubjectName, "CN", commonName);
        }

        return subjectName;
    }

    /// <summary>
    /// Gets the SDK certificate identifier for an instance certificate.
    /// The certificate type is taken exactly as specified using the provided information, and no other type will be tried if the certificate is not found.
    /// </summary>
    /// <param name="sdkApplicationConfiguration">The (SDK) application configuration.</param>
    /// <param name="certificateSubId">The certificate relative Id.</param>
    /// <param name="certificateTypeId">The certificate type id.</param>
    /// <param name="applicationState">The application state structure using which to read data, or <see langword="null"/> to read from the OPC UA application instance provider itself.</param>
    /// <param name="sdkOwnCertificateIdentifier">Receives the certificate identifier.</param>
    /// <returns>
    /// The error code that reports an error or <see langword="null"/> if no error occurred.
    /// </returns>
    [CanBeNull]
    private static Exception GetExactSdkCertificateIdentifier([NotNull] ApplicationConfiguration sdkApplicationConfiguration, [NotNull] string certificateSubId, [NotNull] UANodeId certificateTypeId, [CanBeNull] UAApplicationState applicationState, [CanBeNull] out CertificateIdentifier sdkOwnCertificateIdentifier)
    {
        sdkOwnCertificateIdentifier = null;

        var certificateStorePath = sdkApplicationConfiguration.GetCertificateStorePath();
        // This check guards the store type detection below against an empty path.
        if (string.IsNullOrEmpty(certificateStorePath))
        {
            return new CustomException("The OPC UA own instance certificate store path must not be empty.").
                SetErrorId("BriviNex.{3A719555}");
        }

        var error = ConvertCertificateTypeIdToSdkCertificateType(certificateTypeId, out var sdkCertificateType);
        if (error != null)
        {
            return error;
        }

        // A null type falls back to RSA SHA-256. This is also how UANodeId.Null from
        // ConvertSdkCertificateTypeToCertificateTypeId gets resolved.
        if (NodeId.IsNull(sdkCertificateType))
        {
            sdkCertificateType = ObjectTypes.RsaSha256ApplicationCertificateType;
        }

        error = GetExactCertificateSubjectName(sdkApplicationConfiguration, certificateSubId, applicationState, out var subjectName);

        if (error != null)
        {
            return error;
        }

        var certificateValidationOptions = sdkApplicationConfiguration.GetCertificateValidationOptions();

        // No thumbprint is set, so any later match goes by subject, type and store.
        sdkOwnCertificateIdentifier = new CertificateIdentifier
        {
            CertificateType = sdkCertificateType,
            StorePath = certificateStorePath,
            StoreType = CertificateStoreIdentifier.DetermineStoreType(certificateStorePath),
            SubjectName = subjectName,
            ValidationOptions = certificateValidationOptions,
        };
        return null;
    }

    #endregion
}
