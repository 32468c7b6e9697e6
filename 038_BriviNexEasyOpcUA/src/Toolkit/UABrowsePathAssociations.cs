using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Information on in-memory association between UA browse paths and UA node ids,
    /// created at the request of the user of the API and stored temporarily
    /// until the association is removed or expires.
    /// </summary>
    /// <remarks>
    /// <para>Some applications may need to store those associations on the disk. In most cases it is better
    /// to rely on rebuilding the information at startup - most recent UA servers have too much stuff in them,
    /// which may make the concept of storing persistent information floundering - the stored persistent information
    /// may be too large and too stale, hence inefficient if not misleading.</para>
    /// <para>However, if rebuilding the information is slow, then persistence may be preferable. This class, however,
    /// is not designed to support that concept directly - it is a simple in-memory storage.</para>
    /// </remarks>
    internal partial class UABrowsePathAssociations
    {
        /// <summary>
        /// One pair of a session-dependent <see cref="UABrowsePath"/> together with corresponding <see cref="UANodeId"/>.
        /// </summary>
        private class UABrowsePathRecord
        {
            public UABrowsePathRecord()
            {
            }

            [CanBeNull]
            public Exception Exception { get; set; }

            [CanBeNull]
            public UANodeId NodeId { get; set; }

            /// <summary>
            /// Called when an invariant must be enforced.
            /// </summary>
            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                // A record either has no node id, as when it only holds an exception, or has a
                // non-null node id.
                Contract.Invariant((NodeId == null) || (NodeId.IsNull == false));
            }
        }

        /// <summary>
        /// A dictionary of recorded associations between session-dependent <see cref="UABrowsePath"/> and <see cref="UANodeId"/>.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        [NotNull]
        private readonly Dictionary<UABrowsePath, UABrowsePathRecord> _browsePathRecordDictionary =
            new Dictionary<UABrowsePath, UABrowsePathRecord>();

        /// <summary>
        /// Clears all recorded associations between <see cref="UABrowsePath"/> and <see cref="UANodeId"/>.
        /// </summary>
        public void Clear()
        {
            // False selects clearing every association rather than only the failed ones.
            Clear(false);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public void ClearNegatives()
        {
            // True limits clearing to negative entries, meaning associations recorded with an
            // exception instead of a node id.
            Clear(true);
        }

        /// <summary>
        /// Sets the recorded associations between <see cref="UABrowsePath"/> and <see cref="UANodeId"/>,
        /// either adding new item in the list or updating the node id and refreshing the lifetime.
        /// </summary>
        /// <param name="exception">If not null, explains the reason why the association could not be established.</param>
        /// <param name="nodeId">UA node id, or null if the association could not be established.</param>
        /// <param name="browsePath">Session-dependent UA browse path.</param>
        public void SetAssociation(
            [CanBeNull] Exception exception,
            [CanBeNull] UANodeId nodeId,
            [NotNull] UABrowsePath browsePath)
        {
            // A null node id is allowed, but a node id that is present must not be the null node
            // id.
            Contract.Requires((nodeId == null) || (nodeId.IsNull == false));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(browsePath, "browsePath"); // Contract
            // A browse path that represents the null path cannot serve as a dictionary key for an
            // association.
            Contract.Requires(browsePath.IsNull == false);
        }
    }
}
