using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal
{
    /// <summary>
    /// Security group manager in security key management.
    /// </summary>
    [ComVisible(false)]
    [Description("Security group manager in security key management.")]
    public interface ISecurityGroupManager
    {
        /// <summary>
        /// Releases a managed security group obtained by <see cref="RequestManagedSecurityGroup"/>.
        /// </summary>
        /// <param name="managedSecurityGroupRequest">The request to release.</param>
        void ReleaseManagedSecurityGroup([NotNull] ManagedSecurityGroupRequest managedSecurityGroupRequest);

        /// <summary>
        /// Requests a managed security group, sharing it with other requests for the same security group identifier.
        /// </summary>
        /// <param name="securityGroupId">The security group identifier.</param>
        /// <param name="securityKeyServices">The security key services to obtain the keys from.</param>
        /// <param name="managedSecurityGroupParameters">Parameters of the managed security group.</param>
        /// <returns>The request, to be released by <see cref="ReleaseManagedSecurityGroup"/>.</returns>
        [NotNull]
        ManagedSecurityGroupRequest RequestManagedSecurityGroup([NotNull] string securityGroupId,
            [NotNull, ItemNotNull] Collection<ResourceDescriptor> securityKeyServices,
            [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters);
    }
}
