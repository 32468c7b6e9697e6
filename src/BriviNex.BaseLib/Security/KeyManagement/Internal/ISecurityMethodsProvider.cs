using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Implementation;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
    /// <summary>
    /// Security methods provider.
    /// </summary>
    [ComVisible(false)]
    public interface ISecurityMethodsProvider
    {
        /// <summary>
        /// Obtains a security methods for a receiver (one that computes a key from key Id and uses present time).
        /// </summary>
        /// <param name="securityGroupId">Security group Id.</param>
        /// <param name="securityTokenId">Security token Id.</param>
        /// <returns>
        /// Operation result with value.
        /// </returns>
        [NotNull]
        ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods(
            [NotNull] string securityGroupId, uint securityTokenId);

        /// <summary>
        /// Obtains a security methods for a sender.
        /// </summary>
        /// <param name="securityGroupId">Security group Id.</param>
        /// <param name="tick">Tick to determine the security token Id.</param>
        /// <returns>
        /// Operation result with value.
        /// </returns>
        [NotNull]
        ValueResult<SenderSecurityMethods> ObtainSenderSecurityMethods([NotNull] string securityGroupId, double tick);
    }
}
