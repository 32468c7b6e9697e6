using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
    /// <summary>
    /// Security key provider.
    /// </summary>
    /// <remarks>
    /// This interface provides full access to security key configuration of the package.
    /// </remarks>
    [ComVisible(false)]
    public interface ISecurityKeyProviderControlManagement
    {
        /// <summary>
        /// Adds a security group.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        void AddSecurityGroup([NotNull] string securityGroupId);

        /// <summary>
        /// Removes a security group.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        void RemoveSecurityGroup([NotNull] string securityGroupId);
    }
}
