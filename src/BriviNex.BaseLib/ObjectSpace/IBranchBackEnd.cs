using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.NodeSpace.Internal;
using BriviNex.BaseLib.NodeSpace;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// A branch in the Object Space. Branches can contain any number of other branches and leaves.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface IBranchBackEnd : INodeBackEnd, IDisposable
    {
        /// <summary>
        /// Adds a new branch node with specified name to the branch.
        /// </summary>
        /// <param name="name">The name of the new branch node.</param>
        /// <returns>A new branch node instance.</returns>
        [NotNull]
        IBranchBackEnd AddBranch([NotNull] string name);


        /// <summary>
        /// Adds a new leaf node with specified name to the branch.
        /// </summary>
        /// <param name="name">The name of the new leaf node.</param>
        /// <returns>A new leaf node instance.</returns>
        [NotNull]
        ILeafBackEnd AddLeaf([NotNull] string name);

        /// <summary>
        /// Removes all nodes (branches and leaves).
        /// </summary>
        void RemoveAllNodes();


        /// <summary>
        /// Removes a branch node with specified name from the branch.
        /// </summary>
        /// <param name="name">The name of the branch node to be removed.</param>
        void RemoveBranch([NotNull] string name);


        /// <summary>
        /// Removes a leaf node with specified name from the branch.
        /// </summary>
        /// <param name="name">The name of the leaf node to be removed.</param>
        void RemoveLeaf([NotNull] string name);
    }
}
