// Stand-in for the OPC UA .NET stack (not the real library): a helper of the stand-in's own that adds methods with
// declared arguments to the nodes of its servers (the standard address space, the GDS, the file system, tests).
using System;
using System.Collections.Generic;

namespace Opc.Ua
{
/// <summary>Methods with declared arguments, added to the objects of the stand-in servers.</summary>
public static class MethodStates
{
    public static Argument Argument(string name, NodeId dataType, int valueRank = ValueRanks.Scalar)
        => new Argument { Name = name, DataType = dataType, ValueRank = valueRank };

    /// <summary>Adds a method to a node; its NodeId is the node's followed by the name, unless given. The body's result is the call's.</summary>
    public static MethodState Add(NodeState parent, string name, NodeId declarationId, Argument[] inputArguments, Argument[] outputArguments,
        Func<IList<object>, IList<object>, ServiceResult> body, NodeId nodeId = null)
        => Add(parent, name, declarationId, inputArguments, outputArguments, (context, inputs, outputs) => body(inputs, outputs), nodeId);

    /// <summary>Adds a method whose body is also given the context of the call. Without output arguments (null) the method
    /// has no OutputArguments property.</summary>
    public static MethodState Add(NodeState parent, string name, NodeId declarationId, Argument[] inputArguments, Argument[] outputArguments,
        Func<ISystemContext, IList<object>, IList<object>, ServiceResult> body, NodeId nodeId = null)
    {
        nodeId = nodeId ?? new NodeId(parent.NodeId.Identifier + "#" + name, parent.NodeId.NamespaceIndex);
        var method = new MethodState(parent)
        {
            NodeId = nodeId, BrowseName = new QualifiedName(name, declarationId?.NamespaceIndex ?? nodeId.NamespaceIndex), DisplayName = new LocalizedText(name),
            MethodDeclarationId = declarationId, ReferenceTypeId = ReferenceTypeIds.HasComponent,
        };
        method.InputArguments = ArgumentsProperty(method, BrowseNames.InputArguments, inputArguments);
        if (outputArguments != null) method.OutputArguments = ArgumentsProperty(method, BrowseNames.OutputArguments, outputArguments);
        method.OnCallMethod = (context, m, inputs, outputs) => body(context, inputs, outputs);
        parent.AddChild(method);
        return method;
    }

    private static PropertyState<Argument[]> ArgumentsProperty(MethodState method, string browseName, Argument[] arguments)
        => new PropertyState<Argument[]>(method)
        {
            NodeId = new NodeId(method.NodeId.Identifier + "#" + browseName, method.NodeId.NamespaceIndex), BrowseName = new QualifiedName(browseName),
            DisplayName = new LocalizedText(browseName), DataType = new NodeId(296u) /* Argument */, ValueRank = ValueRanks.OneDimension, Value = arguments,
        };
}
}
