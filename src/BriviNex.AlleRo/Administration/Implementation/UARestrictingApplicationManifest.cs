using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine.Internal;

namespace BriviNex.EasyOpc.UA.Administration.Implementation
{
    /// <summary>
    /// Implementation of <see cref="IUAReadOnlyApplicationManifest"/>
    /// that forwards all calls to another object,
    /// except for its SecurityPolicyUriStrings, which is restricted
    /// using the specified flags.
    /// </summary>
    internal class UARestrictingApplicationManifest : UAForwardingApplicationManifest
    {
        /// <summary>
        /// allowEccSecurityPolicies.
        /// </summary>
        private readonly bool _allowEccSecurityPolicies;

        /// <summary>AllowNoneSecurityPolicy.</summary>
        private readonly bool _allowNoneSecurityPolicy;

        /// <summary>allowObsoleteSecurityPolicies.</summary>
        private readonly bool _allowObsoleteSecurityPolicies;

        /// <summary>AllowRsaSecurityPolicies.</summary>
        private readonly bool _allowRsaSecurityPolicies;

        /// <summary>Constructor.</summary>
        /// <param name="innerReadOnlyApplicationManifest">innerReadOnlyApplicationManifest.</param>
        /// <param name="allowObsoleteSecurityPolicies">allowObsoleteSecurityPolicies.</param>
        /// <param name="allowNoneSecurityPolicy">allowNoneSecurityPolicy.</param>
        /// <param name="allowEccSecurityPolicies">allowEccSecurityPolicies.</param>
        /// <param name="allowRsaSecurityPolicies">allowRsaSecurityPolicies.</param>
        public UARestrictingApplicationManifest([NotNull] IUAReadOnlyApplicationManifest innerReadOnlyApplicationManifest,
            bool allowObsoleteSecurityPolicies, bool allowNoneSecurityPolicy, bool allowEccSecurityPolicies,
            bool allowRsaSecurityPolicies)
            : base(Check.PassThroughNonNull(innerReadOnlyApplicationManifest, nameof(innerReadOnlyApplicationManifest)))
        {
            // The four flags are fixed when the object is built. The inner manifest itself is not
            // copied, so its values are still read on every access.
            _allowEccSecurityPolicies = allowEccSecurityPolicies;
            _allowNoneSecurityPolicy = allowNoneSecurityPolicy;
            _allowObsoleteSecurityPolicies = allowObsoleteSecurityPolicies;
            _allowRsaSecurityPolicies = allowRsaSecurityPolicies;
        }

        /// <summary>
        /// Collection of security policy URI strings.
        /// </summary>
        public override BaseLib.Collections.Specialized.StringCollection SecurityPolicyUriStrings =>
            new(base.SecurityPolicyUriStrings.Where(IsAllowedSecurityPolicyUriString));
        
        /// <summary>
        /// Indicates whether the specified URI string of a security policy is allowed.
        /// </summary>
        /// <param name="securityPolicyUriString">securityPolicyUriString.</param>
        private bool IsAllowedSecurityPolicyUriString([NotNull] string securityPolicyUriString) =>
            UASecurityPolicyUtilities2.IsAllowed(securityPolicyUriString, _allowObsoleteSecurityPolicies,
                _allowNoneSecurityPolicy, _allowEccSecurityPolicies, _allowRsaSecurityPolicies);
    }
}
