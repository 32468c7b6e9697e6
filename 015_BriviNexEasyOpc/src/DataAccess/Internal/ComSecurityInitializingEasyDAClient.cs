using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Internal;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// An almost thorough implementation of <see cref="IEasyDAClient"/> that delegates all the calls,
    /// adding COM security initialization.
    /// </summary>
    [PublicAPI]
    [ComVisible(false)]
    [DisplayName("COM Security Initializing OPC-DA Client")]
    [InheritTesters(false)]
    public class ComSecurityInitializingEasyDAClient : ForwardingEasyDAClient
    {
        /// <summary>
        /// Built once per wrapper from the COM management mode and reused by every COM-bound call,
        /// so all calls on this client share one initialization state.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly OpcComSecurityInitialization _comSecurityInitialization;

        /// <summary>
        /// Captured once at construction from the inner client. A later change to the inner
        /// client's supported technologies is not seen here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly OpcTechnologies _supportedTechnologies;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">The "inner client", i.e. the client to delegate the calls to.</param>
        /// <param name="comManagement">Desired COM management mode.</param>
        public ComSecurityInitializingEasyDAClient([NotNull] IEasyDAClient innerClient,
            [NotNull] ComManagement comManagement) : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
            // Checked before use so that a null mode fails with an argument error naming this
            // parameter.
            Always.RequiresNotNull(comManagement, nameof(comManagement));

            // COM security is only set up on demand by AssureInitialization, never here. Building
            // the wrapper therefore has no COM side effect.
            this._comSecurityInitialization = new OpcComSecurityInitialization(comManagement);
            // innerClient is known to be non-null here because the base constructor call already
            // checked it.
            this._supportedTechnologies = innerClient.SupportedTechnologies;
        }

        /// <summary>
        /// Performs synchronous multiple-item read operation.
        /// </summary>
        /// <param name="argumentsArray">Arguments of this method operation that individualize it.</param>
        /// <returns>An array of <see cref="DAVtqResult"/>.</returns>
        [NotNull]
        [ItemNotNull]
        public override DAVtqResult[] ReadMultipleItems([NotNull] [ItemNotNull] DAReadItemArguments[] argumentsArray)
        {
            // Every element is checked before the LINQ projection below reads ServerDescriptor
            // from it. A null element fails here as an argument error rather than inside the
            // query.
            Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));

            // When the inner client has no COM technology, COM security is never touched and the
            // call goes straight through.
            if (SupportsCom)
            {
                // Receives the descriptors of all servers in the batch, so COM security is in
                // place before the inner client reaches any of them. It must run before the base
                // call, or the first COM call would run without it.
                this._comSecurityInitialization.AssureInitialization(this,
                    from arguments in argumentsArray select arguments.ServerDescriptor);
            }

            // Reached only after security initialization has either happened or been skipped.
            // Exceptions from AssureInitialization propagate and the inner client is not called.
            return base.ReadMultipleItems(argumentsArray);
        }

        /// <summary>
        /// Performs synchronous multiple property value get operation.
        /// </summary>
        /// <param name="argumentsArray">Arguments of this method operation that individualize it.</param>
        /// <returns>An array of <see cref="ValueResult"/>.</returns>
        [NotNull]
        [ItemNotNull]
        public override ValueResult[] GetMultiplePropertyValues([NotNull] [ItemNotNull]
            DAPropertyArguments[] argumentsArray)
        {
            Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));

            if (SupportsCom)
            {
                this._comSecurityInitialization.AssureInitialization(this,
                    from arguments in argumentsArray select arguments.ServerDescriptor);
            }

            return base.GetMultiplePropertyValues(argumentsArray);
        }

        /// <summary>
        /// Performs synchronous multiple-item write operation.
        /// </summary>
        /// <param name="argumentsArray">Arguments of this method operation that individualize it.</param>
        /// <returns>An array of <see cref="OperationResult"/>.</returns>
        [NotNull]
        [ItemNotNull]
        public override OperationResult[] WriteMultipleItems([NotNull] [ItemNotNull] DAItemVtqArguments[] argumentsArray)
        {
            Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));

            if (SupportsCom)
            {
                this._comSecurityInitialization.AssureInitialization(this,
                    from arguments in argumentsArray select arguments.ServerDescriptor);
            }

            return base.WriteMultipleItems(argumentsArray);
        }

        /// <summary>
        /// Performs synchronous multiple item value write operation.
        /// </summary>
        /// <param name="argumentsArray">Arguments of this method operation that individualize it.</param>
        /// <returns>An array of <see cref="OperationResult"/>.</returns>
        [NotNull]
        [ItemNotNull]
        public override OperationResult[] WriteMultipleItemValues(
            [NotNull] [ItemNotNull] DAItemValueArguments[] argumentsArray)
        {
            Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));

            if (SupportsCom)
            {
                this._comSecurityInitialization.AssureInitialization(this,
                    from arguments in argumentsArray select arguments.ServerDescriptor);
            }

            return base.WriteMultipleItemValues(argumentsArray);
        }

        /// <summary>
        /// Browses OPC servers on the local machine, or on the machine with the specified remote <paramref name="location"/> (computer name).
        /// </summary>
        /// <param name="location">String that represents a network path to the remote computer (UNC name or DNS name), or to the local machine (empty string or <see langword="null"/>).</param>
        /// <param name="technologies">Determines which technologies the client will accept.</param>
        /// <returns>Collection of <see cref="ServerElement"/> elements.</returns>
        /// <seealso cref="ServerExplorer.BrowseServers(String, OpcTechnologies)"/>
        [NotNull]
        [ItemNotNull]
        public override ServerElementCollection BrowseServers(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] [CanBeNull] string location,
            OpcTechnologies technologies)
        {
            // A null location means the local machine, which the inner client takes as an empty string.
            location = location ?? "";

            if (SupportsCom)
            {
                // No server is known yet, so the requested technologies set the scope of
                // initialization instead of server descriptors.
                this._comSecurityInitialization.AssureInitialization(this, technologies);
            }

            return base.BrowseServers(location, technologies);
        }

        /// <summary>
        /// Browses child nodes of a node in OPC-DA server address space.
        /// </summary>
        /// <param name="serverDescriptor">An <see cref="ServerDescriptor"/> that identifies the OPC server.</param>
        /// <param name="parentNodeDescriptor">
        /// An <see cref="DANodeDescriptor"/> that identifies the parent node. If you specify <value>null</value>,
        /// the browsing would be rooted, i.e. child nodes of the root would be returned.
        /// </param>
        /// <param name="browseParameters">An <see cref="DABrowseParameters"/> object that determines parameters of the browse operation.</param>
        /// <returns>Collection of <see cref="DANodeElement"/> elements.</returns>
        /// <seealso cref="AddressSpaceBrowser.BrowseNodes(ServerDescriptor, DANodeDescriptor, DABrowseParameters)"/>
        [NotNull]
        [ItemNotNull]
        public override DANodeElementCollection BrowseNodes([NotNull] [ValueProvider("ServerExplorer.BrowseServers")]
            ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor parentNodeDescriptor,
            [NotNull] DABrowseParameters browseParameters)
        {
            // All three arguments are checked before any COM work, so a bad call never triggers
            // security initialization.
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            if (SupportsCom)
            {
                // Single-server form. The same check-then-initialize-then-delegate order applies
                // to the other browse methods below.
                this._comSecurityInitialization.AssureInitialization(this, serverDescriptor);
            }

            return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        /// <summary>
        /// Browses access paths of a node in OPC-DA server address space.
        /// </summary>
        /// <param name="serverDescriptor">An <see cref="ServerDescriptor"/> that identifies the OPC server.</param>
        /// <param name="nodeDescriptor">An <see cref="DANodeDescriptor"/> that identifies the node.</param>
        /// <returns>An array of strings.</returns>
        /// <seealso cref="AddressSpaceBrowser.BrowseAccessPaths(ServerDescriptor, DANodeDescriptor)"/>
        [JetBrains.Annotations.NotNull]
        [ItemNotNull]
        public override string[] BrowseAccessPaths(
            [NotNull] [ValueProvider("ServerExplorer.BrowseServers")]
            ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            if (SupportsCom)
            {
                this._comSecurityInitialization.AssureInitialization(this, serverDescriptor);
            }

            return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Returns access properties of an item in OPC-DA server address space.
        /// </summary>
        /// <param name="serverDescriptor">An <see cref="ServerDescriptor"/> that identifies the OPC server.</param>
        /// <param name="nodeDescriptor">An <see cref="DANodeDescriptor"/> that identifies the node.</param>
        /// <returns>Collection of <see cref="DAPropertyElement"/> elements.</returns>
        /// <seealso cref="AddressSpaceBrowser.BrowseProperties(ServerDescriptor, DANodeDescriptor)"/>
        [NotNull]
        [ItemNotNull]
        public override DAPropertyElementCollection BrowseProperties(
            [NotNull] [ValueProvider("ServerExplorer.BrowseServers")]
            ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            if (SupportsCom)
            {
                this._comSecurityInitialization.AssureInitialization(this, serverDescriptor);
            }

            return base.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Subscribes to multiple individual item changes.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">
        /// Arguments of the subscription that individualize it.
        /// </param>
        /// <returns>Subscription handle.</returns>
        [ItemNotNull]
        public override int[] SubscribeMultipleItems(
            [CanBeNull] [ItemCanBeNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // A null element would fail inside the LINQ projection below, so it is rejected here
            // first.
            Always.RequiresAllNotNull(itemSubscriptionArgumentsArray, nameof(itemSubscriptionArgumentsArray));

            if (SupportsCom)
            {
                // Subscriptions start COM traffic at a later time. Initializing here makes sure
                // security is already set when notifications begin.
                this._comSecurityInitialization.AssureInitialization(this,
                    from arguments in itemSubscriptionArgumentsArray select arguments.ServerDescriptor);
            }

            return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }

        /// <summary>
        /// Tests the Com flag, so it is true even when other technologies are set alongside COM.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool SupportsCom => this._supportedTechnologies.HasFlag(OpcTechnologies.Com);
    }
}
