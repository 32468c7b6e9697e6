using System;

using JetBrains.Annotations;
using Opc.Ua;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Sdk.Shims
{
    /// <summary>
    /// Shim for OPC UA desktop Discovery client class.
    /// </summary>
    internal class DiscoveryClientShim : Opc.Ua.DiscoveryClient
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DiscoveryClientShim([NotNull] ITransportChannel channel) : base(Check.PassThroughNonNull(channel, nameof(channel)))
        {
        }

        #region Services

        /// <summary>
        /// Finds the servers available on a network.
        /// </summary>
        /// <param name="startingRecordId">Id of the first record to be returned.</param>
        /// <param name="maxRecordsToReturn">The maximum number of records to return.</param>
        /// <returns>Tuple: (lastCounterResetTime, servers)</returns>
        [NotNull]
        public virtual Tuple<DateTime, ServerOnNetworkCollection> FindServersOnNetwork(uint startingRecordId, uint maxRecordsToReturn, [CanBeNull, ItemCanBeNull] StringCollection serverCapabilityFilter)
        {
            DateTime lastCounterResetTime;
            ServerOnNetworkCollection servers;
            // The null request header lets the base client supply a default header; results come
            // back through out parameters, so this overload exists to return them as one value.
            FindServersOnNetwork(null, startingRecordId, maxRecordsToReturn, serverCapabilityFilter, out lastCounterResetTime, out servers);
            // Item1 is the counter reset time and Item2 the servers, matching the order in the
            // returns documentation; callers depend on that order.
            return Tuple.Create(lastCounterResetTime, servers);
        }

        #endregion

    }
}
