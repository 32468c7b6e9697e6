/*
 * Turns another manifest into the values that will actually be used. The constructor copies the
 * identity and distinguished-name strings once and resolves every certificate store path through
 * ResolveStorePath. When no certificate subject was given, it builds one from those copies and the
 * effective host. Application type, discovery URIs, server capabilities and security policies stay
 * live reads of the inner manifest, and a default application type is mapped to ClientOrServer.
 * Later changes to the inner manifest therefore reach only those live members.
 */
using Opc.Ua;

using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Utilities;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.EasyOpc.UA.Administration.Implementation;

/// <summary>
/// Presents an application manifest, resolving the values obtained from another
/// <see cref="IUAReadOnlyApplicationManifest"/> to what actually will be used.
/// </summary>
[GenerateMetadata(false)]
[GenerateStaticMetadata(true)]
internal class UAResolvingApplicationManifest : IUAReadOnlyApplicationManifest
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerReadOnlyApplicationManifest">Obtains the inner read-only application manifest.</param>
    public UAResolvingApplicationManifest(IUAReadOnlyApplicationManifest innerReadOnlyApplicationManifest)
    {
        _innerReadOnlyApplicationManifest = innerReadOnlyApplicationManifest;

        // Copied once here; the get-only auto-properties can be set only in the constructor, so
        // these values are fixed for the life of this object.
        ApplicationName = innerReadOnlyApplicationManifest.ApplicationName;
        ApplicationUriString = innerReadOnlyApplicationManifest.ApplicationUriString;
        ProductUriString = innerReadOnlyApplicationManifest.ProductUriString;

        CountryName = innerReadOnlyApplicationManifest.CountryName;
        LocalityName = innerReadOnlyApplicationManifest.LocalityName;
        OrganizationName = innerReadOnlyApplicationManifest.OrganizationName;
        OrganizationalUnitName = innerReadOnlyApplicationManifest.OrganizationalUnitName;
        StateOrProvinceName = innerReadOnlyApplicationManifest.StateOrProvinceName;
        InstanceCertificateSubject = innerReadOnlyApplicationManifest.InstanceCertificateSubject;
            
        // Each path goes through ResolveStorePath before anyone reads it, so placeholders such as
        // %LocalFolder% are replaced and long Windows directory paths are extended.
        HttpsIssuerStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.HttpsIssuerStorePath);
        HttpsTrustedStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.HttpsTrustedStorePath);
        InstanceIssuerStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.InstanceIssuerStorePath);
        InstanceOwnStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.InstanceOwnStorePath);
        InstanceTrustedStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.InstanceTrustedStorePath);
        RejectedStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.RejectedStorePath);
        UserIssuerStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.UserIssuerStorePath);
        UserTrustedStorePath = ResolveStorePath(innerReadOnlyApplicationManifest.UserTrustedStorePath);

        // Must run after all the assignments above, because MakeApplicationBaseCertificateSubject
        // reads ApplicationName, CountryName, OrganizationName and the other parts from this
        // object rather than from the inner manifest.
        if (String.IsNullOrEmpty(innerReadOnlyApplicationManifest.InstanceCertificateSubject))
        {
            // Uses this object's ApplicationType, so a default inner type is treated as
            // ClientOrServer when choosing the host.
            var effectiveHost = UAClientServerEngineBase.GetEffectiveHost(ApplicationType);
            InstanceCertificateSubject = MakeApplicationBaseCertificateSubject(this, effectiveHost);
        }
    }

    [NotNull]
    private readonly IUAReadOnlyApplicationManifest _innerReadOnlyApplicationManifest;

    /// <summary>
    /// Builds an X.500 subject, setting each element only when its source is non-empty. DC comes
    /// from the host, C, O, OU, S and L come from the manifest, and CN comes from the application
    /// name. With every source empty, the result is "".
    /// </summary>
    [NotNull]
    private static string MakeApplicationBaseCertificateSubject([NotNull] IUAReadOnlyApplicationManifest applicationManifest, [NotNull] string domainComponent)
    {
        var result = "";
        if (!String.IsNullOrEmpty(domainComponent))
            result = X500DistinguishedNameUtilities.SetElementValue(result, "DC", domainComponent);
        if (!String.IsNullOrEmpty(applicationManifest.CountryName))
            result = X500DistinguishedNameUtilities.SetElementValue(result, "C", applicationManifest.CountryName);
        if (!String.IsNullOrEmpty(applicationManifest.OrganizationName))
            result = X500DistinguishedNameUtilities.SetElementValue(result, "O", applicationManifest.OrganizationName);
        if (!String.IsNullOrEmpty(applicationManifest.OrganizationalUnitName))
            result = X500DistinguishedNameUtilities.SetElementValue(result, "OU", applicationManifest.OrganizationalUnitName);
        if (!String.IsNullOrEmpty(applicationManifest.StateOrProvinceName))
            result = X500DistinguishedNameUtilities.SetElementValue(result, "S", applicationManifest.StateOrProvinceName);
        if (!String.IsNullOrEmpty(applicationManifest.LocalityName))
            result = X500DistinguishedNameUtilities.SetElementValue(result, "L", applicationManifest.LocalityName);

        // The application name is first made valid and then made proper for use as a common name;
        // if that leaves it empty, no CN is set.
        var modifiedCommonName = X509CertificateUtilities.MakeCommonNameValid(applicationManifest.ApplicationName);
        modifiedCommonName = X509CertificateUtilities.MakeCommonNameProper(modifiedCommonName);
        if (!String.IsNullOrEmpty(modifiedCommonName))
            result = X500DistinguishedNameUtilities.SetElementValue(result, "CN", modifiedCommonName);
        return result;
    }

    [NotNull]
    private static string ResolveStorePath([CanBeNull] string storePath)
    {
        // The OPC UA stack replaces special folder placeholders such as %LocalFolder%; a null
        // result becomes "", so a string is always returned.
        var storePathResolved = Utils.ReplaceSpecialFolderNames(storePath) ?? "";
        // Only directory stores get the length adjustment; other store types keep the resolved
        // string unchanged.
        var fileType = CertificateStoreIdentifier.DetermineStoreType(storePathResolved);
        if (fileType == "Directory")
        {
            var oSPlatformIsWindows = RuntimeInformationUtilities.OSPlatformIsWindows;
            if (oSPlatformIsWindows)
            {
                // On Windows, a directory path longer than 137 characters is converted with
                // PathUtilities.WithExtendedLength. For example, a 150-character path is
                // converted, while one of exactly 137 is kept.
                const int MaxLength = 137;

                var n = MaxLength;
                if (storePathResolved.Length > n)
                    storePathResolved = PathUtilities.WithExtendedLength(storePathResolved);
            }
        }
        return storePathResolved;
    }
        
    [GenerateMetadata(false)]
    public string ApplicationName { get; }

    [GenerateMetadata(false)]
    public UAApplicationTypes ApplicationType
    {
        // A default (zero) type from the inner manifest becomes ClientOrServer; any other value,
        // including combined flags, is passed through.
        get => _innerReadOnlyApplicationManifest.ApplicationType != default(UAApplicationTypes) ? _innerReadOnlyApplicationManifest.ApplicationType : UAApplicationTypes.ClientOrServer;
    }

    [GenerateMetadata(false)]
    public string ApplicationUriString { get; }

    [GenerateMetadata(false)]
    public string DiscoveryUriString
    {
        // Forwarded as the inner manifest computes it, not recomputed from DiscoveryUriStrings.
        get => _innerReadOnlyApplicationManifest.DiscoveryUriString;
    }

    [GenerateMetadata(false)]
    public StringCollection DiscoveryUriStrings
    {
        get => _innerReadOnlyApplicationManifest.DiscoveryUriStrings;
    }

    [GenerateMetadata(false)]
    public string ProductUriString { get; }

    [GenerateMetadata(false)]
    public StringCollection ServerCapabilities
    {
        get => _innerReadOnlyApplicationManifest.ServerCapabilities;
    }

    [GenerateMetadata(false)]
    public string CountryName { get; }

    [GenerateMetadata(false)]
    public string HttpsIssuerStorePath { get; }

    [GenerateMetadata(false)]
    public string HttpsTrustedStorePath { get; }

    /// <summary>
    /// Either the inner subject or, when that is null or empty, the one generated in the
    /// constructor.
    /// </summary>
    [GenerateMetadata(false)]
    public string InstanceCertificateSubject { get; }

    [GenerateMetadata(false)]
    public string InstanceIssuerStorePath { get; }

    [GenerateMetadata(false)]
    public string InstanceOwnStorePath { get; }

    [GenerateMetadata(false)]
    public string InstanceTrustedStorePath { get; }

    [GenerateMetadata(false)]
    public string LocalityName { get; }

    [GenerateMetadata(false)]
    public string OrganizationName { get; }

    [GenerateMetadata(false)]
    public string OrganizationalUnitName { get; }

    [GenerateMetadata(false)]
    public string RejectedStorePath { get; }

    [GenerateMetadata(false)]
    public StringCollection SecurityPolicyUriStrings
    {
        get => _innerReadOnlyApplicationManifest.SecurityPolicyUriStrings;
    }

    [GenerateMetadata(false)]
    public string StateOrProvinceName { get; }

    [GenerateMetadata(false)]
    public string UserIssuerStorePath { get; }

    [GenerateMetadata(false)]
    public string UserTrustedStorePath { get; }
}
