/*
 * Defines the back-end side of a branch node, which adds to the name and disposal of INodeBackEnd
 * by building child back-ends from front-end objects and removing children by name.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.NodeSpace.Internal;
using BriviNex.BaseLib.ObjectSpace;


namespace BriviNex.BaseLib.NodeSpace;

/// <summary>
/// A back-end branch node.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IBranchBackEnd : INodeBackEnd
{
    /// <summary>
    /// Returns a non-null back-end branch for the given front-end branch.
    /// </summary>
    [NotNull]
    IBranchBackEnd AddBranch(
        [NotNull] BranchFrontEnd branchFrontEnd);

    [NotNull]
    ILeafBackEnd AddLeaf(
        [NotNull] LeafFrontEnd leafFrontEnd);

    void RemoveAllNodes();

    void RemoveBranch(
        [NotNull] string name);

    /// <summary>
    /// Leaves and branches are removed by name through separate methods.
    /// </summary>
    void RemoveLeaf(
        [NotNull] string name);
}
