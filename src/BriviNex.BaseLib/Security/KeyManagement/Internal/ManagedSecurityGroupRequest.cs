using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;

namespace BriviNex.BaseLib.Security.KeyManagement.Internal;

/// <summary>
/// A request for a managed security group.
/// </summary>
[ComVisible(false)]
public class ManagedSecurityGroupRequest
{
    /// <summary>
    /// Constructs an object.
    /// </summary>
    public ManagedSecurityGroupRequest([NotNull] ManagedSecurityGroup managedSecurityGroup,
        [ItemNotNull] [NotNull] Collection<ResourceDescriptor> securityKeyServices,
        [NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters)
    {
        Always.RequiresNotNull(managedSecurityGroup, nameof(managedSecurityGroup));
        Always.RequiresAllNotNull(securityKeyServices, nameof(securityKeyServices));
        Always.RequiresNotNull(managedSecurityGroupParameters, nameof(managedSecurityGroupParameters));

        // A request's contribution is fixed for its lifetime. To change it, release the request
        // and request a new one.
        ManagedSecurityGroup = managedSecurityGroup;
        ManagedSecurityGroupParameters = managedSecurityGroupParameters;
        SecurityKeyServices = securityKeyServices;
    }

    /// <summary>
    /// The <see cref="ManagedSecurityGroup"/> object which handles this request.
    /// </summary>
    [NotNull]
    public ManagedSecurityGroup ManagedSecurityGroup { get; }

    /// <summary>
    /// The <see cref="ManagedSecurityGroupParameters"/> used when requesting this managed
    /// security group.
    /// </summary>
    [NotNull]
    public ManagedSecurityGroupParameters ManagedSecurityGroupParameters { get; }

    /// <summary>
    /// A list of security key services objects. This is set of sources of security keys of this security group, out of
    /// all which one particular <see cref="ISecurityKeyProvider"/> shall compose its security keys.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    public Collection<ResourceDescriptor> SecurityKeyServices { get; }
}
