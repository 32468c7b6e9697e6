using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataAccess.Extensions;

/// <summary>
/// This is an extension methods class.
/// </summary>
[ComVisible(false)]
public static class UAModelClientExtension
{
    /// <summary>
    /// Reads OPC-UA node at <paramref name="modelNodeDescriptor"/>, with specified data type,
    /// verifying its type definition.
    /// </summary>
    /// <param name="modelClient">The OPC-UA information model client to read with.</param>
    /// <param name="modelNodeDescriptor">The UA model node descriptor to read at.</param>
    /// <typeparam name="TValue">The data type of the value of the variable.</typeparam>
    /// <returns>The nodes.</returns>
    [NotNull]
    public static UAAnalogItemNode<TValue, TValue> GetAnalogItemNode<TValue>([NotNull] this UAModelClient modelClient, [NotNull] UAModelNodeDescriptor modelNodeDescriptor)
    {
        // Both arguments are checked here so that a null argument fails in this call rather than
        // in the overload it forwards to.
        Always.RequiresNotNull(modelClient, "modelClient");
        Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");
        // Uses the same type for the value and for the attribute-derived properties, then forwards
        // to the two-type overload.
        return modelClient.GetAnalogItemNode<TValue, TValue>(modelNodeDescriptor);
    }

    /// <summary>
    /// Reads OPC-UA node at <paramref name="modelNodeDescriptor"/>, with specified data and attribute types,
    /// verifying its type definition.
    /// </summary>
    /// <param name="modelClient">The OPC-UA information model client to read with.</param>
    /// <param name="modelNodeDescriptor">The UA model node descriptor to read at.</param>
    /// <typeparam name="TValue">The data type of the value of the variable.</typeparam>
    /// <typeparam name="TAttribute">The data type of the node properties that are extracted from attributes.
    /// </typeparam>
    /// <returns>The nodes.</returns>
    [NotNull]
    public static UAAnalogItemNode<TValue, TAttribute> GetAnalogItemNode<TValue, TAttribute>([NotNull] this UAModelClient modelClient, [NotNull] UAModelNodeDescriptor modelNodeDescriptor)
    {
        // Both arguments are checked before the client is used, so a null argument fails in this
        // call rather than inside GetNode.
        Always.RequiresNotNull(modelClient, "modelClient");
        Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");
        // The requested node type must be a UAAnalogItemNode with these type arguments; how a
        // mismatch is reported depends on GetNode.
        return modelClient.GetNode<UAAnalogItemNode<TValue, TAttribute>>(modelNodeDescriptor);
    }

    /// <summary>
    /// Reads OPC-UA node at <paramref name="modelNodeDescriptor"/>, with specified data type,
    /// verifying its type definition.
    /// </summary>
    /// <param name="modelClient">The OPC-UA information model client to read with.</param>
    /// <param name="modelNodeDescriptor">The UA model node descriptor to read at.</param>
    /// <typeparam name="TValue">The data type of the value of the variable.</typeparam>
    /// <returns>The nodes.</returns>
    [NotNull]
    public static UADataItemNode<TValue, TValue> GetDataItemNode<TValue>([NotNull] this UAModelClient modelClient, [NotNull] UAModelNodeDescriptor modelNodeDescriptor)
    {
        // Both arguments are checked here so that a null argument fails in this call rather than
        // in the overload it forwards to.
        Always.RequiresNotNull(modelClient, "modelClient");
        Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");
        // Uses the same type for the value and for the attribute-derived properties, then forwards
        // to the two-type overload.
        return modelClient.GetDataItemNode<TValue, TValue>(modelNodeDescriptor);
    }

    /// <summary>
    /// Reads OPC-UA node at <paramref name="modelNodeDescriptor"/>, with specified data and attribute types,
    /// verifying its type definition.
    /// </summary>
    /// <param name="modelClient">The OPC-UA information model client to read with.</param>
    /// <param name="modelNodeDescriptor">The UA model node descriptor to read at.</param>
    /// <typeparam name="TValue">The data type of the value of the variable.</typeparam>
    /// <typeparam name="TAttribute">The data type of the node properties that are extracted from attributes.
    /// </typeparam>
    /// <returns>The nodes.</returns>
    [NotNull]
    public static UADataItemNode<TValue, TAttribute> GetDataItemNode<TValue, TAttribute>([NotNull] this UAModelClient modelClient, [NotNull] UAModelNodeDescriptor modelNodeDescriptor)
    {
        Always.RequiresNotNull(modelClient, "modelClient");
        Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");
        // Requests the data item node type, which the analog and discrete node types derive from.
        return modelClient.GetNode<UADataItemNode<TValue, TAttribute>>(modelNodeDescriptor);
    }

