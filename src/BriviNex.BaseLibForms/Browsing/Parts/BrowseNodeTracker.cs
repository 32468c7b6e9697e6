/*
 * Records node replacements by depth and applies them to node paths. Callers add changes, then ask
 * for rewritten copies of paths. Reset empties the record once the changes are consumed, and Any
 * tells whether anything is recorded.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary />
    internal class BrowseNodeTracker
    {
        /// <summary />
        public void AddChangedNode(int level, [NotNull] object originalNode, [CanBeNull] object newNode)
        {
            _changedNodes.Add(new ChangedNode(level, originalNode, newNode));
        }

        /// <summary />
        [CanBeNull]
        public IEnumerable<object> UpdateNodePath([NotNull] IEnumerable<object> nodePath)
        {
            // Copies the sequence into a list so it can be indexed by level, and returns null when
            // no recorded change applies.
            return UpdateNodePath(new BrowseNodePath(nodePath.ToList()))?.NodePath;
        }

        /// <summary />
        [CanBeNull]
        public BrowseNodePath UpdateNodePath([NotNull] BrowseNodePath nodePath)
        {
            // Stays null until the first match, so a path with no match is never copied and is
            // reported as null rather than as an equal path.
            object[] result = null;
            foreach (var changedNode in _changedNodes)
            {
                var level = changedNode.Level;
                // Matches by reference against the original path, not the rewritten one, so change
                // B to B2 followed by B2 to B3 at one level does not chain. Entries with a null
                // NewNode are skipped, and a later entry for a level overwrites an earlier one.
                // Example: path [A, B, C] with change (1, B, B2) becomes [A, B2, C].
                if (
                    (level < nodePath.Length) &&
                    (nodePath.NodePath[level] == changedNode.OriginalNode) &&
                    (changedNode.NewNode != null)
                )
                {
                    if (result == null)
                    {
                        result = nodePath.NodePath.ToArray();
                    }
                    result[level] = changedNode.NewNode;
                }
            }
            return result == null ? null : new BrowseNodePath(result.ToList());
        }

        /// <summary />
        public void Reset()
        {
            _changedNodes.Clear();
        }

        /// <summary />
        public bool Any()
        {
            return _changedNodes.Any();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private class ChangedNode
        {
            public readonly int Level;

            [NotNull]
            public readonly object OriginalNode;

            [CanBeNull]
            public readonly object NewNode;

            public ChangedNode(int level, [NotNull] object originalNode, [CanBeNull] object newNode)
            {
                Level = level;
                OriginalNode = originalNode;
                NewNode = newNode;
            }

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }

        /// <summary>
        /// Entries with a null NewNode never change a path, but Any still counts them.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private readonly List<ChangedNode> _changedNodes = new List<ChangedNode>();
    }
}
