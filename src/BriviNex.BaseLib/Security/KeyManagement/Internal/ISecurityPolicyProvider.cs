using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
    /// <summary>
    /// Provider of security policies.
    /// </summary>
    [ComVisible(false)]
    public interface ISecurityPolicyProvider
    {
        /// <summary>
        /// Finds a security policy.
        /// </summary>
        /// <param name="securityPolicyUriString">Security policy URI string.</param>
        /// <returns>
        /// The security policy if found, null otherwise.
        /// </returns>
        [CanBeNull]
        ISecurityPolicy FindSecurityPolicy([NotNull] string securityPolicyUriString);
    }
}
