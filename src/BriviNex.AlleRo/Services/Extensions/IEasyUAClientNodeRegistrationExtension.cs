using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Services.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IEasyUAClientNodeRegistration"/> and its related types.
    /// </summary>
    [ExceptionContractAnnotation(true)]
    [ComVisible(false)]
    [ExceptionContractVerification(true)]
    public static class IEasyUAClientNodeRegistrationExtension
    {
        /// <summary>
        /// Registers the nodes specified by a single endpoint descriptor, and an array of node descriptors.
        /// </summary>
        /// <param name="clientNodeRegistration">The client node registration.</param>
        /// <param name="endpointDescriptor">Descriptor describing the endpoint to access.</param>
        /// <param name="nodeDescriptorArray">Array of descriptors describing the nodes to register.</param>
        /// <returns>Array of registration handles for the registered nodes.</returns>
        [Description("Registers the nodes specified by a single endpoint descriptor, and an array of node descriptors.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static int[] RegisterMultipleNodes([NotNull] this IEasyUAClientNodeRegistration clientNodeRegistration,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] [ItemNotNull] UANodeDescriptor[] nodeDescriptorArray)
        {
            // Each null check runs before any node is registered, so a bad argument registers
            // nothing.
            Always.RequiresNotNull(clientNodeRegistration, nameof(clientNodeRegistration));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            // Also rejects any null element, since each one is paired with the same endpoint
            // below.
            Always.RequiresAllNotNull(nodeDescriptorArray, nameof(nodeDescriptorArray));
            //
            return clientNodeRegistration.RegisterMultipleNodes(nodeDescriptorArray
                    .Select(nodeDescriptor => new UANodeArguments(endpointDescriptor, nodeDescriptor))
                    .ToArray());
        }

        /// <summary>
        /// Registers the node specified by an endpoint descriptor and a node descriptor.
        /// </summary>
        /// <param name="clientNodeRegistration">The client node registration.</param>
        /// <param name="endpointDescriptor">Descriptor describing the endpoint to access.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <returns>Registration handle for the registered node.</returns>
        [Description("Registers the node specified by an endpoint descriptor and a node descriptor.")]
        [Throws(typeof(ArgumentNullException))]
        public static int RegisterNode([NotNull] this IEasyUAClientNodeRegistration clientNodeRegistration,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(clientNodeRegistration, nameof(clientNodeRegistration));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            // Checked here so the failure names this parameter rather than one of the
            // UANodeArguments constructor.
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            //
            return clientNodeRegistration.RegisterNode(new UANodeArguments(endpointDescriptor, nodeDescriptor));
        }

        /// <summary>
        /// Registers the node specified by a node arguments object.
        /// </summary>
        /// <param name="clientNodeRegistration">The client node registration.</param>
        /// <param name="nodeArguments">Arguments specifying the node.</param>
        /// <returns>Registration handle for the registered node.</returns>
        [Description("Registers the node specified by a node arguments object.")]
        [Throws(typeof(ArgumentNullException))]
        public static int RegisterNode([NotNull] this IEasyUAClientNodeRegistration clientNodeRegistration,
            [NotNull] UANodeArguments nodeArguments)
        {
            // Goes through the multiple-node call with a one-element array and takes its only
            // handle, so single and batch registration share one path.
            Always.RequiresNotNull(clientNodeRegistration, nameof(clientNodeRegistration));
            Always.RequiresNotNull(nodeArguments, nameof(nodeArguments));
            //
            return clientNodeRegistration.RegisterMultipleNodes(new[] { nodeArguments })[0];
        }

        /// <summary>
        /// Unregisters the node specified by its registration handle.
        /// </summary>
        /// <param name="clientNodeRegistration">The client node registration.</param>
        /// <param name="registrationHandle">The registration handle of the node to unregister.</param>
        [Description("Unregisters the node specified by its registration handle.")]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void UnregisterNode([NotNull] this IEasyUAClientNodeRegistration clientNodeRegistration,
            int registrationHandle)
        {
            // The handle is not validated here; an unknown handle is left to the inner
            // UnregisterMultipleNodes.
            Always.RequiresNotNull(clientNodeRegistration, nameof(clientNodeRegistration));
            //
            clientNodeRegistration.UnregisterMultipleNodes(new[] { registrationHandle });
        }
    }
}
