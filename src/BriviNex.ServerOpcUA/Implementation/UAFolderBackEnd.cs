/*
 * Back-end for a folder node. It passes the parent and the server node, either of which may be
 * null, straight to the base class, and it builds child back-ends for the two front-end kinds a
 * folder can hold.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.NodeSpace.Internal;
using BriviNex.EasyOpc.UA.NodeSpace;

namespace BriviNex.EasyOpc.UA.Implementation
{

/// <summary>
/// OPC UA folder back-end.
/// </summary>
internal class UAFolderBackEnd : UAServerNodeBackEnd
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNodeBackEnd">Parent node back-end.</param>
    /// <param name="serverNode">Server node.</param>
    public UAFolderBackEnd([CanBeNull] UAServerNodeBackEnd parentNodeBackEnd,
        [CanBeNull] UAServerNode serverNode)
        : base(parentNodeBackEnd, serverNode)
    {
    }


    protected override INodeBackEnd CreateNodeBackEnd(NodeFrontEnd nodeFrontEnd)
    {
        // Data variables are tested first. A child folder gets a new folder back-end whose parent
        // is this one, so folders can nest inside folders.
        if (nodeFrontEnd is UADataVariable dataVariable)
            return new UADataVariableBackEnd(this, dataVariable);
        if (nodeFrontEnd is UAFolder folder)
            return new UAFolderBackEnd(this, folder);
        throw new ArgumentException(
            $"OPC UA folder back-end cannot create node back-end for \"{nodeFrontEnd.GetType()}\".", nameof(nodeFrontEnd))
            .SetErrorId("BriviNex.{6FF97188}");
    }
}

}
