using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;
// ReSharper disable InconsistentNaming

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Path of nodes in a tree.
    /// </summary>
    internal class BrowseNodePath
    {
        /// <summary>
        /// The list is wrapped rather than copied as a new sequence here; callers must not pass
        /// nulls in it.
        /// </summary>
        public BrowseNodePath([NotNull][ItemNotNull] IReadOnlyList<object> nodePath)
        {
            NodePath = new ReadOnlyNotNullList<object>(nodePath);
        }

        /// <summary>
        /// Gets the number of nodes in the tree path.
        /// </summary>
        public int Length => NodePath.Count;

        /// <summary>
        /// Gets the reference to the internal list containing the nodes.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public ReadOnlyNotNullList<object> NodePath { get; }

        /// <summary>
        /// Gets the last node in the tree path.
        /// </summary>
        [CanBeNull]
        public object? LastNode => NodePath.LastOrDefault();

        /// <summary>
        /// A path is valid only when it is non-empty, has at least minimumLevel nodes (any negative
        /// value skips that check) and every node passes NodeIsValid.
        /// </summary>
        public bool IsValid(int minimumLevel = -1)
        {
            // The simplest form.
            if (!NodePath.Any())
                return false;

            // If minimum level requested, check it.
            if (minimumLevel >= 0)
            {
                // Level counts nodes, so minimumLevel 3 needs Length of 3 or more.
                if (Length < minimumLevel)
                    return false;
            }

            // Double-check that all nodes are not null.
            if (NodePath.Any(node => !BrowseNodeWithParent.NodeIsValid(node)))
                return false;

            return true;
        }


        /// <summary>
        /// Returns a new <see cref="BrowseNodePath"/> instance that contains up to first <paramref name="count"/> nodes of the current instance.
        /// </summary>
        [NotNull]
        public BrowseNodePath Take(int count)
        {
            // A count larger than Length yields the whole path, and zero or less yields an empty
            // path.
            return new BrowseNodePath(NodePath.Take(count).ToList());
        }


        /// <summary>
        /// A shared empty path; IsValid returns false for it.
        /// </summary>
        [NotNull]
        public static readonly BrowseNodePath Empty = new BrowseNodePath(new List<object>(0));
    }
}
