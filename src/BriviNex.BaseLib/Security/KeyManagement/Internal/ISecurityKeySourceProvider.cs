using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
    /// <summary>
    /// Provider of security key sources in security key management.
    /// </summary>
    [ComVisible(false)]
    [Description("Provider of security key sources in security key management.")]
    public interface ISecurityKeySourceProvider
    {
        /// <summary>
        /// Creates a security key source for a given resource and security group.
        /// </summary>
        /// <param name="resourceDescriptor">Describes the resource (e.g. the security key service) to obtain the keys from.</param>
        /// <param name="securityGroupId">The security group identifier.</param>
        /// <returns>
        /// <c>null</c> if this provider does not handle the resource; otherwise, a result with the security key source,
        /// or a failed result.
        /// </returns>
        [CanBeNull]
        ValueResult<ISecurityKeySource> CreateSecurityKeySource([NotNull] ResourceDescriptor resourceDescriptor,
            [NotNull] string securityGroupId);
    }
}
