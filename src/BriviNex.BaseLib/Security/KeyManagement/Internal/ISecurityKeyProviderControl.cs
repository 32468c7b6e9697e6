using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
    /// <summary>
    /// Security key provider.
    /// </summary>
    /// <remarks>
    /// This interface provides full access to security key configuration of the package.
    /// </remarks>
    [ComVisible(false)]
    public interface ISecurityKeyProviderControl
    {
        /// <summary>
        /// Forces a reset of a security key.
        /// </summary>
        /// <param name="securityGroupId">Security group ID.</param>
        /// <param name="state">Key state: True - normal state, false - reset state.</param>
        /// <param name="securityTokenId">Security token ID.</param>
        /// <returns>
        /// Operation result.
        /// </returns>
        /// <remarks>
        /// If securityTokenId equals to zero, then current key is affected.
        /// If securityTokenId is not 0, then the security key with Id specified by the security token ID is affected.
        /// </remarks>
        [NotNull]
        OperationResult ForceKeyReset([NotNull] string securityGroupId, bool state, long securityTokenId);
    }
}
