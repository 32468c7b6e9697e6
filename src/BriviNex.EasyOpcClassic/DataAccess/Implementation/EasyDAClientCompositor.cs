#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;
using ServerDescriptor = BriviNex.EasyOpc.ServerDescriptor;
using BriviNex.BaseLib.Algorithms;

#endregion

// ReSharper disable PartialTypeWithSinglePart

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
    /// <summary>
    /// Composite client for OPC Data Access.
    /// Encapsulates several clients of OPC Data Access. Users of this client do not differentiate the operation
    /// based on the technology of the OPC server.</summary>
    /// <remarks>
    /// <para>Technology of the OPC server is the primary means to select which
    /// client is used for the operation. More traits are taken into account to differentiate between implementations,
    /// ultimately with internal traits, and with implementation-specific traits where internal traits do not
    /// fit the bill.</para>
    /// <para>Refer to the help Programmer's Guide for more details.</para>
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    internal class EasyDAClientCompositor : InterfaceCompositorBase<IEasyDAClient>,
        IEasyDAClient, IDisposable, IServiceProvider
    {
        #region Construction

        /// <summary>
        /// Creates a new composite of OPC Data Access clients.
        /// </summary>
        public EasyDAClientCompositor()
        {
            // One cookie manager is shared by every handle-mapping wrapper, so handles issued
            // through different clients come from one source and can be told apart; FindClient
            // relies on at most one wrapper knowing a given handle.
            _cookieManager = CookieManager.Create(260000000, true);

            // The merger pulls from each underlying client in Interfaces and combines the results;
            // clients removed later are detached in BeforeRemove.
            _itemChangedPullMerger = new PullMerger<IEasyDAClient, EasyDAItemChangedEventArgs>(Interfaces,
                (client, count, timeout) => client.PullMultipleItemChanges(count, timeout));

            // The technology-unsupported client gets a wrapper too, because FindClient with
            // withHandleMapping looks up the dictionary by the client returned from FindInterface,
            // which can be this fallback; without an entry, that lookup would throw for servers of
            // an unsupported technology.
            AddHandleMappingClient(_technologyUnsupportedClient);
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="EasyDAClientCompositor"/> is reclaimed by garbage collection.
        /// </summary>
        ~EasyDAClientCompositor()
        {
            Dispose(false);
        }

        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because the managed cleanup has already run.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Implementation of IServiceProvider
        // The service provider is implemented to allow extending the composite with many specialized services.
        // However, since every such special capability needs to be exposed by all clients,
        // and, in such case, its composite version also needs to be implemented,
        // it actually seems less confusing to simplify the implementation using a prominent interface,
        // and avoid service provider implementation for now in the compositors.

        /// <summary>
        /// Retrieves a service object that is associated with this object.
        /// </summary>
        /// <param name="serviceType">The object that represents the type of service object to retrieve.</param>
        /// <returns>
        /// If the method finds a corresponding service, a reference to an object that implements the requested service.
        /// Otherwise, a null reference (Nothing in Visual Basic).
        /// </returns>
        /// <exception cref="ArgumentNullException"><i>serviceType</i> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            // Asking for IEasyDAClient returns the composite itself; every other service type goes
            // to GetService, which returns null here.
            if (serviceType == typeof(IEasyDAClient))
            {
                return this;
            }

            return GetService(serviceType);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Maximum number of items in the Pull queue for item changes.
        /// When the queue overflows, the methods that produce the records are stopped, until the queue empties again.
        /// Must be equal to or greater than 1. The default value is 1000.
        /// </summary>
        /// <remarks>
        /// When setting the new values, this value is also changed in all underlying simple clients.
        /// </remarks>
        public int PullItemChangedQueueCapacity
        {
            get => _pullItemChangedQueueCapacity;
            set
            {
                // The value is stored here only for the getter. Clients added later do not receive
                // it from this setter.
                _pullItemChangedQueueCapacity = value;
                foreach (var client in Interfaces)
                {
                    client.PullItemChangedQueueCapacity = value;
                }
            }
        }

        /// <summary>
        /// The supported technologies.
        /// </summary>
        public OpcTechnologies SupportedTechnologies =>
            Interfaces.Aggregate(OpcTechnologies.None, (current, client) => current | client.SupportedTechnologies);

        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Retrieves previously specified item subscription arguments given an handle for the subscription.
        /// </summary>
        /// <param name="handle">Client handle to retrieve subscriptions for.</param>
        /// <returns>Item subscription arguments specified previously.</returns>
        /// <exception cref="System.ArgumentException">The value of <i>handle</i> is not a valid subscription handle.</exception>
        public EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
        {
            return SelectClient(handle).GetItemSubscriptionArguments(handle);
        }

        /// <summary>
        /// Indicates whether a particular item subscription client handle exists.
        /// </summary>
        /// <param name="handle">Client handle of the subscription, as it was returned by <see cref="SubscribeMultipleItems">SubscribeMultipleItems</see>.</param>
        /// <returns><b>true</b> if it exists, <b>false</b> otherwise.</returns>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            lock (_synchronizeItemSubscriptions)
            {
                // The lock keeps the lookup from running while subscriptions are being created or
                // removed under the same lock.
                return FindClient(handle) != null;
            }
        }

        /// <summary>
        /// Reads multiple OPC items. The method does not use OPC subscriptions.
        /// </summary>
        /// <param name="argumentsArray">Arguments for individual items.</param>
        /// <returns>Array of results for individual items.</returns>
        /// <exception cref="ArgumentNullException"><i>argumentsArray</i> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="Exception">The operation failed completely for one or more of the OPC servers involved.</exception>
        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // Items are grouped by the client chosen for their server, and each group is sent in
            // one call. These operations pass false, so they go directly to the underlying clients
            // because they involve no handles.
            return Parallelism.Maximum.GroupSelect(argumentsArray,
                arguments => SelectClient(arguments.ServerDescriptor, nameof(ReadMultipleItems), false),
                (client, enumerable) => client.ReadMultipleItems(enumerable.ToArray()));
        }

        /// <summary>
        /// Gets multiple property values.
        /// </summary>
        /// <param name="argumentsArray">Arguments for individual OPC properties.</param>
        /// <returns>Array of results for individual properties.</returns>
        /// <exception cref="ArgumentNullException"><i>argumentsArray</i> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="Exception">The operation failed completely for one or more of the OPC servers involved.</exception>
        public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            return Parallelism.Maximum.GroupSelect(argumentsArray,
                arguments => SelectClient(arguments.ServerDescriptor, nameof(GetMultiplePropertyValues), false),
                (client, enumerable) => client.GetMultiplePropertyValues(enumerable.ToArray()));
        }

        /// <summary>
        /// Writes multiple OPC items. The method does not use OPC subscriptions.
        /// Note that if a partial failure occurs, some of the items may already be written by the time the method
        /// throws an exception.
        /// </summary>
        /// <param name="argumentsArray">Arguments for individual items.</param>
        /// <returns>Array of results for individual items.</returns>
        /// <exception cref="ArgumentNullException"><i>argumentsArray</i> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="Exception">The operation failed completely for one or more of the OPC servers involved.</exception>
        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            return Parallelism.Maximum.GroupSelect(argumentsArray,
                arguments => SelectClient(arguments.ServerDescriptor, nameof(WriteMultipleItems), false),
                (client, enumerable) => client.WriteMultipleItems(enumerable.ToArray()));
        }

        /// <summary>
        /// Writes values of given multiple OPC items. The method does not use OPC subscriptions.
        /// Note that if a partial failure occurs, some of the items may already be written by the time the method
        /// throws an exception.
        /// </summary>
        /// <param name="argumentsArray">Arguments for individual items.</param>
        /// <returns>Array of results for individual items.</returns>
        /// <exception cref="ArgumentNullException"><i>argumentsArray</i> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="Exception">The operation failed completely for one or more of the OPC servers involved.</exception>
        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            return Parallelism.Maximum.GroupSelect(argumentsArray,
                arguments => SelectClient(arguments.ServerDescriptor, nameof(WriteMultipleItemValues), false),
                (client, enumerable) => client.WriteMultipleItemValues(enumerable.ToArray()));
        }

        /// <summary>
        /// Browses the OPC servers installed on the given location (host) for the given kinds (technologies
        /// of OPC Data Access.
        /// </summary>
        /// <param name="location">Location specified as UNC or DNS host name. Examples:
        /// <nl>
        /// <li><c>\\myserver</c> or <c>myserver</c> - computer named "myserver".</li>
        /// <li><c>NULL</c> or empty string - the local computer.</li>
        /// </nl></param>
        /// <param name="technologies">The technologies of OPC Data Access to enumerate.</param>
        /// <returns>A collection of servers found.</returns>
        /// <remarks>
        /// <para>If the argument technologies contains OpcTechnology.Xml but also some other technologies,
        /// to prevent duplicate servers being shown in the result, OpcTechnology.Xml is removed.</para>
        /// </remarks>
        /// <exception cref="OpcException">The operation has failed.</exception>
        public ServerElementCollection BrowseServers(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
            string location, OpcTechnologies technologies)
        {
            // Special case of OpcTechnology.Xml The OPC Data Access 3.0 XML servers do not have CLSIDs or ProgIds
            // and are only discoverable through an Internet connection to the OPC Foundation web site.
            // The enumeration might also take some time to timeout if a wrong proxy server is set.
            // Therefore, it is better to remove OpcTechnology.Xml from the enumeration performed for all
            // supported technologies and only enumerate it separately.
            if (technologies.HasFlag(OpcTechnologies.Xml) && technologies != OpcTechnologies.Xml)
            {
                // Remove OpcTechnologies.Xml.
                technologies &= ~OpcTechnologies.Xml;
            }

            // Retrieve the clients and the technologies to use to query them.
            // The purpose is to use minimum number of clients to cover all requested technologies.
            // If a client covers two requested technologies, we will use it once, but pretend it was used twice.

            var queryList = new List<KeyValuePair<IEasyDAClient, OpcTechnologies>>();

            // With no technology requested, the query list stays empty, no client is called and an
            // empty collection is returned without error.
            if (technologies != 0)
            {
                foreach (var client in Interfaces)
                {
                    var clientSubsetTechnologies = client.SupportedTechnologies & technologies;
                    if (clientSubsetTechnologies != 0)
                    {
                        queryList.Add(new KeyValuePair<IEasyDAClient, OpcTechnologies>(client,
                            clientSubsetTechnologies));
                        
                        // Technologies already covered are removed, so a later client that also
                        // supports them is not queried again; clients earlier in Interfaces take
                        // precedence. Technologies no client supports are left over and simply not
                        // browsed.
                        technologies &= ~clientSubsetTechnologies;
                        if (technologies == 0)
                        {
                            break;
                        }
                    }
                }
            }

            var browseResults = Parallelism.Maximum.Select(queryList,
                    (KeyValuePair<IEasyDAClient, OpcTechnologies> pair) =>
                    {
                        try
                        {
                            var result = pair.Key.BrowseServers(location, pair.Value);
                            return new ValueResult<ServerElementCollection>(null, result);
                        }
                        catch (OpcException exc)
                        {
                            // Only the inner exception is kept (or the exception itself when it has
                            // none), so the aggregated error shows the cause of each failed client
                            // rather than its OpcException wrapper.
                            var exception = exc.InnerException ?? exc;
                            return new ValueResult<ServerElementCollection>(null, exception);
                        }
                    }
                );

            var collection = new ServerElementCollection();
            List<Exception>? exceptions = null;
            foreach (var r in browseResults)
            {
                var exception = r.Exception;
                if (exception != null)
                {
                    if (exceptions == null)
                    {
                        exceptions = new List<Exception>();
                    }
                    exceptions.Add(exception);
                    continue;
                }
                ServerElementCollection result = r.Value;
                collection.AddRange(result);
            }

            // Failures are reported only when every query failed; if at least one client
            // succeeded, its servers are returned and the other errors are dropped.
            if (exceptions != null)
            {
                var queryCount = queryList.Count;
                // Example: three clients queried and three failed throws; three queried and two
                // failed returns the servers of the one that succeeded.
                if (exceptions.Count == queryCount)
                {
                    throw new OpcException($"Error browsing for servers in a composite OPC Data Access client. All {queryCount} operation(s) have failed. The inner exception contains details about the problem.",
                        ExceptionUtilities.SingleOrAggregate(exceptions)).SetErrorId("BriviNex.{05631AF5}");
                }
            }

            return collection;
        }

        /// <summary>
        /// Browse address-space nodes, non-recursively or recursively.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of the server to browse.</param>
        /// <param name="parentNodeDescriptor">Descriptor of the parent node to browse. <b>Null</b> means that the browse should start on the root level.</param>
        /// <param name="browseParameters">Additional browse parameters.
        /// If <b>null</b>, default object is used.</param>
        /// <returns>A collection of nodes (elements) representing the browse items (children) on the server.</returns>
        /// <exception cref="ArgumentNullException"><i>serverDescriptor</i> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">The operation has failed.</exception>
        public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor? parentNodeDescriptor, DABrowseParameters? browseParameters)
        {
            return SelectClient(serverDescriptor, nameof(BrowseNodes), false)
                .BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        /// <summary>
        /// Browse access paths for a node that has them.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of the server.</param>
        /// <param name="nodeDescriptor">Node.</param>
        /// <returns>Collection of strings, each of which is an access path.</returns>
        /// <exception cref="ArgumentNullException">
        /// <para><i>serverDescriptor</i> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// <para>-or-</para>
        /// <para><i>nodeDescriptor</i> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</para>
        /// </exception>
        /// <exception cref="OpcException">The operation has failed.</exception>
        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            return SelectClient(serverDescriptor, nameof(BrowseAccessPaths), false)
                .BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Browse the properties of an address-space node.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of the server to browse.</param>
        /// <param name="nodeDescriptor">Node to browse properties of.</param>
        /// <returns>A collection of property elements.</returns>
        /// <exception cref="ArgumentNullException"><i>serverDescriptor</i> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="OpcException">The operation has failed.</exception>
        /// <exception cref="Exception">The operation failed completely for one or more of the OPC servers involved.</exception>
        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor? nodeDescriptor)
        {
            return SelectClient(serverDescriptor, nameof(BrowseProperties), false)
                .BrowseProperties(serverDescriptor, nodeDescriptor);
        }


        /// <summary>
        /// Subscribes to multiple OPC items.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">Item subscription arguments for individual items.</param>
        /// <returns>Client handles of the subscriptions. Any number except 0 is a valid handle.</returns>
        /// <exception cref="ArgumentNullException"><i>itemSubscriptionArgumentsArray</i> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="Exception">The operation failed completely for one or more of the OPC servers involved.</exception>
        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // The lock keeps handle creation atomic with respect to the handle lookups, changes
            // and unsubscriptions below, which take the same lock.
            lock (_synchronizeItemSubscriptions)
            {
                // The subscribe operation passes true for handle mapping, so the grouped calls go
                // to the wrappers, and the returned handles are composite handles that FindClient
                // can resolve later.
                return Parallelism.Maximum.GroupSelect(itemSubscriptionArgumentsArray,
                    arguments => SelectClient(arguments.ServerDescriptor, nameof(SubscribeMultipleItems), true),
                    (client, enumerable) => client.SubscribeMultipleItems(enumerable.ToArray()));
            }
        }

        /// <summary>
        /// Modifies multiple item subscriptions.
        /// </summary>
        /// <param name="argumentsArray">Arguments for individual items.</param>
        /// <exception cref="ArgumentNullException"><i>argumentsArray</i> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        /// <exception cref="Exception">The operation failed completely for one or more of the OPC servers involved.</exception>
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            lock (_synchronizeItemSubscriptions)
            {
                // If all handles resolve to the same wrapped client, we can call the method on it and return.
                var client = SingleClient(argumentsArray.Select(args => args.Handle));
                // The fast path passes the whole array through unchanged and leaves handle
                // validation to that client. An empty array yields null and falls through to the
                // grouped path.
                if (client != null)
                {
                    client.ChangeMultipleItemSubscriptions(argumentsArray);
                    return;
                }

                // First of all, check that the handles refer to existing subscriptions.
                Parallelism.Maximum.GroupForEach(argumentsArray,
                    arguments => SelectClient(arguments.Handle), (client, enumerable) =>
                    {
                        // A handle that maps to a client is known to it, so this mainly re-checks
                        // handles after grouping; unknown handles already throw in SelectClient.
                        CheckItemSubscriptionHandles(client, enumerable.Select(arguments => arguments.Handle));
                    }, ReferenceEqualityComparer<IEasyDAClient>.Default);

                // Change the subscriptions.
                Parallelism.Maximum.GroupForEach(argumentsArray,
                    arguments => SelectClient(arguments.Handle),
                    (client, enumerable) =>
                        client.ChangeMultipleItemSubscriptions(enumerable.ToArray()));
            }
        }

        /// <summary>
        /// Unsubscribes from multiple OPC items.
        /// </summary>
        /// <param name="handlesToUnsubscribe">Client handles of the subscriptions, as they were returned by <see cref="SubscribeMultipleItems">SubscribeMultipleItems</see>.</param>
        /// <exception cref="ArgumentException">
        /// A handle does not refer to a valid subscription.
        /// This exception is thrown also if one the handles was already previously unsubscribed.
        /// </exception>
        /// <exception cref="Exception">The operation failed completely for one or more of the OPC servers involved.</exception>
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // The sequence is materialized once, because it is enumerated several times: once by
            // SingleClient and again by each grouping pass.
            var handles = handlesToUnsubscribe as int[] ?? handlesToUnsubscribe.ToArray();
            
            lock (_synchronizeItemSubscriptions)
            {
                // If all handles resolve to the same wrapped client, we can call the method on it and return.
                var client = SingleClient(handles);
                if (client != null)
                {
                    client.UnsubscribeMultipleItems(handles);
                    return;
                }

                // First of all, check that the handles refer to existing subscriptions.
                Parallelism.Maximum.GroupForEach(handles, SelectClient, CheckItemSubscriptionHandles,
                    ReferenceEqualityComparer<IEasyDAClient>.Default);

                // Unsubscribe the respective handles.
                Parallelism.Maximum.GroupForEach(handles, SelectClient,
                    (client, enumerable) => client.UnsubscribeMultipleItems(enumerable.ToArray()));
            }
        }

        /// <summary>
        /// Unsubscribes all items.
        /// </summary>
        public void UnsubscribeAllItems()
        {
            lock (_synchronizeItemSubscriptions)
            {
                // All wrappers, the fallback one included, are told to unsubscribe, regardless of
                // which technology they serve.
                Parallelism.Maximum.ForEach(_handleMappingClientDictionary.Values,
                    client => client.UnsubscribeAllItems());
            }
        }

        /// <summary>
        /// Retrieves the item change events (of active item subscriptions) that are currently queued.
        /// The maximum number of records to be read may be specified.
        /// Optionally, it also waits until at least one record is available.
        /// </summary>
        /// <param name="maximumCount">Upper bound of number of records to return.</param>
        /// <param name="millisecondsTimeout">Maximum time to wait for at least one record, in milliseconds.
        /// If -1 is specified, the method waits indefinitely. If 0 is specified, the method returns immediately.</param>
        /// <returns>An array of item change event arguments.</returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <para><i>maximumCount</i> is less than 1.</para>
        /// <para>-or-</para>
        /// <para><i>millisecondsTimeout</i> is less than -1.</para>
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges([ValueLimits(1, int.MaxValue)] int maximumCount, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
            => _itemChangedPullMerger.PullMultiple(maximumCount, millisecondsTimeout);

        #endregion // Public Methods

        #region Explicit Event Implementations

        /// <summary>
        /// Raised when an operational failure was caused by an incoming event.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler? EventingFailure;

        /// <summary>
        /// Fires when one or more item subscriptions have a new value.
        /// </summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler? ItemChanged;

        #endregion // Explicit Event Implementations

        #region Protected Methods

        /// <summary>
        /// Called after an interface is added to <see cref="InterfaceCollectionBase{T}.Interfaces"/>.
        /// </summary>
        /// <param name="service">Service instance.</param>
        protected override void AfterAdd(IEasyDAClient service)
        {
            base.AfterAdd(service);

            AddHandleMappingClient(service);
        }

        /// <summary>
        /// Called before an interface is removed from <see cref="InterfaceCollectionBase{T}.Interfaces"/>.
        /// </summary>
        /// <param name="service">Service instance.</param>
        protected override void BeforeRemove(IEasyDAClient service)
        {
            base.BeforeRemove(service);

            RemoveHandleMappingClient(service);
            // The wrapper is detached first and the client is then removed from the merger, so no
            // further changes are pulled from a client that has left the composite.
            _itemChangedPullMerger.RemoveClient(service);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="EasyDAClientCompositor"/> and optionally
        /// releases the managed resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release
        /// only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Guards repeated calls. The finalizer path passes false and skips the merger, because
            // managed objects may already be finalized.
            if (!_disposed)
            {
                if (disposing)
                {
                    _itemChangedPullMerger.Dispose();
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Finds and returns object that implements an interface (client) according to the prescribed handle.
        /// </summary>
        /// <returns>The client, or null if client cannot be found.</returns>
        [CanBeNull]
        protected virtual IEasyDAClient? FindClient(int handle)
        {
            // Only the wrappers are asked, since handles returned to callers are composite handles
            // issued by the wrappers. The first wrapper that knows the handle wins; an unknown
            // handle gives null.
            return _handleMappingClientDictionary.Values.FirstOrDefault(c => c.IsKnownItemSubscriptionHandle(handle));
        }

        /// <summary>
        /// Finds and returns object that implements an interface (client), for the specified server descriptor.
        /// </summary>
        /// <returns>The client.</returns>
        /// <remarks>The parameter <i>withHandleMapping</i> is used to disambiguate the way we obtain client
        /// for the server. It would be generally wrong to use the HandleMappingClient except for subscription related
        /// operations, because it lacks certain methods.</remarks>
        [NotNull]
        protected virtual IEasyDAClient FindClient([NotNull] ServerDescriptor serverDescriptor, [NotNull] string operationName,  bool withHandleMapping)
        {
            // For implementation of BrowseNodes, uses the implementation specific trait "DeltaVOpcServer".
            bool IsDeltaVOpcServer(ServerDescriptor sd) =>
                sd.ProgId.Equals("OPC.DeltaV.1", StringComparison.OrdinalIgnoreCase)
                || sd.Clsid == DeltaVOpcServerClsid;

            // Extract the minimal subset of traits that must be known to differentiate the server
            var serverTechnology = serverDescriptor.Technology;

            object? preferredTrait = null;

            // The DeltaV trait is applied only to BrowseNodes; every other operation on the same
            // server picks a client by technology alone.
            if (operationName == nameof(BrowseNodes) && IsDeltaVOpcServer(serverDescriptor))
            {
                preferredTrait = "NetApiEasyDAClient";
            }

            // Get the client not taking into account the handle mapping yet.
            var client = FindInterface(serverTechnology, preferredTrait);

            // If handle mapping shall be used, replace the non-mapped client with the mapped version.
            if (withHandleMapping)
            {
                // Every entry in Interfaces and the fallback client are given a wrapper in
                // AfterAdd or the constructor, so this indexer is expected to find one. The
                // wrapper is the one that issues and knows the composite handles.
                client = _handleMappingClientDictionary[client];
            }

            // Return the final client;
            return client;
        }

        /// <summary>
        /// Retrieves a service object that is associated with this object.
        /// </summary>
        /// <param name="serviceType">The object that represents the type of service object to retrieve.</param>
        /// <returns>
        /// If the method finds a corresponding service, a reference to an object that implements the requested service.
        /// Otherwise, a null reference (Nothing in Visual Basic).
        /// </returns>
        [CanBeNull]
        protected virtual object? GetService([NotNull] Type serviceType)
        {
            // The service provider is implemented to allow extending the compositor with many specialized services.
            // However, since every such special capability needs to be exposed by all clients,
            // and, in such case, its compositor version also needs to be implemented,
            // it seems less confusing to simplify the implementation using a "prominent" interface,
            // and avoid service provider implementation for now.
            return null;
        }

        /// <summary>
        /// Selects and returns an object that implements an interface (client).
        /// </summary>
        /// <returns>The client.</returns>
        [NotNull]
        protected IEasyDAClient SelectClient(int handle)
        {
            // The handle lookup uses the wrappers, so an unknown or already unsubscribed handle
            // throws ArgumentException here.
            var client = FindClient(handle);
            if (client == null)
            {
                throw new ArgumentException($"The handle value {handle} does not belong to any OPC Data Access client in the composite.")
                    .SetErrorId("BriviNex.{ED5B1F59}");
            }
            return client;
        }

        /// <summary>
        /// Selects and returns an object that implements an interface (client), for the specified server descriptor.
        /// </summary>
        /// <returns>The client.</returns>
        [NotNull]
        protected IEasyDAClient SelectClient([NotNull] ServerDescriptor serverDescriptor, [CallerMemberName] [NotNull] string operationName = "", bool withHandleMapping = true)
        {
            return FindClient(serverDescriptor, operationName, withHandleMapping);
        }

        /// <summary>
        /// If there is a single OPC Data Access client for all supplied handles, the client instance is returned.
        /// Otherwise, <b>null</b> is returned.
        /// </summary>
        /// <param name="handles">Handles to use for determining the client.</param>
        /// <returns>The client, or null if there are multiple clients involved.</returns>
        /// <exception cref="ArgumentException">At least one handle cannot be mapped to a client.</exception>
        /// <exception cref="ArgumentNullException"><i>handles</i> is a <b>null</b> reference (<b>Nothing</b> in Visual Basic).</exception>
        [CanBeNull]
        protected IEasyDAClient? SingleClient([NotNull] IEnumerable<int> handles)
        {
            var array = handles as int[] ?? handles.ToArray();
            var length = array.Length;
            // Zero handles gives null, so callers take the grouped path. One handle needs no set,
            // but still throws if that handle is unknown.
            switch (length)
            {
                case 0: return null;
                case 1: return SelectClient(array[0]);
            }

            // Reference equality groups handles by wrapper instance; each handle is resolved, so
            // any unknown handle throws before a result is given.
            var clientSet = new HashSet<IEasyDAClient>(ReferenceEqualityComparer<IEasyDAClient>.Default);
            foreach (var handle in array)
            {
                clientSet.Add(SelectClient(handle));
            }

            if (clientSet.Count != 1) return null;

            return clientSet.First();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds a client to the handle mapping dictionary.
        /// </summary>
        /// <param name="service"></param>
        private void AddHandleMappingClient([NotNull] IEasyDAClient service)
        {
            // Create the handle mapping wrapper.
            var client = new HandleMappingEasyDAClient(_cookieManager, service);
            // The wrapper's events are forwarded with the composite as sender, so subscribers see
            // one source whichever client raised the event.
            client.EventingFailure += ServiceOnEventingFailure;
            client.ItemChanged += ServiceOnItemChanged;

            // Store in the dictionary.
            _handleMappingClientDictionary.AddNew(service, client);
        }

        /// <summary>
        /// Checks that all given handles are known to the given client.
        /// </summary>
        /// <param name="client">The client to check the handles with.</param>
        /// <param name="handles">The handles to check.</param>
        /// <exception cref="ArgumentException">A handle is not known to the client.</exception>
        private static void CheckItemSubscriptionHandles([NotNull] IEasyDAClient client, [NotNull] IEnumerable<int> handles)
        {
            var handleArray = handles.ToArray();
            for (var index = 0; index < handleArray.Length; index++)
            {
                var handle = handleArray[index];
                if (!client.IsKnownItemSubscriptionHandle(handle))
                {
                    // The index refers to the position within this client's group, not within the
                    // caller's original array.
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                            "Unknown handle {0} at index {1} in an argument to composite OPC Data Access client.", handle, index))
                        .SetErrorId("BriviNex.{5A4DA1B2}");
                }
            }
        }

        /// <summary>
        /// Finds the interface based on the necessary and preferred traits of the client.
        /// </summary>
        /// <returns>The interface that has the best match with the set of traits.
        /// If no match is found, returns the client that reports the technology as unsupported.</returns>
        [NotNull]
        private IEasyDAClient FindInterface(OpcTechnologies serverTechnology, [CanBeNull] object? preferredTrait)
        {
            // Find a client that supports the given server technology.
            // Also, try to make it support the preferentialTraits, if such were present.
            var client = Interfaces.PreferredOrFirstOrDefault(
                c => (c.SupportedTechnologies & serverTechnology) != 0,
                preferredTrait == null ? null : c => {
                    // A client that does not expose IQueryTraits, or whose GetService returns
                    // null, simply lacks the preferred trait and may still be chosen as the first
                    // technology match.
                    var tc = (IQueryTraits?)c.GetService(typeof(IQueryTraits));
                    return tc != null && tc.HasTrait(preferredTrait);
                }
            );

            // A null result means no client in Interfaces supports the technology.
            if (client != null)
            {
                return client;
            }

            // If no efficient match was found, select the technology-unsupported client, which returns errors.
            return _technologyUnsupportedClient;
        }

        /// <summary>Evaluates object invariant.</summary>
        /// <remarks>To be used in Debug.Assert(ObjectInvariant()).</remarks>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(_handleMappingClientDictionary != null);
            Debug.Assert(_synchronizeItemSubscriptions != null);
            Debug.Assert(_technologyUnsupportedClient != null);
            Debug.Assert(Interfaces != null);
        }

        /// <summary>
        /// Removes a client from the handle mapping dictionary.
        /// </summary>
        /// <param name="service"></param>
        private void RemoveHandleMappingClient([NotNull] IEasyDAClient service)
        {
            // Find the handle mapping client.
            var client = _handleMappingClientDictionary[service];

            // Remove from the dictionary.
            _handleMappingClientDictionary.RemoveExisting(service);

            // Unlink events.
            client.EventingFailure -= ServiceOnEventingFailure;
            // The handlers are detached after removal from the dictionary, so the removed client's
            // wrapper no longer raises events through the composite.
            client.ItemChanged -= ServiceOnItemChanged;
        }

        /// <summary>
        /// Handles the EventingFailure event of the service.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="failureEventArgs">The <see cref="FailureEventArgs"/> instance containing the event data.</param>
        private void ServiceOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
        {
            EventingFailure?.Invoke(this, failureEventArgs);
        }

        /// <summary>
        /// Handles the ItemChanged event of the service.
        /// </summary>
        /// <param name="sender">The event source.</param>
        /// <param name="itemChangedEventArgs">The <see cref="EasyDAItemChangedEventArgs"/> instance containing the event data.</param>
        private void ServiceOnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            ItemChanged?.Invoke(this, itemChangedEventArgs);
        }

        #endregion // Private Methods


        #region Private Constants

        // DeltaV OPC Server CLSID - implementation-specific trait.
        private static readonly Guid DeltaVOpcServerClsid = new Guid("{c3b72ab1-6b33-11d0-9007-0020afb6cf9f}");

        #endregion

        #region Private Fields

        [NotNull]
        private readonly CookieManager _cookieManager;

        [NotNull]
        private readonly PullMerger<IEasyDAClient, EasyDAItemChangedEventArgs> _itemChangedPullMerger;

        // Implements IDisposable.
        private bool _disposed;

        [ElementsNotNull]
        [NotNull]
        private readonly Dictionary<IEasyDAClient, HandleMappingEasyDAClient> _handleMappingClientDictionary
            = new Dictionary<IEasyDAClient, HandleMappingEasyDAClient>(ReferenceEqualityComparer<IEasyDAClient>.Default);

        // Compositor must synchronize creation/removal of item subscriptions and certain other operations.
        [NotNull]
        private readonly object _synchronizeItemSubscriptions = new object();

        [NotNull]
        private readonly TechnologyUnsupportedEasyDAClient _technologyUnsupportedClient
            = new TechnologyUnsupportedEasyDAClient();

        #endregion


        #region Private Fields backing Public Properties

        /// <summary>
        /// Defaults to 0 until set; the getter returns this cached value, not any client's own
        /// value.
        /// </summary>
        private int _pullItemChangedQueueCapacity;

        #endregion

    }
}
