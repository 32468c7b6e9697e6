/*
 * Holds one node queued for refresh, read-only after construction: the node, its kinds, and an
 * optional has-children value. The updater builds one of these for each browsed node and uses the
 * same node as its dictionary key.
 */
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary />
    internal class BrowseNodeToUpdate
    {
        /// <summary />
        [NotNull]
        // ReSharper disable once MemberCanBePrivate.Global
        public object Node { get; }

        /// <summary />
        // ReSharper disable once MemberCanBePrivate.Global
        public BrowseNodeKinds Kinds { get; }

        /// <summary />
        [CanBeNull]
        public BrowseNodeKindBool NodeHasChildren { get; }

        /// <summary />
        public BrowseNodeToUpdate([NotNull] object node, BrowseNodeKinds kinds, [CanBeNull] BrowseNodeKindBool nodeHasChildren)
        {
            Node = node;
            Kinds = kinds;
            NodeHasChildren = nodeHasChildren;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
