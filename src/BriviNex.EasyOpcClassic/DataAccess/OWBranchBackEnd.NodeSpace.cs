// The node front-ends (DAServerBranch, DAServerRoot) add and remove the child nodes of their back-end through
// INodeBackEnd (AddNode, NodeBackEndList, RemoveNode, NodeRejectedError); OWBranchBackEnd adds OPC Wizard branches
// and leaves by name.
#nullable enable

using System;
using System.Collections.Generic;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.NodeSpace.Internal;
using BranchFrontEnd = BriviNex.BaseLib.ObjectSpace.BranchFrontEnd;

namespace BriviNex.EasyOpc.DataAccess
{

internal sealed partial class OWBranchBackEnd
{
    /// <summary>
    /// The back-ends of the child nodes, by name.
    /// </summary>
    private readonly Dictionary<string, INodeBackEnd> _nodeBackEnds = new Dictionary<string, INodeBackEnd>();

    public IEnumerable<INodeBackEnd> NodeBackEndList => _nodeBackEnds.Values;

    public event EventHandler<NodeRejectedErrorEventArgs>? NodeRejectedError;

    /// <summary>
    /// Adds an OPC Wizard branch for a branch front-end and a leaf for a leaf front-end; a node with an empty name or
    /// of another kind is rejected through <see cref="NodeRejectedError"/>.
    /// </summary>
    public INodeBackEnd? AddNode(NodeFrontEnd nodeFrontEnd)
    {
        if (nodeFrontEnd == null) throw new ArgumentNullException(nameof(nodeFrontEnd));
        string name = nodeFrontEnd.Name;
        if (string.IsNullOrEmpty(name) || !(nodeFrontEnd.IsBranch || nodeFrontEnd.IsLeaf))
        {
            NodeRejectedError?.Invoke(this, new NodeRejectedErrorEventArgs(nodeFrontEnd,
                new ArgumentException("An OPC-DA node must be a named branch or leaf.", nameof(nodeFrontEnd))));
            return null;
        }

        INodeBackEnd nodeBackEnd = nodeFrontEnd.IsBranch ? AddBranch(name) : (INodeBackEnd)AddLeaf(name);
        _nodeBackEnds[name] = nodeBackEnd;
        return nodeBackEnd;
    }

    public IBranchBackEnd AddBranch(BranchFrontEnd branchFrontEnd) => AddBranch(branchFrontEnd.Name);

    public ILeafBackEnd AddLeaf(LeafFrontEnd leafFrontEnd) => AddLeaf(leafFrontEnd.Name);

    /// <summary>
    /// Removes the child branch or leaf of the given name from the OPC Wizard branch.
    /// </summary>
    public void RemoveNode(string name)
    {
        if (name == null) throw new ArgumentNullException(nameof(name));
        if (!_nodeBackEnds.TryGetValue(name, out INodeBackEnd nodeBackEnd))
            return;
        _nodeBackEnds.Remove(name);
        if (nodeBackEnd is OWLeafBackEnd)
            RemoveLeaf(name);
        else
            RemoveBranch(name);
        nodeBackEnd.Dispose();
    }
}

}