    /// <summary>
    /// Reads OPC-UA node at <paramref name="modelNodeDescriptor"/>, with specified data type,
    /// verifying its type definition.
    /// </summary>
    /// <param name="modelClient">The OPC-UA information model client to read with.</param>
    /// <param name="modelNodeDescriptor">The UA model node descriptor to read at.</param>
    /// <typeparam name="TValue">The data type of the value of the variable.</typeparam>
    /// <returns>The nodes.</returns>
    [NotNull]
    public static UADiscreteItemNode<TValue, TValue> GetDiscreteItemNode<TValue>([NotNull] this UAModelClient modelClient, [NotNull] UAModelNodeDescriptor modelNodeDescriptor)
    {
        // Both arguments are checked here so that a null argument fails in this call rather than
        // in the overload it forwards to.
        Always.RequiresNotNull(modelClient, "modelClient");
        Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");
        // Uses the same type for the value and for the attribute-derived properties, then forwards
        // to the two-type overload.
        return modelClient.GetDiscreteItemNode<TValue, TValue>(modelNodeDescriptor);
    }

    /// <summary>
    /// Reads OPC-UA node at <paramref name="modelNodeDescriptor"/>, with specified data and attribute types,
    /// verifying its type definition.
    /// </summary>
    /// <param name="modelClient">The OPC-UA information model client to read with.</param>
    /// <param name="modelNodeDescriptor">The UA model node descriptor to read at.</param>
    /// <typeparam name="TValue">The data type of the value of the variable.</typeparam>
    /// <typeparam name="TAttribute">The data type of the node properties that are extracted from attributes.
    /// </typeparam>
    /// <returns>The nodes.</returns>
    [NotNull]
    public static UADiscreteItemNode<TValue, TAttribute> GetDiscreteItemNode<TValue, TAttribute>([NotNull] this UAModelClient modelClient, [NotNull] UAModelNodeDescriptor modelNodeDescriptor)
    {
        Always.RequiresNotNull(modelClient, "modelClient");
        Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");
        // The discrete node type is abstract, so the object returned is always an instance of a
        // class derived from it.
        return modelClient.GetNode<UADiscreteItemNode<TValue, TAttribute>>(modelNodeDescriptor);
    }

    /// <summary>
    /// Reads OPC-UA node at <paramref name="modelNodeDescriptor"/>, with specified data type,
    /// verifying its type definition.
    /// </summary>
    /// <param name="modelClient">The OPC-UA information model client to read with.</param>
    /// <param name="modelNodeDescriptor">The UA model node descriptor to read at.</param>
    /// <typeparam name="TValue">The data type of the value of the variable.</typeparam>
    /// <returns>The nodes.</returns>
    [NotNull]
    public static UAMultiStateDiscreteNode<TValue, TValue> GetMultiStateDiscreteNode<TValue>([NotNull] this UAModelClient modelClient, [NotNull] UAModelNodeDescriptor modelNodeDescriptor)
    {
        // Both arguments are checked here so that a null argument fails in this call rather than
        // in the overload it forwards to.
        Always.RequiresNotNull(modelClient, "modelClient");
        Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");
        // Uses the same type for the value and for the attribute-derived properties, then forwards
        // to the two-type overload.
        return modelClient.GetMultiStateDiscreteNode<TValue, TValue>(modelNodeDescriptor);
    }

    /// <summary>
    /// Reads OPC-UA node at <paramref name="modelNodeDescriptor"/>, with specified data and attribute types,
    /// verifying its type definition.
    /// </summary>
    /// <param name="modelClient">The OPC-UA information model client to read with.</param>
    /// <param name="modelNodeDescriptor">The UA model node descriptor to read at.</param>
    /// <typeparam name="TValue">The data type of the value of the variable.</typeparam>
    /// <typeparam name="TAttribute">The data type of the node properties that are extracted from attributes.
    /// </typeparam>
    /// <returns>The nodes.</returns>
    [NotNull]
    public static UAMultiStateDiscreteNode<TValue, TAttribute> GetMultiStateDiscreteNode<TValue, TAttribute>([NotNull] this UAModelClient modelClient, [NotNull] UAModelNodeDescriptor modelNodeDescriptor)
    {
        Always.RequiresNotNull(modelClient, "modelClient");
        Always.RequiresNotNull(modelNodeDescriptor, "modelNodeDescriptor");
        // The type argument fixes which node class GetNode is asked to produce.
        return modelClient.GetNode<UAMultiStateDiscreteNode<TValue, TAttribute>>(modelNodeDescriptor);
    }
}
