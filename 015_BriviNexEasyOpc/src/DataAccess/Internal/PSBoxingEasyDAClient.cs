using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.AwaitableModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Net.Internal;
using BriviNex.BaseLib.Net.Serialization.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// A version of EasyDAClient that performs automatic installation of OPC-DA Proxy-Stubs on the client machine,
    /// on demand.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.ComponentModel.DisplayName("Proxy-Stub Boxing Easy OPC-DA Client")]
    [BriviNex.BaseLib.Testing.InheritTesters(false)]
    public class PSBoxingEasyDAClient : ForwardingEasyDAClient
    {
        // --- Newable: Constraints ---------------------------------------------
        // ReSharper disable ArrangeXmlDocLineBreaks

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        /// <param name="innerClient">The inner client to forward the calls to.</param>
        public PSBoxingEasyDAClient([NotNull] IEasyDAClient innerClient)
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
            // The technologies are read once here, so later changes on the inner client do not
            // change whether proxy-stubs are installed.
            _supportedTechnologies = innerClient.SupportedTechnologies;
        }

        /// <summary>
        /// Returns OPC data about multiple items (data access in general).
        /// </summary>
        /// <remarks>
        /// The arguments and the result arrays have the same number of elements. If there is an element-specific error
        /// during the operation, the result element may signal an error.
        /// </remarks>
        /// <param name="argumentsArray">Arguments of the operation.</param>
        /// <returns>Results of the operation.</returns>
        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // Every element is checked before any installation, so a null entry stops the call
            // before proxy-stubs are touched or the inner client is reached.
            argumentsArray.RequiresAllNotNull(nameof(argumentsArray));

            // Proxy-stubs matter only for servers reached over COM; when COM is not supported, the
            // call goes straight to the inner client.
            if (SupportsCom)
            {
                // Installation has to finish before forwarding, because the inner client's COM
                // calls depend on those proxy-stubs. All descriptors go in one call, so duplicates
                // and an empty array are left to AssureBoxing.
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            }

            // The results match the arguments element for element; this wrapper never changes
            // their count or order.
            return base.ReadMultipleItems(argumentsArray);
        }

        /// <summary>
        /// Returns data about item properties from multiple OPC servers (data access).
        /// </summary>
        /// <param name="argumentsArray">Arguments of the operation.</param>
        /// <returns>
        /// Results of the operation.
        /// </returns>
        /// <remarks>
        /// The arguments and the result arrays have the same number of elements.
        /// </remarks>
        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            // Same order as for reads: validate everything, install proxy-stubs for every
            // referenced server, then forward.
            argumentsArray.RequiresAllNotNull(nameof(argumentsArray));

            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            }

            return base.GetMultiplePropertyValues(argumentsArray);
        }

        /// <summary>
        /// Writes multiple items (data access).
        /// </summary>
        /// <param name="argumentsArray">Arguments of the operation.</param>
        /// <returns>
        /// Results of the operation.
        /// </returns>
        /// <remarks>
        /// The arguments and the result arrays have the same number of elements. If there is an element-specific error
        /// during the operation, the result element may signal an error.
        /// </remarks>
        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            // A null element is rejected before any value is written to any server.
            argumentsArray.RequiresAllNotNull(nameof(argumentsArray));

            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            }

            return base.WriteMultipleItems(argumentsArray);
        }

        /// <summary>
        /// Writes value of multiple items (data access).
        /// </summary>
        /// <param name="argumentsArray">Arguments of the operation.</param>
        /// <returns>
        /// Results of the operation.
        /// </returns>
        /// <remarks>
        /// The arguments and the result arrays have the same number of elements. If there is an element-specific error
        /// during the operation, the result element may signal an error.
        /// </remarks>
        public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            // Value-only writes follow the same boxing rule as full writes.
            argumentsArray.RequiresAllNotNull(nameof(argumentsArray));

            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            }

            return base.WriteMultipleItemValues(argumentsArray);
        }

        /// <summary>
        /// Returns known OPC servers (data access).
        /// </summary>
        /// <param name="location">Name of the computer where OPC servers are located. Local computer when not specified.</param>
        /// <param name="technologies">Technologies by which the servers are browsed.</param>
        /// <returns>Collection of OPC servers.</returns>
        public override ServerElementCollection BrowseServers(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location,
            OpcTechnologies technologies)
        {
            // Only the location is checked; an empty string is passed on unchanged and the inner
            // client decides what it means.
            location.RequiresNotNull(nameof(location));

            if (SupportsCom)
            {
                // No server is known yet when browsing servers, so installation is driven by the
                // requested technologies rather than by a descriptor.
                OpcPSBoxing.AssureBoxing(technologies);
            }

            return base.BrowseServers(location, technologies);
        }

        /// <summary>
        /// Returns OPC nodes (address space elements, data access).
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="parentNodeDescriptor">Descriptor of the parent node determining the browsing position.</param>
        /// <param name="browseParameters">Specifies optional parameters for the operation.</param>
        /// <returns>Collection of OPC nodes.</returns>
        public override DANodeElementCollection BrowseNodes(
            ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor,
            DABrowseParameters browseParameters)
        {
            // All three arguments are checked before installation, so a bad call never triggers a
            // proxy-stub install.
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            parentNodeDescriptor.RequiresNotNull(nameof(parentNodeDescriptor));
            browseParameters.RequiresNotNull(nameof(browseParameters));

            if (SupportsCom)
            {
                // Only the server descriptor affects installation; the node and the browse
                // parameters just pass through.
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }

            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        /// <summary>
        /// Returns OPC server access paths (data access) to the specified node.
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="nodeDescriptor">OPC node descriptor.</param>
        /// <returns>Collection of access path strings.</returns>
        public override string[] BrowseAccessPaths(
            ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            // Both descriptors are required, even though installation uses only the server
            // descriptor.
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));

            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }

            return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Returns OPC properties (address space elements, data access).
        /// </summary>
        /// <param name="serverDescriptor">OPC server descriptor.</param>
        /// <param name="nodeDescriptor">OPC node descriptor.</param>
        /// <returns>Collection of OPC properties.</returns>
        public override DAPropertyElementCollection BrowseProperties(
            ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            // Same pattern as the other browse calls: validate, install proxy-stubs for one
            // server, forward.
            serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
            nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));

            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            }

            return base.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Subscribes multiple items (data access) in one call.
        /// </summary>
        /// <remarks>
        /// Items are subscribed using the OPC Classic mechanism that allows a notification to be specified AND the
        /// initial read to be performed in one step.
        /// </remarks>
        /// <param name="itemSubscriptionArgumentsArray">An array of parameters used for subscription of the items. Individual subscriptions are independent of each other.</param>
        /// <returns>
        /// An array of handles for subscribed items. If an item could not be subscribed, the respective value in
        /// the array will be zero.
        /// </returns>
        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Subscriptions are guarded like reads, so proxy-stubs exist before any item is
            // subscribed and before notifications can arrive. Items that fail to subscribe still
            // come back as zero handles from the inner client.
            itemSubscriptionArgumentsArray.RequiresAllNotNull(nameof(itemSubscriptionArgumentsArray));

            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(itemSubscriptionArgumentsArray.Select(arguments => arguments.ServerDescriptor));
            }

            return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }

        /// <summary>
        /// HasFlag checks only the COM bit, so combined technology values that include COM still
        /// trigger installation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool SupportsCom => _supportedTechnologies.HasFlag(OpcTechnologies.Com);

        #region Fields

#pragma warning disable 169
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly OpcTechnologies _supportedTechnologies;
#pragma warning restore 169
        #endregion
    }
}
