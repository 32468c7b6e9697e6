using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
    /// <summary>
    /// Source of security keys in security key management.
    /// </summary>
    [ComVisible(false)]
    [Description("Source of security keys in security key management.")]
    public interface ISecurityKeySource
    {
        /// <summary>
        /// Obtains a specified number of security keys, starting at a specified security token ID.
        /// </summary>
        /// <param name="startingTokenId">Starting security token ID.</param>
        /// <param name="requestedKeyCount">Requested key count.</param>
        /// <returns>
        /// Operation result with value.
        /// </returns>
        [NotNull]
        ValueResult<SecurityKeysInfo> GetSecurityKeys(long startingTokenId, long requestedKeyCount);
    }
}
