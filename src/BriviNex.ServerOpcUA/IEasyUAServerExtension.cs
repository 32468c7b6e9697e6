using System;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Graphs.Extensions;
using BriviNex.EasyOpc.UA.NodeSpace;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Provides additional methods for objects having the <see cref="IEasyUAServer"/> type.
    /// </summary>
    /// <seealso cref="IEasyUAServer"/>
    [ExceptionContractAnnotation(true)]
    public static class IEasyUAServerExtension
    {
        /// <summary>
        /// Starts the server if needed.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public static IEasyUAServer AsStarted([NotNull] this IEasyUAServer server)
        {
            Always.RequiresNotNull(server, nameof(server));

            // Calling this on a server that is already started does nothing, so repeated calls are
            // allowed.
            if (!server.IsStarted)
            {
                server.Start();
            }

            return server;
        }

        /// <summary>
        /// Stops the server if needed.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public static IEasyUAServer AsStopped([NotNull] this IEasyUAServer server)
        {
            Always.RequiresNotNull(server, nameof(server));

            // Calling this on a server that is already stopped does nothing, so it can be used
            // during cleanup.
            if (server.IsStarted)
            {
                server.Stop();
            }

            return server;
        }

        /// <summary>
        /// Returns a server node with the given NodeDescriptor.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public static UAServerNode? FindServerNode([NotNull] this IEasyUAServer server, [NotNull] UANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(server, nameof(server));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // The walk is pre-order and stops at the first node whose effective descriptor
            // matches, so a parent wins over its children and earlier siblings win over later
            // ones. It returns null when nothing matches.
            return server.Objects
                .ToEnumerable<UAServerNode>(BaseLib.Graphs.TreeTraversalType.PreOrder)
                .FirstOrDefault(node => node.EffectiveNodeDescriptor.Match(nodeDescriptor));
        }
    }
}
