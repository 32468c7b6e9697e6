using System;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.EasyOpc.UA.Sdk.Shims;

/// <summary>
/// Adds a tuple-returning FindServersOnNetwork overload on top of DiscoveryClient.
/// </summary>
internal class DiscoveryClientShim : DiscoveryClient
{
    #region Construction

    public DiscoveryClientShim([NotNull] ITransportChannel channel)
        : base(Check.PassThroughNonNull(channel))
    {
    }

    #endregion


    /// <summary>
    /// Queries the server for the collection of servers that are part of the server site.
    /// </summary>
    /// <param name="startingRecordId">Return servers starting at this record in the result set (used to continue query).</param>
    /// <remarks>
    /// <para>
    /// A small subset of the record id range may be used to efficiently test for new
    /// records without retrieving the entire list of records.
    /// For example, the client may supply a starting record ID of 0xFFFFFF00 and
    /// a maximum records to return value of 1. If the RecordID of the record returned
    /// by the server is smaller than 0xFFFFFF00, then the client knows that all new
    /// records have been discovered.
    /// </para>
    /// </remarks>
    [NotNull]
    public virtual Tuple<DateTime, ServerOnNetworkCollection> FindServersOnNetwork(uint startingRecordId,
        uint maxRecordsToReturn, [CanBeNull] [ItemCanBeNull] StringCollection serverCapabilityFilter)
    {
        // Passing a null request header leaves the header to the base call. The out values are
        // bundled so that callers get one return value.
        FindServersOnNetwork(null, startingRecordId, maxRecordsToReturn, serverCapabilityFilter,
            out var lastCounterResetTime, out var servers);

        // Item1 is the server's last counter reset time and Item2 is the page of server records.
        return Tuple.Create(lastCounterResetTime, servers);
    }
}
