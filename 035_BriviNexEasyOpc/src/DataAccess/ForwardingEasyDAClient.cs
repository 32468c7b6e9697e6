namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// A client that implements every method and property by forwarding the call to a base client.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Annotations.Designable]
    [BriviNex.BaseLib.Testing.Tester(
        "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, " +
            "PublicKeyToken=6faddca41dacb409")]
    public class ForwardingEasyDAClient : System.IDisposable, IEasyDAClient, System.IServiceProvider
    {
        /// <summary>
        /// Hidden from debugger views. The object invariant requires this to be non-null at all
        /// times, so forwarding members dereference BaseClient without checking it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [JetBrains.Annotations.NotNull]
        private IEasyDAClient _baseClient = default!;
        /// <summary>
        /// Dispose(bool) promises this is true on return, whether it was called from Dispose() or
        /// from the finalizer.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="ForwardingEasyDAClient"/> class.
        /// </summary>
        /// <param name="baseClient">
        /// Base client instance that this instance forwards the functionality to.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ForwardingEasyDAClient(
            [JetBrains.Annotations.NotNull] IEasyDAClient baseClient)
        {
            // A null base client is rejected here, which is where the non-null invariant on
            // _baseClient starts to hold.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(
                baseClient, nameof(baseClient));
        }

        /// <summary>
        /// Releases the resources held by an instance of the <see cref="ForwardingEasyDAClient"/> class before
        /// it is reclaimed by <see cref="System.GC"/>.
        /// </summary>
        ~ForwardingEasyDAClient()
        {
            // The finalizer passes false, so the disposing path must not touch other managed
            // objects, which may already have been finalized.
            Dispose(false);
        }

        /// <summary>
        /// Gets or sets the base client to which the functionality is forwarded.
        /// </summary>
        /// <value>
        /// Base client instance that this instance forwards the functionality to.
        /// </value>
        [System.ComponentModel.Description("Base client to which the functionality is forwarded.")]
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        public IEasyDAClient BaseClient
        {
            get
            {
                // The getter promises a non-null result, so every forwarding member below can call
                // through it directly.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IEasyDAClient>();
                return default!;
            }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                // Null is rejected. The InvalidValue attribute on this property records that an
                // ArgumentNullException is expected for it.
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(
                    value, nameof(value));
            }
        }

        /// <summary>
        /// Releases the resources held by this instance.
        /// </summary>
        public void Dispose()
        {
            // The object is disposed first and finalization is suppressed only afterwards. If
            // Dispose(true) throws, the finalizer still gets its chance to run.
            Dispose(true);
            // Without this, the finalizer would run Dispose(false) again on an object already
            // disposed.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets the specified service from the object.
        /// </summary>
        /// <param name="serviceType">
        ///    A <see cref="System.Type"/> indicating the type of the service requested.
        /// </param>
        /// <returns>
        /// An object that implements the service, or a null reference (<c>Nothing</c> in Visual Basic) if
        /// the service is not available.
        /// </returns>
        [JetBrains.Annotations.CanBeNull]
        object System.IServiceProvider.GetService([JetBrains.Annotations.NotNull]
            System.Type serviceType)
        {
            // The explicit interface member only routes to the protected virtual GetService. A
            // subclass adds services by overriding that method, not this one.
            BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(serviceType, nameof(serviceType));
            return GetService(serviceType);
        }

        /// <inheritdoc cref="IEasyDAClient.HandleRanges"/>
        [System.ComponentModel.Description("Infrastructure. Gets the handle ranges allocated by this client.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public virtual System.Collections.Generic.IEnumerable<BriviNex.BaseLib.Int32Range> HandleRanges
        {
            // These are the base client's ranges, unchanged. A subclass that renumbers handles has
            // to override this, or it reports ranges its own handles do not fall in.
            get { return BaseClient.HandleRanges; }
        }

        /// <inheritdoc cref="IEasyDAClient.SupportedTechnologies"/>
        [System.ComponentModel.Description("Gets the OPC technologies supported.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public virtual OpcTechnologies SupportedTechnologies => BaseClient.SupportedTechnologies;

        /// <inheritdoc cref="IEasyDAClient.IsKnownItemSubscriptionHandle"/>
        public virtual bool IsKnownItemSubscriptionHandle(int handle)
        {
            // This answers for the base client's handle space. A subclass that issues its own
            // handles must override it to answer for those.
            return BaseClient.IsKnownItemSubscriptionHandle(handle);
        }

        /// <inheritdoc cref="IEasyDAClient.ReadMultipleItems"/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public virtual BriviNex.EasyOpc.DataAccess.OperationModel.DAVtqResult[] ReadMultipleItems(
            BriviNex.EasyOpc.DataAccess.OperationModel.DAReadItemArguments[] argumentsArray)
        {
            // Read, write and property calls pass their arrays through unchecked. Null or empty
            // arrays are handled, or rejected, by the base client.
            return BaseClient.ReadMultipleItems(argumentsArray);
        }

        /// <inheritdoc cref="IEasyDAClient.ReadMultipleItemValues"/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public virtual BriviNex.BaseLib.OperationModel.ValueResult[] ReadMultipleItemValues(
            BriviNex.EasyOpc.DataAccess.OperationModel.DAReadItemArguments[] argumentsArray)
        {
            return BaseClient.ReadMultipleItemValues(argumentsArray);
        }

        /// <inheritdoc cref="IEasyDAClient.GetMultiplePropertyValues"/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public virtual BriviNex.BaseLib.OperationModel.ValueResult[] GetMultiplePropertyValues(
            BriviNex.EasyOpc.DataAccess.OperationModel.DAPropertyArguments[] argumentsArray)
        {
            return BaseClient.GetMultiplePropertyValues(argumentsArray);
        }

        /// <inheritdoc cref="IEasyDAClient.WriteMultipleItems"/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public virtual BriviNex.BaseLib.OperationModel.OperationResult[] WriteMultipleItems(
            BriviNex.EasyOpc.DataAccess.OperationModel.DAItemVtqArguments[] argumentsArray)
        {
            return BaseClient.WriteMultipleItems(argumentsArray);
        }

        /// <inheritdoc cref="IEasyDAClient.WriteMultipleItemValues"/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public virtual BriviNex.BaseLib.OperationModel.OperationResult[] WriteMultipleItemValues(
            BriviNex.EasyOpc.DataAccess.OperationModel.DAItemValueArguments[] argumentsArray)
        {
            return BaseClient.WriteMultipleItemValues(argumentsArray);
        }

        /// <inheritdoc cref="IEasyDAClient.BrowseServers"/>
        public virtual ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            return BaseClient.BrowseServers(location, technologies);
        }

        /// <inheritdoc cref="IEasyDAClient.BrowseNodes"/>
        public virtual BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElementCollection BrowseNodes(
            ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            return BaseClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        /// <inheritdoc cref="IEasyDAClient.BrowseAccessPaths"/>
        public virtual string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            return BaseClient.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        /// <inheritdoc cref="IEasyDAClient.BrowseProperties"/>
        public virtual BriviNex.EasyOpc.DataAccess.AddressSpace.DAPropertyElementCollection BrowseProperties(
            ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            return BaseClient.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        /// <inheritdoc cref="IEasyDAClient.SubscribeMultipleItems"/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public virtual int[] SubscribeMultipleItems(
            BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Unlike reads and writes, subscription arguments pass through the virtual Delegate
            // hook first, so a subclass can substitute them before the base client sees them. A
            // null array fails in Delegate's contract, before it reaches the base client. The
            // returned handles come back unchanged.
            return BaseClient.SubscribeMultipleItems(Delegate(itemSubscriptionArgumentsArray));
        }

        /// <inheritdoc cref="IEasyDAClient.ChangeMultipleItemSubscriptions"/>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public virtual void ChangeMultipleItemSubscriptions(
            BriviNex.EasyOpc.DataAccess.OperationModel.DAHandleGroupArguments[] argumentsArray)
        {
            // Handles in the change arguments are forwarded as given, with no hook to translate
            // them.
            BaseClient.ChangeMultipleItemSubscriptions(argumentsArray);
        }

        /// <inheritdoc cref="IEasyDAClient.UnsubscribeMultipleItems"/>
        public virtual void UnsubscribeMultipleItems(System.Collections.Generic.IEnumerable<int> handlesToUnsubscribe)
        {
            // Handles are forwarded as given. A subclass that renumbers handles has to translate
            // them back before this call.
            BaseClient.UnsubscribeMultipleItems(handlesToUnsubscribe);
        }

        /// <inheritdoc cref="IEasyDAClient.UnsubscribeAllItems"/>
        public virtual void UnsubscribeAllItems()
        {
            BaseClient.UnsubscribeAllItems();
        }

        /// <inheritdoc cref="IEasyDAClient.PullItemChanged"/>
        public virtual BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs PullItemChanged(
            int millisecondsTimeout)
        {
            var baseResult = BaseClient.PullItemChanged(millisecondsTimeout);
            // A null result is passed on as null instead of reaching Undelegate, whose contract
            // rejects null.
            return (baseResult == null) ? null: Undelegate(baseResult);
        }

        /// <inheritdoc cref="IEasyDAClient.PullMultipleItemChanges"/>
        public virtual BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs[] PullMultipleItemChanges(
            int millisecondsTimeout)
        {
            var baseResult = BaseClient.PullMultipleItemChanges(millisecondsTimeout);
            // Same null pass-through for the array case. The overload used here is not virtual.
            return (baseResult == null) ? null: Undelegate(baseResult);
        }

        /// <summary>
        /// Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.
        /// </summary>
        [System.ComponentModel.Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_SubscribeItem")]
        [field: System.NonSerialized]
        public event EasyDAItemChangedEventHandler? ItemChanged;

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [System.ComponentModel.Description("Raised when a failure in the eventing infrastructure occurs.")]
        [field: System.NonSerialized]
        public event BriviNex.BaseLib.FailureEventHandler? EventingFailure;

        /// <summary>
        /// By default, implements invocation of the <see cref="IEasyDAClient.SubscribeMultipleItems"/>
        /// method.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">
        /// Arguments to be passed to the method.
        /// </param>
        /// <returns>
        /// Arguments to be passed to the base client.
        /// </returns>
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
            MessageId = "Delegate")]
        protected virtual BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemSubscriptionArguments[]
            Delegate(
            [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemSubscriptionArguments[]
                itemSubscriptionArgumentsArray)
        {
            // Contract for overrides: a non-null array in, a non-null array out. The result is
            // what SubscribeMultipleItems sends to the base client.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemSubscriptionArgumentsArray, nameof(itemSubscriptionArgumentsArray));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemSubscriptionArguments[]>();
            return default!;
        }

        /// <inheritdoc cref="System.IDisposable.Dispose"/>
        protected virtual void Dispose(bool disposing)
        {
            // Postcondition for overrides: _disposed must be true on return, for both values of
            // disposing.
            System.Diagnostics.Contracts.Contract.Ensures(_disposed);
        }

        /// <summary>
        /// Gets the specified service from the object.
        /// </summary>
        /// <param name="serviceType">
        ///    A <see cref="System.Type"/> indicating the type of the service requested.
        /// </param>
        /// <returns>
        /// An object that implements the service, or a null reference (<c>Nothing</c> in Visual Basic) if
        /// the service is not available.
        /// </returns>
        [JetBrains.Annotations.CanBeNull]
        protected virtual object GetService(
            [JetBrains.Annotations.NotNull] System.Type serviceType)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serviceType, nameof(serviceType));
            // By default no service is offered, and null is returned for every type. Overrides
            // extend this.
            return null;
        }

        /// <summary>
        /// Invokes the eventing failure event through the event dispatcher.
        /// </summary>
        /// <param name="failureEventArgs">
        /// Event arguments for the event to be invoked.
        /// </param>
        protected void InvokeEventingFailure(
            [JetBrains.Annotations.NotNull] BriviNex.BaseLib.FailureEventArgs failureEventArgs)
        {
            // The arguments must be non-null before they are dispatched to EventingFailure
            // subscribers.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(failureEventArgs, nameof(failureEventArgs));
        }

        /// <summary>
        /// Invokes the item changed event through the event dispatcher.
        /// </summary>
        /// <param name="itemChangedEventArgs">
        /// Event arguments for the event to be invoked.
        /// </param>
        protected void InvokeItemChanged(
            [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs itemChangedEventArgs)
        {
            // The arguments must be non-null before they are dispatched to ItemChanged
            // subscribers.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemChangedEventArgs, nameof(itemChangedEventArgs));
        }

        /// <summary>
        /// By default, is called from the <see cref="IEasyDAClient.PullItemChanged"/> method to perform undelegating
        /// of the event arguments if needed.
        /// </summary>
        /// <param name="eventArgs">
        /// Event arguments that are coming from the PullItemChanged method.
        /// </param>
        /// <returns>
        /// Event argument to be returned from the PullItemChanged method.
        /// </returns>
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly",
            MessageId = "Undelegate")]
        protected virtual BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs
            Undelegate(
            [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs eventArgs)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
            // When the subscription arguments carry a callback, State must be non-null. Arguments
            // without a callback may have any State.
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>(
                (eventArgs == null) ||
                (eventArgs.Arguments.Callback == null) || (eventArgs.Arguments.State != null));
            // The result must be non-null, because PullItemChanged returns it as the non-null
            // case.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs>();
            return default!;
        }

        /// <summary>
        /// Called from the <see cref="IEasyDAClient.PullMultipleItemChanges"/> method to perform undelegating
        /// of an array of event arguments if needed.
        /// </summary>
        /// <param name="eventArgsArray">
        /// Event arguments array that is coming from the PullMultipleItemChanges method.
        /// </param>
        /// <returns>
        /// Event argument array to be returned from the PullMultipleItemChanges method.
        /// </returns>
        [JetBrains.Annotations.NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly",
            MessageId = "Undelegate")]
        protected BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs[]
            Undelegate(
            [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs[] eventArgsArray)
        {
            // Contract: a non-null array in, a non-null array out. Only a non-null base result
            // ever reaches this overload.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(eventArgsArray, nameof(eventArgsArray));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs[]>();
            return default!;
        }

        /// <summary>
        /// Event handler for the <see cref="IEasyDAClient.EventingFailure"/> event.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="failureEventArgs">The event data.</param>
        private void BaseClientOnEventingFailure(
            [JetBrains.Annotations.NotNull] object sender,
            [JetBrains.Annotations.NotNull] BriviNex.BaseLib.FailureEventArgs failureEventArgs)
        {
            // Handler for the base client's EventingFailure. A null sender or null arguments are
            // rejected.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, nameof(sender));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(failureEventArgs, nameof(failureEventArgs));
        }

        /// <summary>
        /// Event handler for the <see cref="IEasyDAClient.ItemChanged"/> event.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="eventArgs">The event data.
        /// </param>
        private void BaseClientOnItemChanged(
            [JetBrains.Annotations.NotNull] object sender,
            [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs eventArgs)
        {
            // Handler for the base client's ItemChanged. A null sender or null arguments are
            // rejected.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, nameof(sender));
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        /// <summary>
        /// This reads the field directly rather than BaseClient, whose getter promises non-null. It
        /// is left out of static verification because the invariant already asserts the outcome.
        /// </summary>
        [System.Diagnostics.Contracts.ContractVerification(false)]
        private bool HasBaseClient()
        {
            return (_baseClient != null);
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            // Checked by Code Contracts at the exit of public members. Every member that forwards
            // depends on it.
            System.Diagnostics.Contracts.Contract.Invariant(_baseClient != null); 
        }       
    }
}
