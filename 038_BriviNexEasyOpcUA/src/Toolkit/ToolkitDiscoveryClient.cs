/*
 * Provides an OPC UA discovery client that wraps a transport channel by deriving from
 * DiscoveryClientShim and implementing ISdkDiscoveryClient. Callers obtain instances through three
 * Create overloads. These add an optional endpoint configuration and then an optional binding
 * factory to the required discovery URL, and each promises a non-null client. Disposal closes the
 * client before base disposal runs.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Sdk.Shims;
#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [SecurityCritical,
     SuppressMessage("Microsoft.Security", "CA2117:AptcaTypesShouldOnlyExtendAptcaBaseTypes")]
    internal class ToolkitDiscoveryClient : DiscoveryClientShim, ISdkDiscoveryClient
    {
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public ToolkitDiscoveryClient([NotNull] ITransportChannel channel)
            : base(channel)
        {
            // The base constructor already received the channel before this precondition is
            // evaluated, because base(channel) runs ahead of the constructor body.
            ContractUtils.RequiresNotNull(channel, "channel");
        }

        /// <summary>
        /// The CA2000 suppression reflects that the created client is handed to the caller, who
        /// then owns it and must dispose it.
        /// </summary>
        [NotNull,
         SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope"),
         SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public static ToolkitDiscoveryClient Create([NotNull] Uri discoveryUrl)
        {
            ContractUtils.RequiresNotNull(discoveryUrl, "discoveryUrl");
            ContractUtils.EnsuresNotNullResult<ToolkitDiscoveryClient>();

            return default(ToolkitDiscoveryClient);
        }

        [NotNull,
         SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope"),
         SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public static ToolkitDiscoveryClient Create([NotNull] Uri discoveryUrl,
            [CanBeNull] EndpointConfiguration configuration)
        {
            ContractUtils.RequiresNotNull(discoveryUrl, "discoveryUrl");
            ContractUtils.EnsuresNotNullResult<ToolkitDiscoveryClient>();

            return default(ToolkitDiscoveryClient);
        }

        [NotNull,
         SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope"),
         SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public static ToolkitDiscoveryClient Create([NotNull] Uri discoveryUrl,
            [CanBeNull] BindingFactory bindingFactory, [CanBeNull] EndpointConfiguration configuration)
        {
            ContractUtils.RequiresNotNull(discoveryUrl, "discoveryUrl");
            ContractUtils.EnsuresNotNullResult<ToolkitDiscoveryClient>();

            return default(ToolkitDiscoveryClient);
        }

        [SecurityCritical,
         SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        protected override void Dispose(bool disposing)
        {
            // Close runs whether disposing is true or false, and always before base.Dispose, so
            // the client is closed ahead of base cleanup on either path.
            Close();
            base.Dispose(disposing);
        }
    }
}
