using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// Composite of instances of <see cref="IEasyDAClient"/>.
    /// </summary>
    [ToolboxItem(false),
     SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling"),
     SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix"),
     SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable"),
     Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class EasyDAClientCompositor : InterfaceCompositorBase<IEasyDAClient>, IDisposable, IEasyDAClient, IServiceProvider
    {
        private bool _disposed; // initialized to false

        // ReSharper disable once NotNullMemberIsNotInitialized
        public EasyDAClientCompositor()
        {
            // The merger is given the live member collection and a pull delegate, so members added
            // later are also polled for queued change notifications.
            _itemChangedPullMerger = new PullMerger<IEasyDAClient, EasyDAItemChangedEventArgs>(Interfaces,
                (client, timeout) => client.PullMultipleItemChanges(timeout));
        }

        ~EasyDAClientCompositor()
        {
            Dispose(false);
        }

        private static void CheckItemSubscriptionHandles([NotNull] IEasyDAClient client,
            [NotNull] IEnumerable<int> handles)
        {
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(handles, "handles");
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after an explicit dispose keeps the finalizer from calling
            // Dispose(false) a second time.
            GC.SuppressFinalize(this);
        }

        [return: CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            // The explicit interface forwards to the overridable GetService, which returns null
            // for every type unless a subclass answers it.
            NoContract.RequiresNotNull(serviceType, "serviceType");

            return GetService(serviceType);
        }

        /// <summary>
        /// Gets the handle ranges supported by this EasyDAClient.
        /// </summary>
        public IEnumerable<Int32Range> HandleRanges
        {
            get
            {
                var resultList = new List<Int32Range>();
                foreach (var client in Interfaces)
                {
                    // Concatenated without merging or deduplication, one entry per range of each
                    // member. For example, members with ranges [1..100] and [101..200] give two
                    // ranges.
                    resultList.AddRange(client.HandleRanges);
                }
                return resultList;
            }
        }

        /// <summary>
        /// Gets the connection technologies supported by this EasyDAClient.
        /// </summary>
        public OpcTechnologies SupportedTechnologies
        {
            // Union of flags. For example, a member with technology A and one with B report A|B,
            // and with no members the result is None.
            get { return Interfaces.Aggregate(OpcTechnologies.None, (current, client) => current | client.SupportedTechnologies); }
        }

        /// <summary>
        /// Determines whether the specified item subscription handle was created by this instance.
        /// </summary>
        /// <param name="handle">The item subscription handle. </param>
        /// <returns>
        ///   <para><c>true</c> if the item subscription handle was created by this instance, <c>false</c> otherwise.</para>
        /// </returns>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            // Taken under the same lock as subscribe, change and unsubscribe, so the answer is not
            // read while subscriptions are being altered. A handle outside every member's ranges
            // returns false without routing.
            lock (_synchronizeItemSubscriptions)
            {
                return Interfaces.Any(client => client.HandleRanges.Any(range => range.Contains(handle)))
                    && SelectClient(handle).IsKnownItemSubscriptionHandle(handle);
            }
        }

        /// <summary>
        /// Performs a read of multiple items.
        /// </summary>
        /// <param name="argumentsArray">Operation arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // Requests are grouped by the member that handles each server's technology. Each group
            // goes to its member as one array, and the groups run in parallel.
            return Parallelism.Maximum.GroupSelect(argumentsArray,
                arguments => SelectClient(arguments.ServerDescriptor),
                (client, enumerable) => client.ReadMultipleItems(enumerable.ToArray()));
        }

        /// <summary>
        /// Performs a read of multiple item values.
        /// </summary>
        /// <param name="argumentsArray">Operation arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public BriviNex.BaseLib.OperationModel.ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            return Parallelism.Maximum.GroupSelect(argumentsArray,
                arguments => SelectClient(arguments.ServerDescriptor),
                (client, enumerable) => client.ReadMultipleItemValues(enumerable.ToArray()));
        }

        /// <summary>
        /// Gets multiple property values.
        /// </summary>
        /// <param name="argumentsArray">Operation arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public BriviNex.BaseLib.OperationModel.ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            return Parallelism.Maximum.GroupSelect(argumentsArray,
                arguments => SelectClient(arguments.ServerDescriptor),
                (client, enumerable) => client.GetMultiplePropertyValues(enumerable.ToArray()));
        }

        /// <summary>
        /// Performs a write of multiple items.
        /// </summary>
        /// <param name="argumentsArray">Operation arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public BriviNex.BaseLib.OperationModel.OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            return Parallelism.Maximum.GroupSelect(argumentsArray,
                arguments => SelectClient(arguments.ServerDescriptor),
                (client, enumerable) => client.WriteMultipleItems(enumerable.ToArray()));
        }

        /// <summary>
        /// Performs a write of multiple item values.
        /// </summary>
        /// <param name="argumentsArray">Operation arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public BriviNex.BaseLib.OperationModel.OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            return Parallelism.Maximum.GroupSelect(argumentsArray,
                arguments => SelectClient(arguments.ServerDescriptor),
                (client, enumerable) => client.WriteMultipleItemValues(enumerable.ToArray()));
        }

        /// <summary>
        /// Browses node elements.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="parentNodeDescriptor">The parent node descriptor.</param>
        /// <param name="browseParameters">The browse parameters.</param>
        public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            return SelectClient(serverDescriptor).BrowseNodes(serverDescriptor,
                parentNodeDescriptor, browseParameters);
        }

        /// <summary>
        /// Browses access paths available to read/write a node.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            return SelectClient(serverDescriptor).BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Browses property elements.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            return SelectClient(serverDescriptor).BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Creates multiple item subscriptions.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">The arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Holding the lock while creating subscriptions keeps handle lookups and changes from
            // running against a partly created set. Requests are grouped by the member that
            // handles each server's technology, and each group runs in parallel.
            lock (_synchronizeItemSubscriptions)
            {
                return Parallelism.Maximum.GroupSelect(itemSubscriptionArgumentsArray,
                    arguments => SelectClient(arguments.ServerDescriptor),
                    (client, enumerable) => client.SubscribeMultipleItems(enumerable.ToArray()));
            }
        }

        /// <summary>
        /// Changes multiple item subscriptions.
        /// </summary>
        /// <param name="argumentsArray">Operation arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            lock (_synchronizeItemSubscriptions)
            {
                // Fast path: when every handle belongs to the same member, the whole array is
                // passed through unchanged, with no grouping and no copying. An empty array leaves
                // SingleClient returning null and falls through to the staged path, where both
                // stages have nothing to group.
                IEasyDAClient singleClient = SingleClient(argumentsArray.Select(args => args.Handle));
                if (singleClient != null)
                {
                    singleClient.ChangeMultipleItemSubscriptions(argumentsArray);
                    return;
                }

                // Check stage
                Parallelism.Maximum.GroupForEach(argumentsArray,
                    arguments => SelectClient(arguments.Handle),
                    (client, enumerable) => CheckItemSubscriptionHandles(client,
                        enumerable.Select(arguments => arguments.Handle)),
                    ReferenceEqualityComparer<IEasyDAClient>.Instance);

                // Execution stage
                Parallelism.Maximum.GroupForEach(argumentsArray,
                    arguments => SelectClient(arguments.Handle),
                    (client, enumerable) => client.ChangeMultipleItemSubscriptions(enumerable.ToArray()));
            }
        }

        /// <summary>
        /// Unsubscribes multiple items from a previously-enabled item subscription.
        /// </summary>
        /// <param name="handlesToUnsubscribe">Handles of the item subscriptions to be unsubscribed.</param>
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // Materialised once because the sequence is enumerated up to three times: by
            // SingleClient, by the check stage and by the execution stage. A lazy source would
            // otherwise be re-evaluated and might yield different handles each time.
            int[] handles = handlesToUnsubscribe as int[] ?? handlesToUnsubscribe.ToArray();

            lock (_synchronizeItemSubscriptions)
            {
                // Same two-stage pattern as ChangeMultipleItemSubscriptions: pass straight through
                // to the single owner, or else route every handle before any member unsubscribes.
                IEasyDAClient singleClient = SingleClient(handles);
                if (singleClient != null)
                {
                    singleClient.UnsubscribeMultipleItems(handles);
                    return;
                }

                // Check stage
                Parallelism.Maximum.GroupForEach(handles,
                    SelectClient,
                    CheckItemSubscriptionHandles,
                    ReferenceEqualityComparer<IEasyDAClient>.Instance);

                // Execution stage
                Parallelism.Maximum.GroupForEach(handles,
                    SelectClient,
                    (client, enumerable) => client.UnsubscribeMultipleItems(enumerable.ToArray()));
            }
        }

        /// <summary>
        /// Unsubscribe all items.
        /// </summary>
        public void UnsubscribeAllItems()
        {
            // Sent to every member regardless of which handles it holds. Members run in parallel.
            Parallelism.Maximum.ForEach(Interfaces,
                client => client.UnsubscribeAllItems());
        }

        /// <summary>
        /// Waits until an <see cref="ItemChanged"/> is raised.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// A timeout expressed as the number of milliseconds to wait.
        /// </param>
        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // Takes a notification from whichever member's queue the merger yields, waiting up to
            // the given timeout.
            return _itemChangedPullMerger.Pull(millisecondsTimeout);
        }

        /// <summary>
        /// Waits until one or more <see cref="ItemChanged"/> events are raised.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// A timeout expressed as the number of milliseconds to wait.
        /// </param>
        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            // Collects notifications queued across all members within the timeout.
            return _itemChangedPullMerger.PullMultiple(millisecondsTimeout);
        }

        [NotNull]
        private readonly PullMerger<IEasyDAClient, EasyDAItemChangedEventArgs> _itemChangedPullMerger;

        [NotNull]
        private readonly object _synchronizeItemSubscriptions = new object();

        /// <summary>
        /// Occurs when an asynchronous operation fails.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void AfterAdd(IEasyDAClient service)
        {
            base.AfterAdd(service);

            // Subscribing on add and unsubscribing in BeforeRemove keeps each member's handlers
            // attached exactly once while it belongs to the composite.
            service.EventingFailure += ServiceOnEventingFailure;
            service.ItemChanged += ServiceOnItemChanged;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void BeforeRemove(IEasyDAClient service)
        {
            base.BeforeRemove(service);

            service.EventingFailure -= ServiceOnEventingFailure;
            service.ItemChanged -= ServiceOnItemChanged;

            // The removed member's pending notifications are no longer merged, so later pulls
            // never reach a member that has left the composite.
            _itemChangedPullMerger.RemoveClient(service);
        }

        /// <summary>
        /// Occurs when data for a subscribed item change.
        /// </summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;

        protected virtual void Dispose(bool disposing)
        {
            // Derived classes that override must still end with the object marked as disposed.
            Contract.Ensures(_disposed);
        }

        [CanBeNull]
        protected virtual object GetService([NotNull] Type serviceType)
        {
            ContractUtils.RequiresNotNull(serviceType, "serviceType");

            return null;
        }

        /// <summary>
        /// Selects the client by specified item subscription handle.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <returns>The selected client.</returns>
        [NotNull]
        protected IEasyDAClient SelectClient(int handle)
        {
            ContractUtils.EnsuresNotNullResult<IEasyDAClient>();
            IEasyDAClient result;
            try
            {
                // Exactly one member must own a range containing the handle. Single throws when no
                // range matches or when two members both claim it, so overlapping handle ranges
                // between members make every handle in the overlap unroutable. Either failure is
                // wrapped so the caller sees which handle could not be routed.
                result = Interfaces.Single(client => client.HandleRanges
                    .Any(range => range.Contains(handle)));
            }
            catch (Exception exception)
            {
                throw FrameworkUtils.ExceptionNoException("ItemSubscriptionHandle", handle, exception);
            }
            return result;
        }

        /// <summary>
        /// Selects the client by specified server technology.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <returns>The selected client.</returns>
        [NotNull]
        protected IEasyDAClient SelectClient([NotNull] ServerDescriptor serverDescriptor)
        {
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.EnsuresNotNullResult<IEasyDAClient>();
            IEasyDAClient result;
            try
            {
                OpcTechnologies serverTechnology = serverDescriptor.Technology;
                // Routing by technology needs exactly one member whose supported technologies
                // share at least one flag with the server's. If two members both support a
                // technology, Single throws, so members added to the composite must have disjoint
                // technology sets.
                result = Interfaces.Single(c => (c.SupportedTechnologies & serverTechnology) != OpcTechnologies.None);
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Selects across the specified item subscription handles a single client.
        /// </summary>
        /// <param name="handles">The handles.</param>
        /// <returns>The single client, if all handles are associated with a single client. <b>null</b> otherwise.</returns>
        /// <remarks>
        /// If the method returns <b>null</b>, the handles correspond to two or more different clients.
        /// </remarks>
        [CanBeNull]
        protected IEasyDAClient SingleClient([NotNull] IEnumerable<int> handles)
        {
            ContractUtils.RequiresNotNull(handles, "handles");
            IEasyDAClient sameHandle = null;
            // Returns on the first handle whose owner differs from the first owner, so handles
            // after it are never routed. An empty sequence returns null, which callers treat like
            // a mix of owners. A handle owned by no member throws from SelectClient, not null.
            foreach (int itemSubscriptionHandle in handles)
            {
                IEasyDAClient handleClient = SelectClient(itemSubscriptionHandle);
                if (sameHandle == null)
                {
                    sameHandle = handleClient;
                    continue;
                }
                // Compared by reference, matching the reference comparer used for grouping in the
                // staged paths, so two members that compare equal by value are still kept apart.
                if (ReferenceEquals(handleClient, sameHandle))
                    continue;
                return null;
            }
            return sameHandle;
        }

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_itemChangedPullMerger != null);
            Contract.Invariant(_synchronizeItemSubscriptions != null);
        }

        private void ServiceOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs failureEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(failureEventArgs, "failureEventArgs");
        }

        private void ServiceOnItemChanged([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(itemChangedEventArgs, "itemChangedEventArgs");
        }
    }
}
