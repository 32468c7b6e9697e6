using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation;


namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// Represents relations between <see cref="UABrowsePath"/> and <see cref="UANodeId"/>,
    /// including the ability to store failures.
    /// </summary>
    /// <remarks>
    /// The class is internal and therefore not declared <c>sealed</c>. Derived mock instances may be created within
    /// unit tests.
    /// </remarks>
    internal class UABrowsePathAssociations
    {
        public void Clear()
        {
            Clear(false);
        }

        public void Clear(bool negativesOnly)
        {
            if (!negativesOnly)
            {
                _browsePathRecordDictionary.Clear();
                return;
            }
            // Entries are removed while the dictionary is being enumerated; this depends on
            // RemoveExisting not invalidating the enumeration, since Dictionary.Remove during
            // foreach does.
            foreach (var keyValue in _browsePathRecordDictionary)
            {
                if (keyValue.Value.Exception != null)
                {
                    UABrowsePath browsePath = keyValue.Key;
                    _browsePathRecordDictionary.RemoveExisting(browsePath);
                }
            }
        }

        public void ClearNegatives()
        {
            Clear(true);
        }

        /// <summary>
        /// Attempts to find a node ID associated with the specified advanced browse path.
        /// </summary>
        /// <param name="browsePath">The advanced browse path.</param>
        /// <param name="exception">Exception, if associated with the browse path.</param>
        /// <param name="nodeId">Node ID if found.</param>
        /// <returns>True if successful.</returns>
        public bool FindNodeId([NotNull] UABrowsePath browsePath, [CanBeNull] out Exception exception, [CanBeNull] out UANodeId nodeId)
        {
            // Handle the special case of empty advanced browse path
            if (browsePath.IsEmpty)
            {
                // An empty path whose start has a node ID resolves to itself without a lookup; an
                // empty path without a node ID falls through and is never found, because
                // SetAssociation does not store empty paths.
                if (browsePath.StartingNodeDescriptor.HasNodeId)
                {
                    exception = null;
                    nodeId = browsePath.StartingNodeDescriptor.NodeId;
                    return true;
                }
            }

            // Try to find the value in the dictionary
            UABrowsePathRecord browsePathRecord;
            if (!_browsePathRecordDictionary.TryGetValue(browsePath, out browsePathRecord))
            {
                exception = null;
                nodeId = null;
                return false;
            }

            // True with a non-null exception means a cached failure, so callers must check the
            // exception and not only the return value.
            exception = browsePathRecord.Exception;
            nodeId = browsePathRecord.NodeId;
            return true;
        }

        public void SetAssociation([CanBeNull] Exception exception, [CanBeNull] UANodeId nodeId, [NotNull] UABrowsePath browsePath)
        {
            // Don't register empty browse path
            if (browsePath.IsEmpty)
                return;

            var browsePathRecord = new UABrowsePathRecord
            {
                NodeId = nodeId,
                Exception = exception
            };
            // The indexer overwrites, so a later success replaces a cached failure for the same
            // path, and the reverse.
            _browsePathRecordDictionary[browsePath] = browsePathRecord;
        }

        private class UABrowsePathRecord
        {
            [CanBeNull]
            public Exception Exception
            {
                get; init;
            }

            [CanBeNull]
            public UANodeId NodeId
            {
                get; init;
            }

            #region Object Invariant

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }

            #endregion
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<UABrowsePath, UABrowsePathRecord> _browsePathRecordDictionary = new();

        #region Object Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
