/*
 * Represents a data variable inside the server's back-end node tree. The constructor rejects a
 * null variable before the base class stores it as the server node, and it keeps a typed copy of
 * the same reference. When asked to build a child back-end, it accepts only another data variable.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.NodeSpace.Internal;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.NodeSpace;

namespace BriviNex.EasyOpc.UA.Implementation
{
/// <summary>
/// OPC UA data variable back-end.
/// </summary>
internal class UADataVariableBackEnd : UAServerNodeBackEnd
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parentNodeBackEnd">Parent node back-end.</param>
    /// <param name="dataVariable">Data value.</param>
    public UADataVariableBackEnd([CanBeNull] UAServerNodeBackEnd parentNodeBackEnd,
        [NotNull] UADataVariable dataVariable)
        : base(parentNodeBackEnd, Check.PassThroughNonNull(dataVariable, nameof(dataVariable)))
    {
        // Stored with its own type so callers get the variable without casting the base
        // ServerNode.
        DataVariable = dataVariable;
    }


    [NotNull]
    public UADataVariable DataVariable { get; }


    protected override INodeBackEnd CreateNodeBackEnd(NodeFrontEnd nodeFrontEnd)
    {
        if (nodeFrontEnd is UADataVariable dataVariable)
            return new UADataVariableBackEnd(this, dataVariable);
        // Any front-end other than a data variable, a folder for example, ends here with its
        // runtime type in the message.
        throw new ArgumentException(
            $"OPC UA data variable back-end cannot create node back-end for \"{nodeFrontEnd.GetType()}\".", nameof(nodeFrontEnd))
            .SetErrorId("BriviNex.{8FC60D8F}");
    }
}

}
