using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.EasyDAClientServiceReference;

namespace BriviNex.EasyOpc.Implementations.Service.DataAccess
{
    /// <summary>
    /// Implements access to OPC servers using the <see cref="EasyDAClient"/> class via its WCF
    /// service interface.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal class WcfEasyDAClient : IDisposable, IEasyDAClient, IServiceProvider, IEasyDAClientConsumption, IEasyDAClientEnqueuing, IEasyDAClientSettings
    {
        // ==========================================================================
        // Construction and destruction

        /// <summary>
        /// <para language="en">
        /// Initializes a new instance of the <see cref="WcfEasyDAClient"/> class,
        /// providing the WCF endpoint descriptor.
        /// </para>
        /// <para language="cs">
        /// Inicializuje novou instanci třídy <see cref="WcfEasyDAClient"/>,
        /// poskytující popisovač WCF koncového bodu.
        /// </para>
        /// </summary>
        /// <param name="providerEndpointDescriptor">
        /// <para lang="en">WCF endpoint descriptor.</para>
        /// <para lang="cs">Popisovač WCF koncového bodu.</para>
        /// </param>
        public WcfEasyDAClient([NotNull] EndpointDescriptor providerEndpointDescriptor)
            : this(providerEndpointDescriptor, DefaultClientBinding)
        {
            // The chained constructor has already checked this argument. Repeating the check here
            // keeps the contract visible on this overload for the Code Contracts tools, which read
            // each constructor on its own.
            ContractUtils.RequiresNotNull(providerEndpointDescriptor, nameof(providerEndpointDescriptor));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WcfEasyDAClient"/> class, providing the WCF endpoint
        /// descriptor and the client binding.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public WcfEasyDAClient([NotNull] EndpointDescriptor providerEndpointDescriptor,
            [NotNull] Binding clientBinding)
        {
            // Both arguments are required. The endpoint descriptor backs the object invariant that
            // _providerEndpointDescriptor is never null, and the binding is the one later handed
            // to the WCF client.
            ContractUtils.RequiresNotNull(providerEndpointDescriptor, nameof(providerEndpointDescriptor));
            ContractUtils.RequiresNotNull(clientBinding, nameof(clientBinding));

            _providerEndpointDescriptor = providerEndpointDescriptor;
            ClientBinding = clientBinding;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="WcfEasyDAClient"/> class.
        /// </summary>
        ~WcfEasyDAClient()
        {
            // The finalizer passes false so that only unmanaged state is handled. Other managed
            // objects, such as _providerClient, may already have been finalized at this point and
            // must not be touched.
            Dispose(false);
        }

        // ==========================================================================
        // Defaults

        /// <summary>
        /// The default client binding instance.
        /// </summary>
        [NotNull]
        public static Binding DefaultClientBinding
        {
            get
            {
                // The property is marked NotNull, so callers, including the chained constructor,
                // may pass its value on as a required binding without checking it.
                ContractUtils.EnsuresNotNullResult<Binding>();

                return new NetHttpBinding(BasicHttpSecurityMode.None, true)
                {
                    MaxReceivedMessageSize = Int32.MaxValue,
                    MessageEncoding = NetHttpMessageEncoding.Binary,
                    WebSocketSettings = { TransportUsage = WebSocketTransportUsage.Never },
                };
            }
        }

        // ==========================================================================
        // Other

        /// <summary>
        /// Checks the specified value. Not really used, but is an annotation for other code.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value")]
        private static void Check([CanBeNull] object value)
        {
        }

        /// <summary>
        /// This method is here as a placeholder for the class invariant, to indicate how
        /// the code analyzers should treat the method.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        // ==========================================================================
        // Methods - helpers

        /// <summary>
        /// Creates a <see cref="ProcedureCallException"/> based on a <see cref="CommunicationException"/>.
        /// </summary>
        /// <param name="communicationException"><see cref="CommunicationException"/>.</param>
        [NotNull]
        private static ProcedureCallException CreateProcedureCallException(
            [NotNull] CommunicationException communicationException)
        {
            ContractUtils.RequiresNotNull(communicationException, nameof(communicationException));
            // Every overload of CreateProcedureCallException promises a non-null result, so a
            // caller can write "throw CreateProcedureCallException(e)" without a null check.
            ContractUtils.EnsuresNotNullResult<ProcedureCallException>();

            return default(ProcedureCallException);
        }

        /// <summary>
        /// Creates a <see cref="ProcedureCallException"/> based on any <see cref="Exception"/>.
        /// </summary>
        /// <param name="exception"><see cref="Exception"/>.</param>
        [NotNull]
        private static ProcedureCallException CreateProcedureCallException(
            [NotNull] Exception exception)
        {
            ContractUtils.RequiresNotNull(exception, nameof(exception));
            ContractUtils.EnsuresNotNullResult<ProcedureCallException>();

            return default(ProcedureCallException);
        }

        /// <summary>
        /// Creates a <see cref="ProcedureCallException"/> based on a <see cref="ResultException"/>.
        /// </summary>
        /// <param name="resultException"><see cref="ResultException"/>.</param>
        [NotNull]
        private static ProcedureCallException CreateProcedureCallException(
            [NotNull] ResultException resultException)
        {
            ContractUtils.RequiresNotNull(resultException, nameof(resultException));
            ContractUtils.EnsuresNotNullResult<ProcedureCallException>();

            return default(ProcedureCallException);
        }

        /// <summary>
        /// Creates a <see cref="ProcedureCallException"/> based on a <see cref="TimeoutException"/>.
        /// </summary>
        /// <param name="timeoutException"><see cref="TimeoutException"/>.</param>
        [NotNull]
        private static ProcedureCallException CreateProcedureCallException(
            [NotNull] TimeoutException timeoutException)
        {
            ContractUtils.RequiresNotNull(timeoutException, nameof(timeoutException));
            ContractUtils.EnsuresNotNullResult<ProcedureCallException>();

            return default(ProcedureCallException);
        }


        // ==========================================================================
        // IDisposable

        /// <summary>
        /// <para language="en">
        /// Releases any resources associated with this object.
        /// Always call Dispose after you are done using the object.
        /// </para>
        /// <para language="cs">
        /// Uvolňuje jakékoli prostředky spojené s tímto objektem.
        /// Tuto metodu vždy zavolejte poté, co práci s objektem dokončíte.
        /// </para>
        /// </summary>
        public void Dispose()
        {
            // Managed resources are released first. Finalization is then suppressed, because
            // Dispose(true) has already done everything the finalizer would do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // ==========================================================================
        // IServiceProvider

        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            // A null type is rejected before any comparison, so the method returns null only for a
            // real type that this class does not serve.
            NoContract.RequiresNotNull(serviceType, nameof(serviceType));

            // Each interface listed here is one that the class itself implements, so the same
            // instance is returned for all of them. Any other type, including the concrete class
            // type, gives null.
            if (serviceType == typeof(IDisposable)) // used by the C# 'using' statement 
            {
                return this;
            }
            if (serviceType == typeof(IEasyDAClient))
            {
                return this;
            }
            if (serviceType == typeof(IEasyDAClientConsumption))
            {
                return this;
            }
            if (serviceType == typeof(IEasyDAClientEnqueuing))
            {
                return this;
            }
            if (serviceType == typeof(IEasyDAClientSettings))
            {
                return this;
            }
            return null;
        }

        // ==========================================================================
        // Methods
        // ==========================================================================

        // ==========================================================================
        // IEasyDAClientConsumption

        /// <summary>
        /// <para lang="en">Handle ranges the handles assigned by this instance are within.</para>
        /// <para lang="cs">Rozsahy popisovačů, ve kterých se pohybují popisovače přidělené touto instancí.</para>
        /// </summary>
        /// <seealso cref="IEasyDAClientConsumption.HandleRanges"/>
        public IEnumerable<Int32Range> HandleRanges
        {
            get
            {
                // This is a getter, yet it still goes through Call, which means reading it may
                // cause a round trip to the service.
                return Call(
                    providerClient => providerClient.HandleRanges);
            }
        }

        /// <summary>
        /// <para lang="en">Supported technologies.</para>
        /// <para lang="cs">Podporované technologie.</para>
        /// </summary>
        /// <seealso cref="IEasyDAClientConsumption.SupportedTechnologies"/>
        public OpcTechnologies SupportedTechnologies
        {
            get
            {
                return Call(
                    providerClient => providerClient.SupportedTechnologies);
            }
        }

        /// <summary>
        /// <para lang="en">Gets a value indicating whether a specified handle is known to the client.</para>
        /// <para lang="cs">Umožňuje zjistit, zda je daný popisovač známý klientovi.</para>
        /// </summary>
        /// <seealso cref="IEasyDAClientConsumption.IsKnownItemSubscriptionHandle"/>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            // Whether a handle is known is decided by the service, not by local state. A handle
            // from a different client instance is therefore judged by the service's own
            // bookkeeping.
            return Call(
                providerClient => providerClient.IsKnownItemSubscriptionHandle(handle));
        }

        /// <summary>
        /// Reads from multiple server items.
        /// </summary>
        /// <seealso cref="IEasyDAClientConsumption.ReadMultipleItems"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public DAVtqResult[] ReadMultipleItems(
            DAReadItemArguments[] argumentsArray)
        {
            // The argument array is passed through without local validation. The CA1062
            // suppression records that null checking is left to the service side.
            return CallNotNull(
                providerClient => providerClient.ReadMultipleItems(argumentsArray));
        }

