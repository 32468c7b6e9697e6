/*
 * Forwards reads, writes, property reads, browsing and subscriptions to an inner client. When the
 * inner client supports COM, it first calls AssureBoxing for the servers or technologies that the
 * call involves. The supported technologies are read once in the constructor, so SupportsCom
 * reflects the inner client as it was at construction. Batch and subscribe calls pass one
 * ServerDescriptor per argument as a sequence. BrowseServers passes the requested technologies,
 * and the other browse calls pass their single server descriptor. When SupportsCom is false, calls
 * go straight to the base class.
 */
namespace BriviNex.EasyOpc.DataAccess.Implementation
{
    using System.ComponentModel;
    using System.Linq;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.ValueDomains;
    using BriviNex.EasyOpc.DataAccess.AddressSpace;
    using BriviNex.EasyOpc.DataAccess.OperationModel;
    using BriviNex.EasyOpc.Internal;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.OperationModel;

    // ReSharper disable once RedundantExtendsListEntry
    [DisplayName("Proxy-Stub Boxing Easy OPC-DA Client")]
    [InheritTesters(false)]
    internal class PSBoxingEasyDAClient : ForwardingEasyDAClient
    {
        /// <summary>
        /// A snapshot taken at construction; a later change in the inner client's
        /// SupportedTechnologies does not affect this object.
        /// </summary>
        private readonly OpcTechnologies _supportedTechnologies;

        public PSBoxingEasyDAClient([NotNull] IEasyDAClient innerClient)
            : base(innerClient.PassThroughNonNull(nameof(innerClient)))
        {
            _supportedTechnologies = innerClient.SupportedTechnologies;
        }

        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            if (SupportsCom)
            {
                // Select is deferred, so descriptors are produced only as AssureBoxing enumerates
                // them, once for each argument in array order.
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            }

            return base.ReadMultipleItems(argumentsArray);
        }

        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            }

            return base.GetMultiplePropertyValues(argumentsArray);
        }

        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            }

            return base.WriteMultipleItems(argumentsArray);

        }

        public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            }

            return base.WriteMultipleItemValues(argumentsArray);
        }

        // Browsing Methods

        public override ServerElementCollection BrowseServers(
            [ValueDomain(typeof(LocationValueDomain))] string location, OpcTechnologies technologies)
        {
            // No server is known before browsing servers, so boxing is keyed on the requested
            // technologies instead of on a descriptor.
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(technologies);

            return base.BrowseServers(location, technologies);
        }

        public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor,
            DABrowseParameters browseParameters)
        {
            // Browse calls involve a single server, so only its descriptor is passed.
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);

            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);

            return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            if (SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);

            return base.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Subscriptions get the same per-argument boxing as the batch operations before they are
        /// forwarded.
        /// </summary>
        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            if (SupportsCom)
            {
                OpcPSBoxing.AssureBoxing(itemSubscriptionArgumentsArray.Select(arguments => arguments.ServerDescriptor));
            }

            return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }

        /// <summary>
        /// True whenever the Com bit is set, even when other technology flags are set too.
        /// </summary>
        private bool SupportsCom => _supportedTechnologies.HasFlag(OpcTechnologies.Com);
    }
}
