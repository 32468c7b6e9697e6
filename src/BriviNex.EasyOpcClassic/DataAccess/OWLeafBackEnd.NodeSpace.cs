// OWLeafBackEnd calls OnOWLeafChange when its OPC Wizard leaf is set, and DAServerLeaf takes it as an IDALeafBackEnd,
// which is also an INodeBackEnd (a leaf has no child nodes).
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.NodeSpace.Internal;
using OpcWizardServerLib;

namespace BriviNex.EasyOpc.DataAccess
{

internal sealed partial class OWLeafBackEnd
{
    public IEnumerable<INodeBackEnd> NodeBackEndList => Enumerable.Empty<INodeBackEnd>();

    public event EventHandler<NodeRejectedErrorEventArgs>? NodeRejectedError;

    /// <summary>
    /// A leaf takes no child nodes: the node is rejected through <see cref="NodeRejectedError"/>.
    /// </summary>
    public INodeBackEnd? AddNode(NodeFrontEnd nodeFrontEnd)
    {
        if (nodeFrontEnd == null) throw new ArgumentNullException(nameof(nodeFrontEnd));
        NodeRejectedError?.Invoke(this, new NodeRejectedErrorEventArgs(nodeFrontEnd,
            new ArgumentException("An OPC-DA leaf cannot contain nodes.", nameof(nodeFrontEnd))));
        return null;
    }

    public void RemoveAllNodes()
    {
    }

    public void RemoveNode(string name)
    {
        if (name == null) throw new ArgumentNullException(nameof(name));
    }

    /// <summary>
    /// Moves the handlers of the leaf's Read and Write events from the old OPC Wizard leaf to the new one.
    /// </summary>
    private void OnOWLeafChange([CanBeNull] IOWLeaf? oldValue)
    {
        if (oldValue is DOWLeafEvents_Event oldEvents)
        {
            oldEvents.Read -= OnOWLeafRead;
            oldEvents.Write -= OnOWLeafWrite;
        }
        if (_owLeaf is DOWLeafEvents_Event newEvents)
        {
            newEvents.Read += OnOWLeafRead;
            newEvents.Write += OnOWLeafWrite;
        }
    }
}

}
