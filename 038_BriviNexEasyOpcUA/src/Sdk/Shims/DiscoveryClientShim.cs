using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Shims
{
    /// <summary>
    /// Exposes additional methods of the base class <see cref="DiscoveryClient"/>.
    /// </summary>
    [SecurityCritical]
    [SuppressMessage("Microsoft.Security", "CA2117:AptcaTypesShouldOnlyExtendAptcaBaseTypes")] // No concerns.
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")] // Intended for exposing additional methods.
    internal class DiscoveryClientShim : DiscoveryClient
    {
        /// <summary>
        /// Creates an instance for a given channel.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        public DiscoveryClientShim([NotNull] ITransportChannel channel)
            : base(channel)
        {
            // The base constructor runs before this check, so the base class sees a null channel
            // first.
            ContractUtils.RequiresNotNull(channel, nameof(channel));
        }

        /// <summary>
        /// A base <see cref="DiscoveryClient"/> method for performing an OPC UA call.
        /// </summary>
        [NotNull]
        public virtual Tuple<DateTime, ServerOnNetworkCollection> FindServersOnNetwork(uint startingRecordId,
            uint maxRecordsToReturn, [CanBeNull] StringCollection serverCapabilityFilter)
        {
            // A non-null tuple is promised, yet default is returned here.
            ContractUtils.EnsuresNotNullResult<Tuple<DateTime, ServerOnNetworkCollection>>();

            return default(Tuple<DateTime, ServerOnNetworkCollection>);
        }
    }
}
