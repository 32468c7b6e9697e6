/*
 * Forwards every member of another manifest unchanged except SecurityPolicyUriStrings. That list
 * keeps only the URIs that UASecurityPolicyUtilities.IsAllowed accepts under the three constructor
 * flags for obsolete, ECC and RSA policies.
 */
using System.Linq;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.EasyOpc.UA.Administration.Implementation;

[GenerateMetadata(false)]
[GenerateStaticMetadata(true)]
internal class UARestrictingApplicationManifest : UAForwardingApplicationManifest
{
    /// <summary>
    /// The inner manifest goes through Check.PassThroughNonNull before reaching the base
    /// constructor, which does no checking of its own.
    /// </summary>
    public UARestrictingApplicationManifest([NotNull] IUAReadOnlyApplicationManifest innerReadOnlyApplicationManifest,
        bool allowObsoleteSecurityPolicies, bool allowEccSecurityPolicies, bool allowRsaSecurityPolicies)
    : base(Check.PassThroughNonNull(innerReadOnlyApplicationManifest, nameof(innerReadOnlyApplicationManifest)))
    {
        _allowObsoleteSecurityPolicies = allowObsoleteSecurityPolicies;
        _allowEccSecurityPolicies = allowEccSecurityPolicies;
        _allowRsaSecurityPolicies = allowRsaSecurityPolicies;
    }

    private readonly bool _allowEccSecurityPolicies;
    private readonly bool _allowObsoleteSecurityPolicies;
    private readonly bool _allowRsaSecurityPolicies;

    [GenerateMetadata(false)]
    public override StringCollection SecurityPolicyUriStrings
    {
        // Builds a new filtered collection on each read and keeps the inner order; an empty inner
        // list gives an empty result.
        get => new StringCollection(base.SecurityPolicyUriStrings.Where(IsAllowedSecurityPolicyUriString));
    }

    private bool IsAllowedSecurityPolicyUriString([NotNull] string securityPolicyUriString)
    {
        return UASecurityPolicyUtilities.IsAllowed(securityPolicyUriString,
            _allowObsoleteSecurityPolicies, _allowEccSecurityPolicies, _allowRsaSecurityPolicies);
    }
}
