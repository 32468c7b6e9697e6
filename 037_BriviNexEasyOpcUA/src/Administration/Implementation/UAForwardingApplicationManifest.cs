/*
 * Wraps another manifest and answers every query by reading the matching value from it at the time
 * of the call, so nothing is copied or cached. All members except DiscoveryUriString are virtual.
 * Subclasses such as UARestrictingApplicationManifest can therefore replace single values while
 * the rest pass through unchanged. DiscoveryUriString is not forwarded. It is derived from this
 * object's own DiscoveryUriStrings, so an override of that list also changes it.
 */
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.EasyOpc.UA.Administration.Implementation;

/// <summary>
/// Presents an application manifest, forwarding the calls to another <see cref="IUAReadOnlyApplicationManifest"/>.
/// </summary>
[GenerateMetadata(false)]
[GenerateStaticMetadata(true)]
internal class UAForwardingApplicationManifest : IUAReadOnlyApplicationManifest
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerReadOnlyApplicationManifest">Obtains the inner read-only application manifest.</param>
    public UAForwardingApplicationManifest(IUAReadOnlyApplicationManifest innerReadOnlyApplicationManifest)
    {
        // Stored without a null check; UARestrictingApplicationManifest checks its argument before
        // passing it here.
        _innerReadOnlyApplicationManifest = innerReadOnlyApplicationManifest;
    }

    [NotNull]
    private readonly IUAReadOnlyApplicationManifest _innerReadOnlyApplicationManifest;

    [GenerateMetadata(false)]
    public virtual string ApplicationName
    {
        // Each getter re-reads the inner manifest on every access. Values that the inner manifest
        // computes on demand, like the function-backed lists of UAAutomaticApplicationManifest,
        // are therefore evaluated again each time.
        get => _innerReadOnlyApplicationManifest.ApplicationName;
    }

    [GenerateMetadata(false)]
    public virtual UAApplicationTypes ApplicationType
    {
        // Passed through unchanged, including a default value; UAResolvingApplicationManifest is
        // where the default gets replaced.
        get => _innerReadOnlyApplicationManifest.ApplicationType;
    }

    [GenerateMetadata(false)]
    public virtual string ApplicationUriString
    {
        get => _innerReadOnlyApplicationManifest.ApplicationUriString;
    }

    [GenerateMetadata(false)]
    public string DiscoveryUriString
    {
        // One entry yields that entry, while zero or several entries yield "". For example, ["u1"]
        // gives "u1" and ["u1","u2"] gives "". The list property is read twice, so an inner
        // manifest that builds the list on demand is queried twice per call.
        get => DiscoveryUriStrings.Count == 1 ? DiscoveryUriStrings[0] : "";
    }

    /// <summary>
    /// Virtual, and DiscoveryUriString reads it through this object, so a subclass override here is
    /// also seen there.
    /// </summary>
    [GenerateMetadata(false)]
    public virtual StringCollection DiscoveryUriStrings
    {
        get => _innerReadOnlyApplicationManifest.DiscoveryUriStrings;
    }

    [GenerateMetadata(false)]
    public virtual string ProductUriString
    {
        get => _innerReadOnlyApplicationManifest.ProductUriString;
    }

    [GenerateMetadata(false)]
    public virtual StringCollection ServerCapabilities
    {
        get => _innerReadOnlyApplicationManifest.ServerCapabilities;
    }

    [GenerateMetadata(false)]
    public virtual string CountryName
    {
        get => _innerReadOnlyApplicationManifest.CountryName;
    }

    [GenerateMetadata(false)]
    public virtual string HttpsIssuerStorePath
    {
        get => _innerReadOnlyApplicationManifest.HttpsIssuerStorePath;
    }

    [GenerateMetadata(false)]
    public virtual string HttpsTrustedStorePath
    {
        get => _innerReadOnlyApplicationManifest.HttpsTrustedStorePath;
    }

    [GenerateMetadata(false)]
    public virtual string InstanceCertificateSubject
    {
        get => _innerReadOnlyApplicationManifest.InstanceCertificateSubject;
    }

    [GenerateMetadata(false)]
    public virtual string InstanceIssuerStorePath
    {
        get => _innerReadOnlyApplicationManifest.InstanceIssuerStorePath;
    }

    [GenerateMetadata(false)]
    public virtual string InstanceOwnStorePath
    {
        get => _innerReadOnlyApplicationManifest.InstanceOwnStorePath;
    }

    [GenerateMetadata(false)]
    public virtual string InstanceTrustedStorePath
    {
        get => _innerReadOnlyApplicationManifest.InstanceTrustedStorePath;
    }

    [GenerateMetadata(false)]
    public virtual string LocalityName
    {
        get => _innerReadOnlyApplicationManifest.LocalityName;
    }

    [GenerateMetadata(false)]
    public virtual string OrganizationName
    {
        get => _innerReadOnlyApplicationManifest.OrganizationName;
    }

    [GenerateMetadata(false)]
    public virtual string OrganizationalUnitName
    {
        get => _innerReadOnlyApplicationManifest.OrganizationalUnitName;
    }

    [GenerateMetadata(false)]
    public virtual string RejectedStorePath
    {
        get => _innerReadOnlyApplicationManifest.RejectedStorePath;
    }

    [GenerateMetadata(false)]
    public virtual StringCollection SecurityPolicyUriStrings
    {
        // Overridden by UARestrictingApplicationManifest to filter the inner list.
        get => _innerReadOnlyApplicationManifest.SecurityPolicyUriStrings;
    }

    [GenerateMetadata(false)]
    public virtual string StateOrProvinceName
    {
        get => _innerReadOnlyApplicationManifest.StateOrProvinceName;
    }

    [GenerateMetadata(false)]
    public virtual string UserIssuerStorePath
    {
        get => _innerReadOnlyApplicationManifest.UserIssuerStorePath;
    }

    [GenerateMetadata(false)]
    public virtual string UserTrustedStorePath
    {
        get => _innerReadOnlyApplicationManifest.UserTrustedStorePath;
    }
}
