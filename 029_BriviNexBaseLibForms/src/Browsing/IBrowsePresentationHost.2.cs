using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Defines the interface that must be supported by the host of <see cref="IBrowsePresentation"/>.
    /// </summary>
    [ContractClass(typeof(IBrowsePresentationHostContract))]
    [ComVisible(false)]
    public interface IBrowsePresentationHost
    {
        /// <summary>
        /// Refreshes the presentation of the node that is identified by its node path.
        /// </summary>
        /// <param name="nodePath">
        /// The node path.
        /// </param>
        /// <param name="onlyIfNeeded">
        /// When set to <c>true</c>, actual repaint only happens when relevant node changes were detected. Refresh does
        /// not happen, and this method returns, when this method is being called during form resetting, for example.
        /// </param>
        void RefreshNode([NotNull] IEnumerable<object> nodePath, bool onlyIfNeeded);

        /// <summary>
        /// Adds a node to the manually added nodes.
        /// </summary>
        /// <param name="manuallyAddedNodePath">
        /// The path to the manually added node.
        /// </param>
        /// <param name="selectNode">
        /// When <see langword="true"/>, the node is also selected.
        /// </param>
        /// <remarks>
        /// This method shows the Edit Node dialog box and handles the results.
        /// </remarks>
        void AddManualNode([NotNull] IEnumerable<object> manuallyAddedNodePath, bool selectNode);
    }
}
