using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
    /// <summary>
    /// Provider of security keys.
    /// </summary>
    [ComVisible(false)]
    public interface ISecurityKeyProvider
    {
        /// <summary>
        /// Obtains a security token ID, given tick value and security group ID.
        /// </summary>
        /// <param name="tick">Tick.</param>
        /// <param name="securityGroupId">Security group ID.</param>
        /// <returns>
        /// Operation result with value.
        /// </returns>
        [NotNull]
        ValueResult<long> GetSecurityTokenId(double tick, [NotNull] string securityGroupId);

        /// <summary>
        /// Obtains a security key based on security group ID and security token ID.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        /// <param name="securityTokenId">Security token ID.</param>
        /// <returns>
        /// Operation result with value.
        /// </returns>
        [NotNull]
        ValueResult<(string securityPolicyUriString, byte[] key)> GetSecurityKey(
            [NotNull] string securityGroupId, long securityTokenId);

        /// <summary>
        /// Refreshes security keys.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        /// <param name="firstSecurityTokenId">Starting security token ID.</param>
        /// <returns>
        /// Operation result.
        /// </returns>
        [NotNull]
        OperationResult RefreshSecurityKeys([NotNull] string securityGroupId, long firstSecurityTokenId);
    }
}