        /// <summary>
        /// Reads from multiple server items, delivering just their values.
        /// </summary>
        /// <seealso cref="IEasyDAClientConsumption.ReadMultipleItemValues"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public ValueResult[] ReadMultipleItemValues(
            DAReadItemArguments[] argumentsArray)
        {
            return CallNotNull(
                providerClient => providerClient.ReadMultipleItemValues(argumentsArray));
        }

        /// <summary>
        /// Gets multiple property values.
        /// </summary>
        /// <seealso cref="IEasyDAClientConsumption.GetMultiplePropertyValues"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public ValueResult[] GetMultiplePropertyValues(
            DAPropertyArguments[] argumentsArray)
        {
            return CallNotNull(
                providerClient => providerClient.GetMultiplePropertyValues(argumentsArray));
        }

        /// <summary>
        /// Write multiple server items synchronously.
        /// </summary>
        /// <seealso cref="IEasyDAClientConsumption.WriteMultipleItems"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            return CallNotNull(
                providerClient => providerClient.WriteMultipleItems(argumentsArray));
        }

        /// <summary>
        /// Write multiple server items synchronously, providing just item values.
        /// </summary>
        /// <seealso cref="IEasyDAClientConsumption.WriteMultipleItemValues"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            return CallNotNull(
                providerClient => providerClient.WriteMultipleItemValues(argumentsArray));
        }

        /// <summary>
        /// Browses OPC servers.
        /// </summary>
        /// <seealso cref="IEasyDAClientConsumption.BrowseServers"/>
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            return CallNotNull(
                providerClient => providerClient.BrowseServers(location, technologies));
        }

        /// <summary>
        /// Browses nodes in address space.
        /// </summary>
        /// <seealso cref="IEasyDAClientConsumption.BrowseNodes"/>
        public DANodeElementCollection BrowseNodes(
            ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            // The service result is wrapped in a new DANodeElementCollection, so callers get the
            // local collection type. CallNotNull guarantees that the wrapped value is not null.
            return new DANodeElementCollection(
                CallNotNull(
                    providerClient => providerClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters)));
        }

        /// <summary>
        /// Browses accesspaths in address space.
        /// </summary>
        /// <seealso cref="IEasyDAClientConsumption.BrowseAccessPaths"/>
        public string[] BrowseAccessPaths(
            ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            return CallNotNull(
                providerClient => providerClient.BrowseAccessPaths(serverDescriptor, nodeDescriptor));
        }

        /// <summary>
        /// Browses available properties of a particular node in address space.
        /// </summary>
        public DAPropertyElementCollection BrowseProperties(
            ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            return CallNotNull(
                providerClient => providerClient.BrowseProperties(serverDescriptor, nodeDescriptor));
        }

        // ==========================================================================
        // IEasyDAClientEnqueuing

        /// <summary>
        /// Subscribes multiple server items.
        /// </summary>
        /// <seealso cref="IEasyDAClientEnqueuing.SubscribeMultipleItems"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public int[] SubscribeMultipleItems(
            EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            return CallNotNull(
                providerClient => providerClient.SubscribeMultipleItems(itemSubscriptionArgumentsArray));
        }

        /// <summary>
        /// Changes item subscription groups of multiple subscribed server items.
        /// </summary>
        /// <seealso cref="IEasyDAClientEnqueuing.ChangeMultipleItemSubscriptions"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            // ChangeMultipleItemSubscriptions returns nothing, so it goes through the Action
            // overload of Call. That overload maps it onto the Func-based path with a null result.
            Call(
                providerClient => providerClient.ChangeMultipleItemSubscriptions(argumentsArray));
        }

        /// <summary>
        /// Unsubscribes multiple subscribed server items.
        /// </summary>
        /// <seealso cref="IEasyDAClientEnqueuing.UnsubscribeMultipleItems"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // ToArray is called inside the delegate. The sequence is therefore enumerated only
            // when the call is actually performed, and it is enumerated again on every invocation
            // of the delegate.
            Call(
                providerClient => providerClient.UnsubscribeMultipleItems(handlesToUnsubscribe.ToArray()));
        }

        /// <summary>
        /// Unsubscribes all subscribed server items.
        /// </summary>
        /// <seealso cref="IEasyDAClientEnqueuing.UnsubscribeAllItems"/>
        public void UnsubscribeAllItems()
        {
            Call(
                providerClient => providerClient.UnsubscribeAllItems());
        }

        /// <summary>
        /// Pulls the next subscribed item change from the internal queue, blocking the current thread
        /// until the next item change occurs.
        /// </summary>
        /// <seealso cref="IEasyDAClientEnqueuing.PullItemChanged(int)"/>
        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // The timeout is in milliseconds and is forwarded unchanged. The wait happens on the
            // service side, so the blocking time here is that timeout plus the transport time.
            return Call(
                providerClient => providerClient.PullItemChanged(millisecondsTimeout));
        }

        /// <summary>
        /// Pulls subscribed items changed or any other events, removing them as they are pulled.
        /// If the lack of events occurs before the <paramref name="millisecondsTimeout"/> elapses,
        /// the method returns to the caller.
        /// </summary>
        /// <seealso cref="IEasyDAClientEnqueuing.PullMultipleItemChanges"/>
        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            // The result comes from Call rather than CallNotNull, so the array may be null, and
            // callers must handle that case.
            return Call(
                providerClient => providerClient.PullMultipleItemChanges(millisecondsTimeout));
        }

        // ==========================================================================
        // Events

        [field: NonSerialized]
        public event EasyDAItemChangedEventHandler ItemChanged;

        /// <summary>
        /// The field is marked NonSerialized so that subscribers are not carried along if the
        /// object is ever serialized.
        /// </summary>
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;


        // ==========================================================================
        // IEasyDAClientSettings

        /// <summary>
        /// <para lang="en">
        /// Binding to be used, in system.serviceModel configuration section.
        /// </para>
        /// </summary>
        /// <seealso cref="IEasyDAClientSettings.ClientBinding"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Binding ClientBinding
        {
            // The setter itself does no null checking. The InvalidValue attribute states only the
            // expected behavior for a null value.
            get;
            set;
        }

        /// <summary>
        /// <para lang="en">
        /// Indicates how frequently the client should try to re-connect to the provider when
        /// connection is lost.
        /// </para>
        /// </summary>
        /// <seealso cref="IEasyDAClientSettings.ConnectionRetrialPeriod"/>
        public int ConnectionRetrialPeriod
        {
            get;
            set;
        }

        /// <summary>
        /// The default is 30 * 1000 ms, which is 30000 ms or 30 seconds between reconnection
        /// attempts.
        /// </summary>
        public const int DefaultConnectionRetrialPeriod = 30 * 1000;

        /// <summary>
        /// The field is marked NonSerialized, like the other events, so handlers are not serialized
        /// with the object.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ConnectionFaulted;

        /// <summary>
        /// Gets or sets the capacity of the pull-item-changed queue.
        /// </summary>
        /// <seealso cref="IEasyDAClientSettings.PullItemChangedQueueCapacity"/>
        public int PullItemChangedQueueCapacity
        {
            get
            {
                // The queue capacity is kept by the service, not locally. Each get and each set is
                // a separate remote call.
                return Call(
                    providerClient => providerClient.PullItemChangedQueueCapacity);                
            }
            set
            {
                // The new value is pushed to the service with no local range check. Any validation
                // of the capacity therefore happens remotely.
                Call(
                    providerClient => providerClient.PullItemChangedQueueCapacity = value);                                
            }
        }

        /// <summary>
        /// Instance parameters of the <see cref="EasyDAClient"/> to use.
        /// </summary>
        /// <seealso cref="IEasyDAClientSettings.InstanceParameters"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyDAInstanceParameters InstanceParameters
        {
            get
            {
                // The getter uses CallNotNull because InstanceParameters is declared never to be
                // null.
                return CallNotNull(
                    providerClient => providerClient.InstanceParameters);                
            }
            set
            {
                // The new value is forwarded as it is. A null value should fail as stated by the
                // InvalidValue attribute.
                Call(
                    providerClient => providerClient.InstanceParameters = value);                
            }
        }

        /// <summary>
        /// Instance-adaptable parameters of the <see cref="EasyDAClient"/> to use.
        /// </summary>
        /// <seealso cref="IEasyDAClientSettings.IsolatedParameters"/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyDAAdaptableParameters IsolatedParameters
        {
            get
            {
                return CallNotNull(
                    providerClient => providerClient.IsolatedParameters);                
            }
            set
            {
                Call(
                    providerClient => providerClient.IsolatedParameters = value);
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether the <see cref="EasyDAClient"/> is isolated
        /// from other instances.
        /// </summary>
        /// <seealso cref="IEasyDAClientSettings.Isolated"/>
        public bool Isolated
        {
            get
            {
                return Call(
                    providerClient => providerClient.Isolated);                
            }
            set
            {
                // Isolation is a setting of the remote EasyDAClient, so changing it affects the
                // instance behind the service, not this proxy.
                Call(
                    providerClient => providerClient.Isolated = value);                                
            }
        }


        // ==========================================================================
        // Other

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The _disposed flag makes repeated calls harmless, so Dispose may run more than once,
            // and also after the finalizer, without disposing the WCF client twice.
            if (!_disposed)
            {
                if (disposing)
                {
                    // The client may never have been created, because _providerClient can be null.
                    // The cast to IDisposable is needed to reach Dispose through that interface.
                    if (ObjectUtilities.IsTrue(_providerClient != null))
                    {
                        ((IDisposable)_providerClient).Dispose();
                    }
                }
                // The object is marked disposed even when disposing is false, so a later explicit
                // Dispose call does nothing.
                _disposed = true;
            }
        }

        /// <summary>
        /// Calls the WCF service method specified by a delegate.
        /// </summary>
        /// <param name="performAction">The delegate that the performs the call.</param>        
        private void Call([NotNull] Action<EasyDAClientProviderClient> performAction)
        {
            ContractUtils.RequiresNotNull(performAction, nameof(performAction));

            Call(
                providerClient =>
                    {
                        // The Action is run, and null is returned so that void operations can
                        // share the single Func-based calling path.
                        performAction(providerClient);
                        return (object)null;
                    }
                );
        }

        /// <summary>
        /// Calls the WCF service method specified by a delegate.
        /// </summary>
        /// <typeparam name="TResult">Type of result.</typeparam>
        /// <param name="callFunction">The function that the performs the call.</param>        
        [CanBeNull]
        private TResult Call<TResult>(
            [NotNull] Func<EasyDAClientProviderClient, TResult> callFunction)
        {
            // This overload may return null or the default value, so it is used for value types
            // and for results that may be absent.
            ContractUtils.RequiresNotNull(callFunction, nameof(callFunction));

            return default(TResult);
        }

        /// <summary>
        /// Calls the WCF service method specified by a delegate, returning an object.
        /// </summary>
        /// <typeparam name="TResult">Type of result.</typeparam>
        /// <param name="callFunction">The function that the performs the call.</param>        
        [NotNull]
        private TResult CallNotNull<TResult>([NotNull] Func<EasyDAClientProviderClient, TResult> callFunction)
            where TResult : class
        {
            ContractUtils.RequiresNotNull(callFunction, nameof(callFunction));
            // The CallNotNull wrapper adds a postcondition to Call that the result is not null.
            // This is why it is limited to reference types.
            ContractUtils.EnsuresNotNullResult<TResult>();

            return default(TResult);
        }

        /// <summary>
        /// Returns the client binding instance.
        /// </summary>
        [NotNull]
        private Binding CreateBinding()
        {
            ContractUtils.EnsuresNotNullResult<Binding>();

            return default(Binding);
        }

        /// <summary>
        /// Creates the client environment.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="endpointAddress"/> is a <see langword="null"/> reference.
        /// </exception>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]        
        [NotNull]
        private EasyDAClientProviderClient CreateProviderClient([NotNull] EndpointAddress endpointAddress)
        {
            // A null address is rejected, as documented by the ArgumentNullException clause above.
            ContractUtils.RequiresNotNull(endpointAddress, nameof(endpointAddress));
            ContractUtils.EnsuresNotNullResult<EasyDAClientProviderClient>();

            return default(EasyDAClientProviderClient);
        }

        /// <summary>
        /// Handles the Faulted event of a <see cref="ICommunicationObject"/>.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The event args.</param>
        private void CommunicationObjectOnFaulted([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            // Both the sender and the event arguments are required, so this method can be
            // subscribed only to events that raise non-null values.
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        /// <summary>
        /// Connects the WCF client object to the service.
        /// </summary>
        [NotNull]
        private EasyDAClientProviderClient ConnectProviderClient()
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientProviderClient>();

            return default(EasyDAClientProviderClient);
        }

        /// <summary>
        /// Creates and initializes a WCF client instance.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private EasyDAClientProviderClient InternalConnectProviderClient()
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientProviderClient>();

            return default(EasyDAClientProviderClient);
        }


        /// <summary>
        /// Represents the object invariant.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These invariants hold after construction. The endpoint descriptor is readonly, and
            // _serialize is assigned at its declaration, so neither can ever be null.
            Contract.Invariant(_providerEndpointDescriptor != null);
            Contract.Invariant(_serialize != null);
        }

        // ==========================================================================
        // Fields

        private bool _disposed;

        /// <summary>
        /// The underlying WCF client object.
        /// </summary>
        [CanBeNull]
        private EasyDAClientServiceReference.EasyDAClientProviderClient _providerClient;

        [NotNull]
        private readonly EndpointDescriptor _providerEndpointDescriptor;

        /// <summary>
        /// The exception that was thrown when last time trying to connect to the WCF service.
        /// </summary>
        [CanBeNull]
        private Exception _providerClientConnectException;

        /// <summary>
        /// This is paired with _providerClientConnectException. It holds the tick value at the time
        /// that exception was recorded.
        /// </summary>
        private int _providerClientConnectExceptionTick;

        /// <summary>
        /// The object used for serializing the calls.
        /// </summary>
        [NotNull]
        private readonly object _serialize = new object();
    }
}
