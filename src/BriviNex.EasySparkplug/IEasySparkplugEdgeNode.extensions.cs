/*
 * Convenience extensions for an IEasySparkplugEdgeNode. AsStarted and AsStopped bring the node
 * into the requested run state and return the same node, so calls can be chained. Clear empties
 * both the node's device and metric collections. GetDevice looks a device up by id through the
 * private TryGetDevice, which returns a failure as an Exception object rather than throwing it.
 * GetDevice then throws that exception wrapped by SparkplugException.Create.
 */
using System;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasySparkplug.OperationModel;
using BriviNex.EasySparkplug.Engine.Implementation;



// ReSharper disable ExplicitCallerInfoArgument

namespace BriviNex.EasySparkplug
{

#region Annotations

[ExceptionContractAnnotation(true)]

#endregion
public static class IEasySparkplugEdgeNodeExtension
{
    #region Instance methods

    [NotNull]
    #region Annotations

    [Throws(typeof(ArgumentNullException))]

    #endregion
    public static IEasySparkplugEdgeNode AsStarted([NotNull] this IEasySparkplugEdgeNode edgeNode)
    {
        #region Contracts

        Always.RequiresNotNull(edgeNode,  nameof(edgeNode));
        Contract.EndContractBlock();

        #endregion
        // Checking IsStarted first means Start runs only on a stopped node, so calling AsStarted
        // on a running node changes nothing and still returns it.
        if (!edgeNode.IsStarted)
            edgeNode.Start();
        return edgeNode;
    }

    [NotNull]
    #region Annotations

    [Throws(typeof(ArgumentNullException))]

    #endregion
    public static IEasySparkplugEdgeNode AsStopped([NotNull] this IEasySparkplugEdgeNode edgeNode)
    {
        #region Contracts

        Always.RequiresNotNull(edgeNode,  nameof(edgeNode));
        Contract.EndContractBlock();

        #endregion
        // Stop runs only when the node is running, so AsStopped on an already stopped node has no
        // effect.
        if (edgeNode.IsStarted)
            edgeNode.Stop();
        return edgeNode;
    }

    #region Annotations

    [Throws(typeof(ArgumentNullException))]

    #endregion
    public static void Clear([NotNull] this IEasySparkplugEdgeNode edgeNode)
    {
        #region Contracts

        Always.RequiresNotNull(edgeNode,  nameof(edgeNode));
        Contract.EndContractBlock();

        #endregion
        // Only the node's own collections are emptied; the node's started or stopped state is left
        // as it is.
        edgeNode.Devices.Clear();
        edgeNode.Metrics.Clear();
    }

    [NotNull]
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SparkplugException))]

    #endregion
    public static SparkplugDevice GetDevice([NotNull] this IEasySparkplugEdgeNode edgeNode, [NotNull] string deviceId)
    {
        #region Contracts

        Always.RequiresNotNull(edgeNode, nameof(edgeNode));
        Always.RequiresNotNull(deviceId, nameof(deviceId));
        Contract.EndContractBlock();

        #endregion
        SparkplugDevice result;
        // A missing device comes back as a returned exception, not a thrown one, and is wrapped in
        // SparkplugException before it reaches the caller.
        var exception = edgeNode.TryGetDevice(deviceId, out result);
        if (exception != null)
            throw SparkplugException.Create(exception);
        return result;
    }


    [CanBeNull]
    #region Annotations

    [ThrowsNothing]

    #endregion
    private static Exception TryGetDevice([NotNull] this IEasySparkplugEdgeNode edgeNode, [NotNull] string deviceId, [CanBeNull] out SparkplugDevice device)
    {
        device = null;
        // When the id is not a key in Devices, the not-found exception built by SparkplugEngine is
        // returned instead of thrown, and the out value holds whatever TryGetValue left in it.
        if (!edgeNode.Devices.TryGetValue(deviceId, out device))
            return SparkplugEngine.CreateDeviceNotFoundException(deviceId);
        // A null return means the lookup succeeded and device holds the match.
        return null;
    }

    #endregion
}

}
