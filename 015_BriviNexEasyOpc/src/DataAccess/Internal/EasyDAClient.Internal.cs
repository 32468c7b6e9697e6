using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    #region class FailingEasyDAClient

    /// <summary>
    /// Serves as a base class for all failing OPC Data Access client implementations.
    /// Failing clients are clients that always throw an exception, based on one particular condition.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.54.1311.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    public abstract class FailingEasyDAClient : IEasyDAClient, IServiceProvider
    {
        #region Private constants

        /// <summary>
        /// Every failing result, failure event and OpcException from this class carries this same
        /// code.
        /// </summary>
        private const int ErrorCode = -1;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="FailingEasyDAClient"/> class.
        /// </summary>
        /// <param name="supportedTechnologies">
        /// The technologies supported by an instance of the user class.
        /// The value can be specified freely.
        /// </param>
        /// <remarks>
        /// EasyOPC provides its own facility to license its components,
        /// and therefore there is no need (and no recommended way) to force the calling code to specify licensing parameters
        /// (such as licence keys, developer name and so on) when instantiating classes.
        /// <para/>
        /// To prevent classes from being licensed, EasyOPC allows you to set <see cref="SupportedTechnologies"/> property to <see cref="OpcTechnologies.None"/>
        /// and then use those classes.
        /// If the classes are used before the <see cref="SupportedTechnologies"/> property is modified, the judgement happens.
        /// In the unallowed case, the classes will throw license exceptions.
        /// <para/>
        /// <seealso cref="IEasyDAClient.SupportedTechnologies">IEasyDAClient.SupportedTechnologies</seealso>
        /// </remarks>
        protected FailingEasyDAClient(OpcTechnologies supportedTechnologies)
        {
            // The private setter is used only here, so the reported technologies never change
            // after construction.
            SupportedTechnologies = supportedTechnologies;

            // Each instance has its own table. Handles are allocated relative to the offset
            // supplied by the subclass.
            _handleManager = new HandleManager<Tuple<EasyDAItemSubscriptionArguments, FailingEasyDAClient>>(HandleOffset);
        }

        #endregion

        #region IServiceProvider methods

        /// <summary>
        /// Returns an object that implements the specified service.
        /// </summary>
        /// <param name="serviceType">The service to get.</param>
        /// <returns>
        /// An object that implements the <paramref name="serviceType"/> service,
        /// or <see langword="null"/> if no such service is found.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">The <paramref name="serviceType"/> parameter is a null reference.</exception>
        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // Only IEasyDAClient is served. Every other type yields null.
            if (serviceType == typeof(IEasyDAClient))
                return this;
            return null;
        }

        #endregion

        #region IEasyDAClient methods

        /// <summary>
        /// Gets the <see cref="IEasyDAClient.HandleRanges"/> property.
        /// </summary>
        public IEnumerable<Int32Range> HandleRanges
        {
            // This is a single range from HandleOffset to HandleOffset + 0x0FFFFFFF, that is
            // 268,435,455 handles above the offset. The range is computed from HandleOffset on
            // each read and does not depend on which handles are currently allocated.
            get { return new[] { Int32Range.Create(HandleOffset, HandleOffset + 0x0FFFFFFF) }; }
        }

        /// <summary>
        /// Reports the technologies that an instance of the user class supports and can be licensed for.
        /// </summary>
        public OpcTechnologies SupportedTechnologies { get; private set; }

        /// <summary>
        /// Tests whether the specified handle is a known item subscription handle.
        /// </summary>
        /// <param name="handle">
        /// The item subscription handle to test.
        /// </param>
        /// <remarks>
        /// To test whether a handle is an item subscription handle, at all, please use the <see cref="HandleRanges"/> property instead.
        /// The value returned by <see cref="HandleRanges"/> is constant; the value returned by <see cref="IsKnownItemSubscriptionHandle"/> varies in time.
        /// <para/>
        /// <seealso cref="IEasyDAClient.IsKnownItemSubscriptionHandle">IEasyDAClient.IsKnownItemSubscriptionHandle</seealso>
        /// </remarks>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            // The same lock guards the handle table in subscribe, change and unsubscribe. A .NET
            // Monitor is re-entrant, so those methods can call this one while already holding the
            // lock.
            lock (_serialize)
            {
                // If the handle is in the lookup table, it is known ...
                Tuple<EasyDAItemSubscriptionArguments, FailingEasyDAClient> subscriptionArgumentsAndClient;
                // A handle counts as known only if its entry was stored by this same client
                // instance.
                if (_handleManager.FindObject(handle, out subscriptionArgumentsAndClient))
                    return (subscriptionArgumentsAndClient.Item2 == this);

                // Otherwise, it is not know.
                return false;
            }
        }

        /// <summary>
        /// Reads multiple items.
        /// </summary>
        /// <param name="argumentsArray">An array containing details of the items to read.</param>
        /// <returns>
        /// The array of results.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.ReadMultipleItems">IEasyDAClient.ReadMultipleItems</seealso>
        /// </remarks>
        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // A null array is rejected. An empty array passes and yields an empty result array.
            Always.RequiresNotNull(argumentsArray, nameof(argumentsArray));
            // All elements are checked before any result is built, so one null element fails the
            // whole call with ArgumentException.
            Always.Requires<ArgumentException>(Check.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");

            int count = argumentsArray.Length;
            DAVtqResult[] outputArray = new DAVtqResult[count];
            for (int index = 0; index < count; index++)
            {
                DAReadItemArguments arguments = argumentsArray[index];
                // Nothing is thrown per item. Each result carries the subclass's exception and
                // ErrorCode, and keeps the caller's State.
                var exception = CreateInnerException(arguments.ServerDescriptor);
                // Results line up by index with the input: result i belongs to argumentsArray[i].
                outputArray[index] = new DAVtqResult(arguments.State, exception, ErrorCode);
            }

            return outputArray;
        }

        /// <summary>
        /// Reads multiple items, returning only the values of the items.
        /// </summary>
        /// <param name="argumentsArray">An array containing details of the items to read.</param>
        /// <returns>
        /// The array of results.
        /// </returns>
        /// <remarks>
        /// This method is the same as <see cref="ReadMultipleItems"/>,
        /// except that the result contains only the item values, not the timestamps and qualities.
        /// <para/>
        /// <seealso cref="IEasyDAClient.ReadMultipleItemValues">IEasyDAClient.ReadMultipleItemValues</seealso>
        /// <para/>
        /// <seealso cref="ReadMultipleItems"/>
        /// </remarks>
        public ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            // The validation rules are the same as in ReadMultipleItems: null array or null
            // element is rejected, and an empty array gives an empty result.
            Always.RequiresNotNull(argumentsArray, nameof(argumentsArray));
            Always.Requires<ArgumentException>(Check.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");

            int count = argumentsArray.Length;
            var outputArray = new ValueResult[count];
            for (int index = 0; index < count; index++)
            {
                DAReadItemArguments arguments = argumentsArray[index];
                var exception = CreateInnerException(arguments.ServerDescriptor);
                // Every item gets a failed ValueResult carrying the caller's State.
                outputArray[index] = new ValueResult(arguments.State, exception, ErrorCode);
            }

            return outputArray;
        }

        /// <summary>
        /// Reads multiple OPC Data Access properties.
        /// </summary>
        /// <param name="argumentsArray">An array containing details of the items to read.</param>
        /// <returns>
        /// The array of results.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.GetMultiplePropertyValues">IEasyDAClient.GetMultiplePropertyValues</seealso>
        /// </remarks>
        public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            // The validation rules are the same as in ReadMultipleItems: null array or null
            // element is rejected, and an empty array gives an empty result.
            Always.RequiresNotNull(argumentsArray, nameof(argumentsArray));
            Always.Requires<ArgumentException>(Check.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");

            int count = argumentsArray.Length;
            var outputArray = new ValueResult[count];
            for (int index = 0; index < count; index++)
            {
                DAPropertyArguments arguments = argumentsArray[index];
                var exception = CreateInnerException(arguments.ServerDescriptor);
                // Every property read fails in the same way as an item read, with the same
                // ErrorCode.
                outputArray[index] = new ValueResult(arguments.State, exception, ErrorCode);
            }

            return outputArray;
        }

        /// <summary>
        /// Writes multiple items.
        /// </summary>
        /// <param name="argumentsArray">An array containing details of the items to write.</param>
        /// <returns>
        /// The array of results.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.WriteMultipleItems">IEasyDAClient.WriteMultipleItems</seealso>
        /// <para/>
        /// <seealso cref="WriteMultipleItemValues"/>
        /// </remarks>
        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            // The validation rules are the same as in ReadMultipleItems: null array or null
            // element is rejected, and an empty array gives an empty result.
            Always.RequiresNotNull(argumentsArray, nameof(argumentsArray));
            Always.Requires<ArgumentException>(Check.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");

            int count = argumentsArray.Length;
            var outputArray = new OperationResult[count];
            for (int index = 0; index < count; index++)
            {
                DAItemVtqArguments arguments = argumentsArray[index];
                var exception = CreateInnerException(arguments.ServerDescriptor);
                // Every write is reported as failed per item; nothing is thrown.
                outputArray[index] = new OperationResult(arguments.State, exception, ErrorCode);
            }

            return outputArray;
        }

        /// <summary>
        /// Writes multiple item values only.
        /// </summary>
        /// <param name="argumentsArray">An array containing details of the items to write.</param>
        /// <returns>
        /// The array of results.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.WriteMultipleItemValues">IEasyDAClient.WriteMultipleItemValues</seealso>
        /// <para/>
        /// <seealso cref="WriteMultipleItems"/>
        /// </remarks>
        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            // The validation rules are the same as in ReadMultipleItems: null array or null
            // element is rejected, and an empty array gives an empty result.
            Always.RequiresNotNull(argumentsArray, nameof(argumentsArray));
            Always.Requires<ArgumentException>(Check.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");

            int count = argumentsArray.Length;
            var outputArray = new OperationResult[count];
            for (int index = 0; index < count; index++)
            {
                DAItemValueArguments arguments = argumentsArray[index];
                var exception = CreateInnerException(arguments.ServerDescriptor);
                // Every write of a bare value is reported as failed per item; nothing is thrown.
                outputArray[index] = new OperationResult(arguments.State, exception, ErrorCode);
            }

            return outputArray;
        }

        /// <summary>
        /// Browse Data Access servers on a particular host.
        /// </summary>
        /// <param name="location">
        /// The name of remote node to browse. Specify <b>null</b> for local node.
        /// </param>
        /// <param name="technologies">The OPC technologies to browse for.</param>
        /// <returns>
        /// The collection of OPC Data Access servers.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.BrowseServers">IEasyDAClient.BrowseServers</seealso>
        /// </remarks>
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            Always.RequiresNotNull(location, nameof(location));

            // The result is always empty, for any location and any technologies. Unlike the browse
            // methods below, this one does not throw.
            return ServerElementCollection.Empty;
        }

        /// <summary>
        /// Browses a node hierarchy.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of an OPC server.</param>
        /// <param name="parentNodeDescriptor">Descriptor of the parent node.</param>
        /// <param name="browseParameters">Definition of parameters that determine details of browse.</param>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.BrowseNodes">IEasyDAClient.BrowseNodes</seealso>
        /// </remarks>
        public AddressSpace.DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            // Browsing has no per-element results, so the failure is thrown as an OpcException
            // instead.
            throw CreateOpcException(serverDescriptor);
        }

        /// <summary>
        /// Browses an address space for access paths for a given node descriptor, based on that node descriptor's
        /// item identifier and item access path.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of an OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the parent node.</param>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.BrowseAccessPaths">IEasyDAClient.BrowseAccessPaths</seealso>
        /// </remarks>
        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // This throws the same OpcException as BrowseNodes, after the same argument checks.
            throw CreateOpcException(serverDescriptor);
        }

        /// <summary>
        /// Browses for properties of a node.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of an OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the node.</param>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.BrowseProperties">IEasyDAClient.BrowseProperties</seealso>
        /// </remarks>
        public AddressSpace.DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // This throws the same OpcException as BrowseNodes, after the same argument checks.
            throw CreateOpcException(serverDescriptor);
        }

        /// <summary>
        /// Subscribes a collection of items.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">Array of details on items to subscribe.</param>
        /// <returns>
        /// The array of handles for the item subscription.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.SubscribeMultipleItems">IEasyDAClient.SubscribeMultipleItems</seealso>
        /// </remarks>
        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            Always.RequiresNotNull(itemSubscriptionArgumentsArray, nameof(itemSubscriptionArgumentsArray));
            // All elements are checked before any handle is allocated. A null element therefore
            // leaves the handle table unchanged.
            Always.Requires<ArgumentException>(Check.ForAll(itemSubscriptionArgumentsArray, elem => elem != null), "Null element in itemSubscriptionArgumentsArray.");

            // Build arrays of handles and event handler arguments.
            int count = itemSubscriptionArgumentsArray.Length;
            var outputArray = new int[count];
            var eventArgsArray = new EasyDAItemChangedEventArgs[count];
            // Handles are allocated and event arguments built under the lock. The events are
            // raised only after the lock is released, so handler code never runs while the lock is
            // held.
            lock (_serialize)
            {
                int index = 0;
                foreach (EasyDAItemSubscriptionArguments itemSubscriptionArguments in itemSubscriptionArgumentsArray)
                {
                    // Remember the arguments along with this object in the lookup table so that other methods
                    // can find the original arguments and this client object.
                    int handle = _handleManager.AllocateHandle(new Tuple<EasyDAItemSubscriptionArguments, FailingEasyDAClient>(itemSubscriptionArguments, this));

                    // Assign the handle to the output array.
                    outputArray[index] = handle;

                    // The exception and ErrorCode go into the event arguments, so each subscriber
                    // is told of the failure at once through events rather than through a thrown
                    // exception.
                    var exception = CreateInnerException(itemSubscriptionArguments.ServerDescriptor);
                    var eventArgs = new EasyDAItemChangedEventArgs(itemSubscriptionArguments) { Exception = exception, ErrorCode = ErrorCode };
                    eventArgsArray[index] = eventArgs;

                    index++;
                }
            }

            // Trigger the failure event for each item.
            var itemChangedHandler = ItemChanged;
            // The handler list was read once before this loop. Handlers added or removed while the
            // loop runs do not change who is notified during this call.
            foreach (var eventArgs in eventArgsArray)
            {
                if (itemChangedHandler != null)
                    itemChangedHandler(this, eventArgs);

                // The per-subscription callback runs after ItemChanged for the same item, if a
                // callback was given.
                eventArgs.Arguments.Callback?.Invoke(this, eventArgs);
            }

            // The handles are returned even though every item failed. They stay known until they
            // are unsubscribed, so callers can later change or unsubscribe them in the usual way.
            return outputArray;
        }

        /// <summary>
        /// Changes the settings of a collection of existing item subscriptions.
        /// </summary>
        /// <param name="argumentsArray">Array of parameters that determine the item subscription to change.</param>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.ChangeMultipleItemSubscriptions">IEasyDAClient.ChangeMultipleItemSubscriptions</seealso>
        /// </remarks>
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            Always.RequiresNotNull(argumentsArray, nameof(argumentsArray));
            Always.Requires<ArgumentException>(Check.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");

            // This only validates. Nothing about the subscriptions is stored or changed, so a call
            // with all known handles has no effect.
            lock (_serialize)
            {
                for (int index = 0; index < argumentsArray.Length; index++)
                {
                    int handle = argumentsArray[index].Handle;
                    // The first unknown handle throws, and its index is given in the message. An
                    // empty array passes.
                    if (!IsKnownItemSubscriptionHandle(handle))
                    {
                        throw new ArgumentException(String.Format(System.Globalization.CultureInfo.CurrentCulture, "Attempt to change an item subscription using an unknown handle " +
                            "{0} at index {1} in failing OPC Data Access client.", handle, index));
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes a collection of existing item subscriptions.
        /// </summary>
        /// <param name="handlesToUnsubscribe">Enumerable collection of handles to unsubscribe.</param>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.UnsubscribeMultipleItems">IEasyDAClient.UnsubscribeMultipleItems</seealso>
        /// </remarks>
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            Always.RequiresNotNull(handlesToUnsubscribe, nameof(handlesToUnsubscribe));

            // List all the subscription handles as an array, giving us also the count ...
            lock (_serialize)
            {
                // The sequence is enumerated exactly once, inside the lock.
                var handles = handlesToUnsubscribe.ToArray();
                var count = handles.Length;

                // Check existence of all the handles ...
                for (int index = 0; index < count ; index++)
                {
                    int handle = handles[index];
                    // All handles are checked before any is freed. A single unknown handle
                    // therefore throws and leaves every subscription in place.
                    if (!IsKnownItemSubscriptionHandle(handle))
                        throw new ArgumentException(String.Format(System.Globalization.CultureInfo.CurrentCulture, "Attempt to unsubscribe an item subscription using an unknown handle " +
                            "{0} at index {1} in failing OPC Data Access client.", handle, index));
                }

                // Remove all handles and their arguments from the lookup table ...
                foreach (int handle in handles)
                    _handleManager.FreeHandle(handle);
            }
        }

        /// <summary>
        /// Unsubscribes all items subscriptions.
        /// </summary>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.UnsubscribeAllItems">IEasyDAClient.UnsubscribeAllItems</seealso>
        /// </remarks>
        public void UnsubscribeAllItems()
        {
            lock (_serialize)
            {
                // This frees every handle in this instance's table and raises no events. It
                // succeeds even when the table is empty.
                _handleManager.FreeAllHandles();
            }
        }

        /// <summary>
        /// Pulls an eventing notification from the internal item change queue.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Number of milliseconds to wait. Pass <see langword="Timeout.Infinite"/> to wait indefinitely.
        /// </param>
        /// <returns>
        /// The data from the notification; or <see langword="null"/> if the wait was terminated by timeout.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.PullItemChanged">IEasyDAClient.PullItemChanged</seealso>
        /// </remarks>
        [CanBeNull]
        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // The timeout is validated first, so an invalid timeout gives ArgumentException rather
            // than NotSupportedException.
            Always.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            // This class does not have queues, so there is nothing that we can pull.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Pulls a set of eventing notifications from the internal item change queue.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Number of milliseconds to wait. Pass <see langword="Timeout.Infinite"/> to wait indefinitely.
        /// </param>
        /// <returns>
        /// The data from the notifications; or <see langword="null"/> if the wait was terminated by timeout.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.PullMultipleItemChanges">IEasyDAClient.PullMultipleItemChanges</seealso>
        /// </remarks>
        [CanBeNull]
        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            // The timeout is validated first, so an invalid timeout gives ArgumentException rather
            // than NotSupportedException.
            Always.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            // This class does not have queues, so there is nothing that we can pull.
            throw new NotSupportedException();
        }

        #endregion

        #region IEasyDAClient Event handling

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;

        /// <summary>
        /// Raised after the value of an item has changed.
        /// </summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;

        #endregion

        #region Protected members

        /// <summary>
        /// The offset of the handle interval (exclusive).
        /// </summary>
        protected abstract int HandleOffset { get; }

        /// <summary>
        /// Creates an inner exception residing witing an eventual <see cref="EasyOpc.OperationModel.OpcException"/> instance.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of an OPC server.</param>
        /// <returns>An exception.</returns>
        [NotNull]
        protected abstract Exception CreateInnerException([NotNull] ServerDescriptor serverDescriptor);

        /// <summary>
        /// Creates an eventual <see cref="EasyOpc.OperationModel.OpcException"/> instance.
        /// This method exists so that your load tests could interract with the client in a way
        /// that is very similar to an OPC server going down.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of an OPC server.</param>
        /// <returns>An exception object.</returns>
        [NotNull]
        private EasyOpc.OperationModel.OpcException CreateOpcException([NotNull] ServerDescriptor serverDescriptor)
        {
            // The OpcException carries ErrorCode, and its inner exception comes from the subclass,
            // so thrown failures match the failures reported per item.
            return EasyOpc.OperationModel.OpcException.Create(ErrorCode, CreateInnerException(serverDescriptor));
        }

        #endregion

        #region Private fields

        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// This table routes handles to arguments and this client.
        /// </summary>
        [NotNull]
        private readonly HandleManager<Tuple<EasyDAItemSubscriptionArguments, FailingEasyDAClient>> _handleManager;

        #endregion

        #region Private utilities

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }

    #endregion

    #region class TechnologyUnlicensedEasyDAClient

    /// <summary>
    /// Serves as an OPC Data Access client that is not supported by unlicensed technologies.
    /// This class always throws an exception.
    /// </summary>
    [InheritTesters(false)]
    [ComVisible(false)]
    public sealed class TechnologyUnlicensedEasyDAClient : FailingEasyDAClient
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="TechnologyUnlicensedEasyDAClient"/> class.
        /// </summary>
        /// <param name="supportedTechnologies">
        /// The technologies supported by an instance of the user class.
        /// </param>
        /// <param name="innerException">
        /// The inner exception; i.e. the reason for instantiating this class.
        /// </param>
        /// <remarks>
        /// EasyOPC provides its own facility to license its components,
        /// and therefore there is no need (and no recommended way) to force the calling code to specify licensing parameters
        /// (such as licence keys, developer name and so on) when instantiating classes.
        /// <para/>
        /// To prevent classes from being licensed, EasyOPC allows you to set <see cref="FailingEasyDAClient.SupportedTechnologies"/> property to <see cref="OpcTechnologies.None"/>
        /// and then use those classes.
        /// If the classes are used before the <see cref="FailingEasyDAClient.SupportedTechnologies"/> property is modified, the judgement happens.
        /// In the unallowed case, the classes will throw license exceptions.
        /// <para/>
        /// <seealso cref="IEasyDAClient.SupportedTechnologies">IEasyDAClient.SupportedTechnologies</seealso>
        /// </remarks>
        public TechnologyUnlicensedEasyDAClient(OpcTechnologies supportedTechnologies, [NotNull] Exception innerException)
            : base(supportedTechnologies)
        {
            // A null inner exception is rejected here, so CreateInnerException never returns null.
            Always.RequiresNotNull(innerException, nameof(innerException));
            // One exception instance is shared by every result, event and OpcException this client
            // produces.
            _innerException = innerException;
        }

        #endregion

        #region Protected members

        /// <summary>
        /// The offset of the handle interval (exclusive).
        /// </summary>
        protected override int HandleOffset
        {
            // unchecked is needed because this constant is above int.MaxValue. The offset is
            // therefore a negative int.
            get { return unchecked((int)0xB0C00048); }
        }

        /// <summary>
        /// Creates an inner exception residing witing an eventual <see cref="EasyOpc.OperationModel.OpcException"/> instance.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of an OPC server.</param>
        /// <returns>An exception.</returns>
        protected override Exception CreateInnerException(ServerDescriptor serverDescriptor)
        {
            // The server descriptor is ignored: every server gets the same exception.
            return _innerException;
        }

        #endregion

        #region Private fields

        [NotNull]
        private readonly Exception _innerException;

        #endregion

        #region Private utilities

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }

    #endregion

    #region class TechnologyRestrictingEasyDAClient

    /// <summary>
    /// Object that restricts the use of a base object for specified technologies.
    /// </summary>
    [DesignableAttribute(false)]
    [InheritTesters(false)]
    internal class TechnologyRestrictingEasyDAClient : DelegatingEasyDAClient
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="TechnologyRestrictingEasyDAClient"/> class.
        /// </summary>
        /// <param name="enabledTechnologies">The permissible OPC technologies.</param>
        /// <param name="baseClient">The base client.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="baseClient"/> parameter is a null reference.</exception>
        public TechnologyRestrictingEasyDAClient(OpcTechnologies enabledTechnologies, [NotNull] IEasyDAClient baseClient)
            : base(Check.PassThroughNonNull(baseClient, nameof(baseClient)))
        {
            // This is set only here, so the restriction is fixed for the lifetime of the wrapper.
            EnabledTechnologies = enabledTechnologies;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The permissible OPC technologies.
        /// </summary>
        public OpcTechnologies EnabledTechnologies { get; private set; }

        /// <summary>
        /// Reports the technologies that an instance of the user class supports and can be licensed for.
        /// </summary>
        public override OpcTechnologies SupportedTechnologies
        {
            // This is a bitwise AND of flags: a technology counts as supported only if both the
            // base client and this wrapper allow it. If EnabledTechnologies is None, the result is
            // always None, whatever the base client reports.
            get
            {
                // Allow only technologies that are allowed both at the top and on the base client ...
                return base.SupportedTechnologies & EnabledTechnologies;
            }
        }

        #endregion
    }

    #endregion

    #region class DummyEasyDAClient

    /// <summary>
    /// An OPC Data Access client that throws <see cref="System.NotSupportedException"/> from all of its methods.
    /// </summary>
    internal class DummyEasyDAClient : IEasyDAClient, IServiceProvider
    {
        #region IServiceProvider methods

        /// <summary>
        /// Returns an object that implements the specified service.
        /// </summary>
        /// <param name="serviceType">The service to get.</param>
        /// <returns>
        /// An object that implements the <paramref name="serviceType"/> service,
        /// or <see langword="null"/> if no such service is found.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">The <paramref name="serviceType"/> parameter is a null reference.</exception>
        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            // Null is returned for every service type, including IEasyDAClient, and a null
            // serviceType is not rejected.
            return null;  // Dummy throws no exceptions, intentionally. Should return null since we do not support any service.
        }

        #endregion

        #region IEasyDAClient methods

        /// <summary>
        /// Gets the <see cref="IEasyDAClient.HandleRanges"/> property.
        /// </summary>
        public IEnumerable<Int32Range> HandleRanges
        {
            // There are no handle ranges, so no handle can belong to this client.
            get { return Enumerable.Empty<Int32Range>(); }
        }

        /// <summary>
        /// Reports the technologies that an instance of the user class supports and can be licensed for.
        /// </summary>
        public OpcTechnologies SupportedTechnologies
        {
            // Because this is None, a technology intersection with this client always yields None.
            get { return OpcTechnologies.None; } // Dummy is never OPC-related, intentionally.
        }

        /// <summary>
        /// Tests whether the specified handle is a known item subscription handle.
        /// </summary>
        /// <param name="handle">
        /// The item subscription handle to test.
        /// </param>
        /// <remarks>
        /// To test whether a handle is an item subscription handle, at all, please use the <see cref="HandleRanges"/> property instead.
        /// The value returned by <see cref="HandleRanges"/> is constant; the value returned by <see cref="IsKnownItemSubscriptionHandle"/> varies in time.
        /// <para/>
        /// <seealso cref="IEasyDAClient.IsKnownItemSubscriptionHandle">IEasyDAClient.IsKnownItemSubscriptionHandle</seealso>
        /// </remarks>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            // Unlike the other members, this throws even for a handle that is plainly unknown.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads multiple items.
        /// </summary>
        /// <param name="argumentsArray">An array containing details of the items to read.</param>
        /// <returns>
        /// The array of results.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.ReadMultipleItems">IEasyDAClient.ReadMultipleItems</seealso>
        /// </remarks>
        public OperationModel.DAVtqResult[] ReadMultipleItems(OperationModel.DAReadItemArguments[] argumentsArray)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads multiple items, returning only the values of the items.
        /// </summary>
        /// <param name="argumentsArray">An array containing details of the items to read.</param>
        /// <returns>
        /// The array of results.
        /// </returns>
        /// <remarks>
        /// This method is the same as <see cref="ReadMultipleItems"/>,
        /// except that the result contains only the item values, not the timestamps and qualities.
        /// <para/>
        /// <seealso cref="IEasyDAClient.ReadMultipleItemValues">IEasyDAClient.ReadMultipleItemValues</seealso>
        /// <para/>
        /// <seealso cref="ReadMultipleItems"/>
        /// </remarks>
        public ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads multiple OPC Data Access properties.
        /// </summary>
        /// <param name="argumentsArray">An array containing details of the items to read.</param>
        /// <returns>
        /// The array of results.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.GetMultiplePropertyValues">IEasyDAClient.GetMultiplePropertyValues</seealso>
        /// </remarks>
        public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes multiple items.
        /// </summary>
        /// <param name="argumentsArray">An array containing details of the items to write.</param>
        /// <returns>
        /// The array of results.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.WriteMultipleItems">IEasyDAClient.WriteMultipleItems</seealso>
        /// <para/>
        /// <seealso cref="WriteMultipleItemValues"/>
        /// </remarks>
        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes multiple item values only.
        /// </summary>
        /// <param name="argumentsArray">An array containing details of the items to write.</param>
        /// <returns>
        /// The array of results.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.WriteMultipleItemValues">IEasyDAClient.WriteMultipleItemValues</seealso>
        /// <para/>
        /// <seealso cref="WriteMultipleItems"/>
        /// </remarks>
        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Browse Data Access servers on a particular host.
        /// </summary>
        /// <param name="location">
        /// The name of remote node to browse. Specify <b>null</b> for local node.
        /// </param>
        /// <param name="technologies">The OPC technologies to browse for.</param>
        /// <returns>
        /// The collection of OPC Data Access servers.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.BrowseServers">IEasyDAClient.BrowseServers</seealso>
        /// </remarks>
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            // This throws for any location, including null, before any argument is looked at.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Browses a node hierarchy.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of an OPC server.</param>
        /// <param name="parentNodeDescriptor">Descriptor of the parent node.</param>
        /// <param name="browseParameters">Definition of parameters that determine details of browse.</param>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.BrowseNodes">IEasyDAClient.BrowseNodes</seealso>
        /// </remarks>
        public AddressSpace.DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Browses an address space for access paths for a given node descriptor, based on that node descriptor's
        /// item identifier and item access path.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of an OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the parent node.</param>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.BrowseAccessPaths">IEasyDAClient.BrowseAccessPaths</seealso>
        /// </remarks>
        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Browses for properties of a node.
        /// </summary>
        /// <param name="serverDescriptor">Descriptor of an OPC server.</param>
        /// <param name="nodeDescriptor">Descriptor of the node.</param>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.BrowseProperties">IEasyDAClient.BrowseProperties</seealso>
        /// </remarks>
        public AddressSpace.DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Subscribes a collection of items.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">Array of details on items to subscribe.</param>
        /// <returns>
        /// The array of handles for the item subscription.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.SubscribeMultipleItems">IEasyDAClient.SubscribeMultipleItems</seealso>
        /// </remarks>
        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // No handle is allocated and no event is raised before the exception.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Changes the settings of a collection of existing item subscriptions.
        /// </summary>
        /// <param name="argumentsArray">Array of parameters that determine the item subscription to change.</param>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.ChangeMultipleItemSubscriptions">IEasyDAClient.ChangeMultipleItemSubscriptions</seealso>
        /// </remarks>
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Unsubscribes a collection of existing item subscriptions.
        /// </summary>
        /// <param name="handlesToUnsubscribe">Enumerable collection of handles to unsubscribe.</param>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.UnsubscribeMultipleItems">IEasyDAClient.UnsubscribeMultipleItems</seealso>
        /// </remarks>
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // The sequence is never enumerated before the exception.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Unsubscribes all items subscriptions.
        /// </summary>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.UnsubscribeAllItems">IEasyDAClient.UnsubscribeAllItems</seealso>
        /// </remarks>
        public void UnsubscribeAllItems()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Pulls an eventing notification from the internal item change queue.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Number of milliseconds to wait. Pass <see langword="Timeout.Infinite"/> to wait indefinitely.
        /// </param>
        /// <returns>
        /// The data from the notification; or <see langword="null"/> if the wait was terminated by timeout.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.PullItemChanged">IEasyDAClient.PullItemChanged</seealso>
        /// </remarks>
        [CanBeNull]
        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Pulls a set of eventing notifications from the internal item change queue.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Number of milliseconds to wait. Pass <see langword="Timeout.Infinite"/> to wait indefinitely.
        /// </param>
        /// <returns>
        /// The data from the notifications; or <see langword="null"/> if the wait was terminated by timeout.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.PullMultipleItemChanges">IEasyDAClient.PullMultipleItemChanges</seealso>
        /// </remarks>
        [CanBeNull]
        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            // This throws before the timeout is looked at, so even an invalid timeout gives
            // NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Raised after the value of an item has changed.
        /// </summary>
        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
