/*
 * Combines two manifests. For each string or list member, a non-empty value from the override
 * manifest replaces the inner one; otherwise the inner value stands. A leading '#' marks an
 * override that would otherwise count as unset: "#" alone, or a list holding only "#", still takes
 * effect. ApplicationType is instead the bitwise OR of both sides. Both manifests are read on each
 * access, so nothing is cached.
 */
using System.Linq;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.EasyOpc.UA.Administration.Implementation;

/// <summary>
/// Presents an application manifest, forwarding the calls to another <see cref="IUAReadOnlyApplicationManifest"/>,
/// with any value modified according to an override string.
/// </summary>
[GenerateMetadata(false)]
[GenerateStaticMetadata(true)]
internal class UAOverridingApplicationManifest : IUAReadOnlyApplicationManifest
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerReadOnlyApplicationManifest">Obtains the inner read-only application manifest.</param>
    /// <param name="other">Another object, containing the override value.</param>
    public UAOverridingApplicationManifest(IUAReadOnlyApplicationManifest innerReadOnlyApplicationManifest, IUAReadOnlyApplicationManifest other)
    {
        _innerReadOnlyApplicationManifest = innerReadOnlyApplicationManifest;
        // Values from this manifest win over the inner ones according to the two OverrideBy rules.
        _other = other;
    }

    [NotNull]
    private readonly IUAReadOnlyApplicationManifest _innerReadOnlyApplicationManifest;

    [NotNull]
    private readonly IUAReadOnlyApplicationManifest _other;

    [NotNull]
    private static string OverrideBy([NotNull] string value, [NotNull] string other)
    {
        // An empty other means no override, and value is returned. A non-empty other wins. When it
        // starts with '#', it is passed through Mid(1) instead of returned whole, so "#" alone
        // lets an override take effect where a plain empty string would leave value in place.
        if (!String.IsNullOrEmpty(other))
            return other[0] != '#' ? other : other.Mid(1);
        return value;
    }

    [NotNull, ItemNotNull]
    private static StringCollection OverrideBy([NotNull, ItemNotNull] StringCollection value, [NotNull, ItemNotNull] StringCollection other)
    {
        // An empty other list keeps value, and a non-empty list wins as it is. The exception is
        // the single-item list ["#"], which becomes an empty collection through Skip(1) and so
        // forces an empty result. A longer list such as ["#","a"] is returned unchanged, with the
        // '#' included.
        if (other.Count != 0)
            return other.Count != 1 || other[0] != "#" ? other : new StringCollection(other.Skip(1));
        return value;
    }

    [GenerateMetadata(false)]
    public string ApplicationName
    {
        // With an automatic manifest as the override, its never-empty name, "??" at worst, always
        // wins over the inner name.
        get => OverrideBy(_innerReadOnlyApplicationManifest.ApplicationName, _other.ApplicationName);
    }

    [GenerateMetadata(false)]
    public UAApplicationTypes ApplicationType
    {
        // Flags from both sides are OR-ed, so the override can add application type bits but can
        // never clear bits set by the inner manifest; two default values stay default.
        get => _innerReadOnlyApplicationManifest.ApplicationType | _other.ApplicationType;
    }

    [GenerateMetadata(false)]
    public string ApplicationUriString
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.ApplicationUriString, _other.ApplicationUriString);
    }

    [GenerateMetadata(false)]
    public string DiscoveryUriString
    {
        // Derived from the merged list, not from either side's DiscoveryUriString: exactly one
        // merged entry yields that entry, otherwise "". The merge runs twice per call.
        get => DiscoveryUriStrings.Count == 1 ? DiscoveryUriStrings[0] : "";
    }

    [GenerateMetadata(false)]
    public StringCollection DiscoveryUriStrings
    {
        // An override list of ["#"] here clears the inner discovery URIs.
        get => OverrideBy(_innerReadOnlyApplicationManifest.DiscoveryUriStrings, _other.DiscoveryUriStrings);
    }

    [GenerateMetadata(false)]
    public string ProductUriString
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.ProductUriString, _other.ProductUriString);
    }

    [GenerateMetadata(false)]
    public StringCollection ServerCapabilities
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.ServerCapabilities, _other.ServerCapabilities);
    }

    [GenerateMetadata(false)]
    public string CountryName
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.CountryName, _other.CountryName);
    }

    [GenerateMetadata(false)]
    public string HttpsIssuerStorePath
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.HttpsIssuerStorePath, _other.HttpsIssuerStorePath);
    }

    [GenerateMetadata(false)]
    public string HttpsTrustedStorePath
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.HttpsTrustedStorePath, _other.HttpsTrustedStorePath);
    }

    [GenerateMetadata(false)]
    public string InstanceCertificateSubject
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.InstanceCertificateSubject, _other.InstanceCertificateSubject);
    }

    [GenerateMetadata(false)]
    public string InstanceIssuerStorePath
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.InstanceIssuerStorePath, _other.InstanceIssuerStorePath);
    }

    [GenerateMetadata(false)]
    public string InstanceOwnStorePath
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.InstanceOwnStorePath, _other.InstanceOwnStorePath);
    }

    [GenerateMetadata(false)]
    public string InstanceTrustedStorePath
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.InstanceTrustedStorePath, _other.InstanceTrustedStorePath);
    }

    [GenerateMetadata(false)]
    public string LocalityName
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.LocalityName, _other.LocalityName);
    }

    [GenerateMetadata(false)]
    public string OrganizationName
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.OrganizationName, _other.OrganizationName);
    }

    [GenerateMetadata(false)]
    public string OrganizationalUnitName
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.OrganizationalUnitName, _other.OrganizationalUnitName);
    }

    [GenerateMetadata(false)]
    public string RejectedStorePath
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.RejectedStorePath, _other.RejectedStorePath);
    }

    [GenerateMetadata(false)]
    public StringCollection SecurityPolicyUriStrings
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.SecurityPolicyUriStrings, _other.SecurityPolicyUriStrings);
    }

    [GenerateMetadata(false)]
    public string StateOrProvinceName
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.StateOrProvinceName, _other.StateOrProvinceName);
    }

    [GenerateMetadata(false)]
    public string UserIssuerStorePath
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.UserIssuerStorePath, _other.UserIssuerStorePath);
    }

    [GenerateMetadata(false)]
    public string UserTrustedStorePath
    {
        get => OverrideBy(_innerReadOnlyApplicationManifest.UserTrustedStorePath, _other.UserTrustedStorePath);
    }
}
