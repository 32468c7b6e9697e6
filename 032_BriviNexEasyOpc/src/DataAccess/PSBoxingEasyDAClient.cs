/*
 * Wraps another IEasyDAClient and forwards every overridden call to it unchanged, after first
 * calling OpcPSBoxing.AssureBoxing with the servers or technologies that call will touch. That
 * extra step happens only when the wrapped client's supported technologies include Com. The
 * technologies are read once, in the constructor, and every method then tests them through
 * SupportsCom. The boxing step always comes before the base call, so the wrapped client only runs
 * after AssureBoxing has returned.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
    // This class implements the concept of "PSBoxing", see the programming guide.
    [InheritTesters(false)]
    internal class PSBoxingEasyDAClient : DelegatingEasyDAClient
    {
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PSBoxingEasyDAClient([NotNull] IEasyDAClient baseClient)
            : base(baseClient)
        {
            // Runs after the base constructor has already received baseClient, but it has to stay
            // ahead of the SupportedTechnologies read below so that a null argument is reported as
            // such.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(baseClient, "baseClient");

            // OpcTechnologies is an enum, so this stores a snapshot: later changes to what the
            // wrapped client reports are not seen by SupportsCom.
            this._supportedTechnologies = baseClient.SupportedTechnologies;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // Select is lazy, so AssureBoxing receives one descriptor per argument entry,
            // duplicates included. A null argumentsArray makes Select throw ArgumentNullException
            // here only when Com is supported; otherwise the null reaches the base call.
            if (this.SupportsCom)
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            return base.ReadMultipleItems(argumentsArray);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override BaseLib.OperationModel.ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            // Same pattern as ReadMultipleItems: box the descriptors of all entries, then read.
            if (this.SupportsCom)
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            return base.ReadMultipleItemValues(argumentsArray);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override BaseLib.OperationModel.ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            // Property reads get the same treatment as item reads, one descriptor per requested
            // property.
            if (this.SupportsCom)
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            return base.GetMultiplePropertyValues(argumentsArray);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override BaseLib.OperationModel.OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            // Writes box their servers before forwarding, like reads.
            if (this.SupportsCom)
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            return base.WriteMultipleItems(argumentsArray);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override BaseLib.OperationModel.OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            // Same pattern for value-only writes.
            if (this.SupportsCom)
                OpcPSBoxing.AssureBoxing(argumentsArray.Select(arguments => arguments.ServerDescriptor));
            return base.WriteMultipleItemValues(argumentsArray);
        }

        public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // No server is known yet when browsing servers, so the requested technologies are
            // handed to AssureBoxing instead of a descriptor.
            if (this.SupportsCom)
                OpcPSBoxing.AssureBoxing(technologies);
            return base.BrowseServers(location, technologies);
        }

        public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            // Node, access path and property browsing each name a single server, so only that
            // descriptor is boxed.
            if (this.SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            if (this.SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            if (this.SupportsCom)
                OpcPSBoxing.AssureBoxing(serverDescriptor);
            return base.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Subscriptions box every server named in the batch before the wrapped client creates
            // any handles.
            if (this.SupportsCom)
                OpcPSBoxing.AssureBoxing(itemSubscriptionArgumentsArray.Select(arguments => arguments.ServerDescriptor));
            return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }

        private bool SupportsCom
        {
            // For example, Com | Xml gives true and Xml alone gives false, which skips boxing in
            // every method above.
            get { return this._supportedTechnologies.HasFlag(OpcTechnologies.Com); }
        }

        private readonly OpcTechnologies _supportedTechnologies;
    }
}
