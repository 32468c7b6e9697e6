using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
    /// <summary>
    /// Security key provider.
    /// </summary>
    /// <remarks>
    /// This interface provides full access to security key configuration of the package.
    /// </remarks>
    [ComVisible(false)]
    public interface ISecurityKeyProviderManagement
    {
        /// <summary>
        /// Adds a new security group to the security key provider.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        /// <param name="managedSecurityGroupParameters">Security group.</param>
        void AddSecurityGroup([NotNull] string securityGroupId,
            [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters);

        /// <summary>
        /// Adds a security key source to the list of sources.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        /// <param name="securityKeySource">Security key source.</param>
        void AddSecurityKeySource([NotNull] string securityGroupId,
            [NotNull] ISecurityKeySource securityKeySource);

        /// <summary>
        /// Lock a security group for editing.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        void LockSecurityGroup([NotNull] string securityGroupId);

        /// <summary>
        /// Modifies an existing security group.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        /// <param name="managedSecurityGroupParameters">Security group.</param>
        void ModifySecurityGroup([NotNull] string securityGroupId,
            [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters);

        /// <summary>
        /// Removes an existing security group.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        void RemoveSecurityGroup([NotNull] string securityGroupId);

        /// <summary>
        /// Removes a security key source from the list of sources.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        /// <param name="securityKeySource">Security key source.</param>
        void RemoveSecurityKeySource([NotNull] string securityGroupId,
            [NotNull] ISecurityKeySource securityKeySource);

        /// <summary>
        /// Unlock a security group for editing.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        void UnlockSecurityGroup([NotNull] string securityGroupId);
    }
}