#pragma warning disable 67
        [DescriptionAttribute("Raised when a failure in the eventing infrastructure occurs.")]
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;
#pragma warning restore 67

        #endregion
    }

    #endregion

    #region class DequeuingEasyDAClient

    /// <summary>
    /// Object that serves as an OPC Data Access client that uses a feature of
    /// the base client object to retrieve and start dequeuing OPC events from a queue.
    /// </summary>
    [InheritTesters(false)]
    [DesignableAttribute(false)]
    internal class DequeuingEasyDAClient : DelegatingEasyDAClient, IEasyDAClientDequeuing
    {
        #region Public constants

        /// <summary>
        /// Default queue capacity request that will be applied
        /// when <see cref="ItemChangedQueueCapacityRequest"/> property is not assigned explicitly.
        /// </summary>
        public const int DefaultItemChangedQueueCapacityRequest = 1000;

        /// <summary>
        /// Default polling timeout that will be applied
        /// when <see cref="ItemChangedQueuePollingTimeout"/> property is not assigned explicitly.
        /// </summary>
        public const int DefaultItemChangedQueuePollingTimeout = 2000;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="DequeuingEasyDAClient"/> class.
        /// </summary>
        /// <param name="baseClient">The base client.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="baseClient"/> parameter is a null reference.</exception>
        public DequeuingEasyDAClient([NotNull] IEasyDAClient baseClient)
            : base(Check.PassThroughNonNull(baseClient, nameof(baseClient)))
        {
            // Set default values of public properties that drive the streamlined descendant classes.
            ItemChangedQueueCapacityRequest = DefaultItemChangedQueueCapacityRequest;
            // These defaults apply until a caller assigns the properties: a queue capacity request
            // of 1000 and a polling timeout of 2000 ms.
            ItemChangedQueuePollingTimeout = DefaultItemChangedQueuePollingTimeout;
        }

        #endregion

        #region Private members

        /// <summary>
        /// Loop that polls item changes from the base client.
        /// </summary>
        /// <remarks>
        /// The method is supposed to be run from a separate thread.
        /// </remarks>
        private void ItemChangedPollLoop()
        {
            // _disposed is volatile so that a Dispose on another thread is seen here. The check
            // runs only between pulls, so the loop can still run for up to one polling timeout
            // after disposal. With the default of 2000 ms, that is about two seconds.
            while (!_disposed)
            {
                EasyDAItemChangedEventArgs[] eventArgsArray;
                try
                {
                    // This blocks for up to ItemChangedQueuePollingTimeout milliseconds. A null
                    // result means the wait timed out with nothing queued, and the loop simply
                    // goes round again.
                    eventArgsArray = BaseClient.PullMultipleItemChanges(ItemChangedQueuePollingTimeout);
                }
                catch (ProcedureCallException exception)
                {
                    // Only ProcedureCallException is caught here. It is reported through
                    // EventingFailure, and then the loop ends for good.
                    Interlocked.Exchange(ref _pollingStarted, 0);
                    EventingError(exception);
                    // After this break, no more notifications are pulled until
                    // StartItemChangedPolling runs again.
                    break;
                }

                // A null array stands for a timeout, not an error. It is skipped so that the next
                // pass can re-check _disposed.
                if (eventArgsArray != null)
                {
                    foreach (EasyDAItemChangedEventArgs eventArgs in eventArgsArray)
                    {
                        // For each notification, ItemChanged is raised first and then the
                        // per-subscription callback. Notifications are handled in the order the
                        // base client returned them.
                        InvokeItemChanged(eventArgs);
                        // The sender passed is this wrapper, not the base client, so handlers see
                        // the same object they subscribed on.
                        eventArgs.Arguments.Callback?.Invoke(this, eventArgs);
                    }
                }
            }
        }

        /// <summary>
        /// Notify about an error in eventing infrastructure having occurred (after shut down).
        /// </summary>
        /// <param name="exception">The exception.</param>
        private void EventingError([NotNull] Exception exception)
        {
            // The exception is wrapped in FailureEventArgs so that listeners on EventingFailure
            // learn why polling stopped.
            InvokeEventingFailure(new FailureEventArgs(exception));
        }

        /// <summary>
        /// Requests the queue capacity from the base client, if it supports enqueuing, and starts the polling loop.
        /// </summary>
        private void StartItemChangedPolling()
        {
            // The cast requires BaseClient to implement IServiceProvider; otherwise it throws
            // InvalidCastException. If the base client does not offer IEasyDAClientEnqueuing, the
            // capacity request is not applied, but polling still starts.
            var enqueuing = ((IServiceProvider)BaseClient).GetService<IEasyDAClientEnqueuing>();
            if (enqueuing != null)
                enqueuing.PullItemChangedQueueCapacity = ItemChangedQueueCapacityRequest;

            // The poll loop runs on another thread, so this call returns at once. Only one loop
            // runs at a time; a new one is started only when none is running.
            if (Interlocked.CompareExchange(ref _pollingStarted, 1, 0) != 0)
                return;
            Parallelism.Maximum.Start(ItemChangedPollLoop);
        }

        #endregion

        #region Private utilities

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region EasyDAClientDecorator methods

        /// <summary>
        /// Pulls an eventing notification from the internal item change queue.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Number of milliseconds to wait. Pass <see langword="Timeout.Infinite"/> to wait indefinitely.
        /// </param>
        /// <returns>
        /// The data from the notification; or <see langword="null"/> if the wait was terminated by timeout.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.PullItemChanged">IEasyDAClient.PullItemChanged</seealso>
        /// </remarks>
        public override EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // We might consider implementing the method by waiting on a queue and dequeuing
            // that would then me filled by the polling loop, but currently there is no reason.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Pulls a set of eventing notifications from the internal item change queue.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// Number of milliseconds to wait. Pass <see langword="Timeout.Infinite"/> to wait indefinitely.
        /// </param>
        /// <returns>
        /// The data from the notifications; or <see langword="null"/> if the wait was terminated by timeout.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.PullMultipleItemChanges">IEasyDAClient.PullMultipleItemChanges</seealso>
        /// </remarks>
        public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            // We might consider implementing the method by waiting on a queue and dequeuing
            // that would then me filled by the polling loop, but currently there is no reason.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Subscribes a collection of items.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">Array of details on items to subscribe.</param>
        /// <returns>
        /// The array of handles for the item subscription.
        /// </returns>
        /// <remarks>
        /// <seealso cref="IEasyDAClient.SubscribeMultipleItems">IEasyDAClient.SubscribeMultipleItems</seealso>
        /// </remarks>
        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Polling is set up before the base client subscribes. The queue capacity request is
            // therefore in place before the base subscription is made, and the loop is already
            // pulling when the first notifications are queued.
            StartItemChangedPolling();
            return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">
        /// An object that specifies the type of service object to get.
        /// </param>
        /// <returns>
        /// A service object of type <paramref name="serviceType"/>.
        /// -or-
        /// <see langword="null"/> if there is no service object of type root object.
        /// </returns>
        protected override object GetService(Type serviceType)
        {
            // This wrapper answers for IEasyDAClientDequeuing itself. Every other service request
            // goes down the decorator chain.
            if (serviceType == typeof(IEasyDAClientDequeuing))
                return this;
            return base.GetService(serviceType);
        }

        #endregion

        #region IEasyDAClientDequeuing Members

        /// <summary>
        /// Gets or sets the capacity of item change notification queue, requested from the base client.
        /// </summary>
        /// <remarks>
        /// This property drives the optional queueing consumation of the base client object (<see cref="IEasyDAClient.PullItemChanged"/> tools),
        /// and is enumlated by the <see cref="DequeuingEasyDAClient"/> object per se (though not necessarily deeper in the decorator chain).
        /// <seealso cref="IEasyDAClientDequeuing.ItemChangedQueueCapacityRequest"/>
        /// </remarks>
        public int ItemChangedQueueCapacityRequest
        {
            // No range check is made here. The value is passed to the base client unchanged when
            // polling starts.
            get { return _itemChangedQueueCapacityRequest; }
            set { _itemChangedQueueCapacityRequest = value; }
        }

        /// <summary>
        /// Gets or sets the polling timeout that will be applied
        /// to the base client when dequeuing with PullItemChanged, in msec.
        /// </summary>
        /// <remarks>
        /// This property drives the optional queueing consumation of the base client object (<see cref="IEasyDAClient.PullItemChanged"/> tools),
        /// and is enumlated by the <see cref="DequeuingEasyDAClient"/> object per se (though not necessarily deeper in the decorator chain).
        /// <seealso cref="IEasyDAClientDequeuing.ItemChangedQueuePollingTimeout"/>
        /// </remarks>
        public int ItemChangedQueuePollingTimeout
        {
            // No range check is made here. The value is passed unchanged to the base client's
            // PullMultipleItemChanges on each pass of the loop.
            get { return _itemChangedQueuePollingTimeout; }
            set { _itemChangedQueuePollingTimeout = value; }
        }

        #endregion

        #region Implementation of Idisposable

        /// <summary>
        /// Releases the unmanaged resources and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        ///   <b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The flag is set before base disposal so that the poll loop stops on its next check,
            // whatever the base disposal does.
            _disposed = true;

            // Call base disposing anyway.
            base.Dispose(disposing);
        }

        #endregion

        #region Private data

        /// <summary>
        /// Flag that indicates that this object has been disposed.
        /// </summary>
        private volatile bool _disposed;

        /// <summary>
        /// Nonzero while a poll loop has been started and has not ended on an error.
        /// </summary>
        private int _pollingStarted;

        /// <summary>
        /// Capacity of item change notification queue, requested from the base client object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _itemChangedQueueCapacityRequest;

        /// <summary>
        /// Polling timeout that will be applied to the base client when dequeuing with PullItemChanged, in msec.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _itemChangedQueuePollingTimeout;

        #endregion
    }

    #endregion
}
