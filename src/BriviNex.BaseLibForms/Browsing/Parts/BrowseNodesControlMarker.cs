using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Allows to hold information about the state of a BrowseNodesControl, so the state can be restored later.
    /// </summary>
    internal class BrowseNodesControlMarker
    {
        /// <remarks>
        /// <para>If no <see cref="BrowseNodeTracker"/> is being used, the nodes are the same as returned by the <c>CurrentPath</c> property.</para>
        /// <para>If the <see cref="BrowseNodeTracker"/> is being used, the nodes are the same as the last value passed to the <see cref="Update"/> (which is probably the same as the current ones).</para>
        /// </remarks>
        [NotNull]
        private IEnumerable<object?> _currentPath;

        /// <summary>
        /// Captures the path and node placement at creation; later changes to the control do not
        /// change them.
        /// </summary>
        public BrowseNodesControlMarker([NotNull] IBrowseNodesControl browseNodesControl)
        {
            _currentPath = browseNodesControl.CurrentPath;
            TerminalNodePlace = browseNodesControl.TerminalNodePlace;
        }

        [NotNull]
        public IEnumerable<object?> CurrentPath => _currentPath;

        /// <summary>
        /// Gets the value indicating whether, within nodes where their set is possible, the dictated nodes should be in front of (before) or behind (after) any subordinated nodes.
        /// </summary>
        public BrowseTerminalNodePlace TerminalNodePlace { get; }


        /// <summary>
        /// Gets a <see cref="bool"/> value indicating whether the <see cref="BrowseNodesControlMarker"/> is valid.
        /// </summary>
        public bool IsValid => CurrentPath.Any();


        /// <summary>
        /// Restores the volatile state of the <see cref="BrowseNodesControl" /> using information saved in this <see cref="BrowseNodesControlMarker"/> instance.
        /// </summary>
        /// <param name="browseNodesControl">The browse nodes control.</param>
        /// <returns>true if the state was restored, or false if not.</returns>
        public bool Restore([NotNull] BrowseNodesControl browseNodesControl)
        {
            // TerminalNodePlace is set before CurrentPath so that the path is applied under the
            // saved placement.
            browseNodesControl.TerminalNodePlace = TerminalNodePlace;
            browseNodesControl.CurrentPath = CurrentPath;
            return true;
        }

        /// <summary>
        /// A null result from the tracker keeps the previous path.
        /// </summary>
        public void Update([NotNull] BrowseNodeTracker nodePathTracker)
        {
            var nodePath = nodePathTracker.UpdateNodePath(CurrentPath);
            if (nodePath != null)
                _currentPath = nodePath;
        }

        /// <summary>
        /// Gets true if the state of the browse nodes control contained in this marker is the same as the state of another browse nodes control.
        /// </summary>
        public bool IsSame([NotNull] BrowseNodesControlMarker marker)
        {
            // Placement is checked first because it costs less than copying both paths.
            if (TerminalNodePlace != marker.TerminalNodePlace)
                return false;

            var thisArray = CurrentPath.ToArray();
            var markerArray = marker.CurrentPath.ToArray();

            // Paths of different length can never match, so the node loop is skipped.
            var nodeCount = thisArray.Length;
            if (nodeCount != markerArray.Length)
                return false;

            // Compare path.
            for (var nodeIndex = nodeCount - 1; nodeIndex >= 0; nodeIndex--)
            {
                // The nodes are typed as object, so this compares references, not values.
                if (thisArray[nodeIndex] != markerArray[nodeIndex])
                    return false;
            }

            return true;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
