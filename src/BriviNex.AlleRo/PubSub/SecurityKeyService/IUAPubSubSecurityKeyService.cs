using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Security.KeyManagement;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService
{
    /// <summary>
    /// Provides read-write access to the PubSub security key service information model (SKS).
    /// </summary>
    [ComVisible(false)]
    public interface IUAPubSubSecurityKeyService : IUAReadOnlyPubSubSecurityKeyService
    {
        /// <summary>
        /// Adds a new security group. Synchronous.
        /// </summary>
        /// <param name="securityGroupName">The name of the security group.</param>
        /// <param name="keyLifetime">Lifetime of keys in the security group. The unit is ms.</param>
        /// <param name="securityPolicyUriString">The securityPolicyUri of the security group.</param>
        /// <param name="maximumFutureKeyCount">The maximum futureKeyCount of the security group.</param>
        /// <param name="maximumPastKeyCount">The maximum pastKeyCount of the security group.</param>
        /// <returns>New SecurityGroupId.</returns>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">Generic operation exception.</exception>
        /// <remarks>This method corresponds to calling <see cref="M:BriviNex.EasyOpc.UA.Bases.IEasyUAClientBase.AddNode(BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.NodeOperationModel.UAAddNodeArguments)"/> with appropriate values in <b>NodeId</b>, <b>NodeClass</b>, <b>BrowseName</b> and <b>TypeDefinition</b>.</remarks>
        [NotNull]
        string AddSecurityGroup([NotNull] string securityGroupName, double keyLifetime, [NotNull] string securityPolicyUriString, long maximumFutureKeyCount, long maximumPastKeyCount);

        /// <summary>
        /// Removes a security group.
        /// </summary>
        /// <param name="securityGroupId">The security group id of the security group.</param>
        /// <exception cref="T:System.ObjectDisposedException">
        /// At the time this method was called, object has been disposed of.</exception>
        /// <exception cref="T:BriviNex.EasyOpc.UA.OperationModel.UAException">Generic operation exception.</exception>
        void RemoveSecurityGroup([NotNull] string securityGroupId);
    }
}
