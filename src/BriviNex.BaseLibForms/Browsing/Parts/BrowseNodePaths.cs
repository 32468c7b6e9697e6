using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// An unordered set of node paths, compared without regard to order.
    /// </summary>
    internal class BrowseNodePaths
    {
        public BrowseNodePaths([NotNull] [ItemNotNull] IReadOnlyList<BrowseNodePath> nodePaths)
        {
            NodePaths = new ReadOnlyNotNullList<BrowseNodePath>(nodePaths);
        }

        /// <summary>
        /// Gets the number of node paths.
        /// </summary>
        public int Length => NodePaths.Count;

        /// <summary>
        /// Overridden to false by BrowseNodePathsNoValidated, whose paths may hold nulls and are
        /// never compared.
        /// </summary>
        public virtual bool IsValidated => true;

        [NotNull]
        [ItemNotNull]
        public ReadOnlyNotNullList<BrowseNodePath> NodePaths { get; }

        public bool Any()
        {
            return Length > 0;
        }

        #region Converting To External
        /// <summary>
        /// Each entry is the wrapped node list itself, so the result shares the stored lists.
        /// </summary>
        [NotNull]
        public virtual IEnumerable<IEnumerable<object?>> ToExternal()
        {
            var resultList = new List<IEnumerable<object?>>(Length);

            for (var index = 0; index < Length; index++)
            {
                resultList.Add(NodePaths[index].NodePath);
            }

            return resultList;
        }
        #endregion

        /// <summary>
        /// Compares as multisets: each path here must match and consume one distinct path in the
        /// other set, so {A, A} and {A, B} differ even with equal lengths.
        /// </summary>
        public bool EqualsWithEqualsNodePath([NotNull] BrowseNodePaths nodePaths)
        {
            if (ReferenceEquals(this, nodePaths))
                return true;

            // When not validated, do not compare - just no.
            if (!IsValidated || !nodePaths.IsValidated)
                return false;

            // We assume node paths do not contain duplicates.
            if (Length != nodePaths.Length)
                return false;
            // A working copy, so matched items can be removed without touching the other instance.
            var items = nodePaths.NodePaths.ToList();

            // Now we compare each and every one from this list with a corresponding on in the supplied list.
            for (int thisLength = Length, thisIndex = 0; thisIndex < thisLength; thisIndex++)
            {
                var thisItem = NodePaths[thisIndex];

                // Try to find the item if this list in the other list.
                var itemsCount = items.Count;
                var itemFound = false;
                for (var itemsIndex = 0; itemsIndex < itemsCount; itemsIndex++)
                {
                    var item = items[itemsIndex];
                    if (BrowseNodeWithParent.EqualsNodePath(thisItem, item))
                    {
                        // Removing the match stops a second equal path here from pairing with the
                        // same item.
                        items.RemoveAt(itemsIndex);
                        itemFound = true;
                        break;
                    }
                }

                // If item not found, the lists differ. If found, continue with next one.
                if (!itemFound)
                    return false;
            }

            // Make sure no other items are left in the original list.
            return !items.Any();
        }

        /// <summary>
        /// A shared empty set; two empty sets compare equal.
        /// </summary>
        [NotNull]
        public static readonly BrowseNodePaths Empty = new BrowseNodePaths(new List<BrowseNodePath>(0));
    }
}
