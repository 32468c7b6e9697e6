namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Common interface of an OPC UA client.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Annotations.ExceptionContractAnnotation(true)]
    [System.ServiceModel.ServiceContract(Namespace = @"http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA", SessionMode = System.ServiceModel.SessionMode.Required)]
    public interface IEasyUAClient : System.IDisposable, System.IServiceProvider
    {
        //
        // Properties
        //
        #region Eventing Properties

        /// <summary>
        /// Gets or sets the queue capacity for pulling data change notifications.
        /// </summary>
        /// <value>
        /// The maximum number of data change notifications that can be waiting in the queue for being pulled
        /// using the <see cref="PullMultipleDataChangeNotifications"/> method.
        /// The default is 128.
        /// </value>
        /// <remarks>
        /// <para>
        /// Changing the value erases the queue contents; use before any notification can be raised (i.e. right
        /// after creating this client object) to perform the change in a deterministic manner.
        /// </para>
        /// </remarks>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// The PullDataChangeNotificationQueueCapacity property is being set to a negative value.
        /// </exception>
        [System.ComponentModel.Description(@"Capacity of the event pull queue for data change notifications.")]
        [System.ComponentModel.DisplayName(@"Pull Data Change Notification Queue Capacity")]
        [BaseLib.Testing.PropertyBehavior(true)]
        [BaseLib.Testing.InvalidValue(-2147483648, typeof(System.ArgumentOutOfRangeException))]
        [BaseLib.Testing.InvalidValue(-1, typeof(System.ArgumentOutOfRangeException))]
        [BaseLib.Testing.ValidValue(0)]
        [BaseLib.Testing.ValidValue(1)]
        [BaseLib.Testing.ValidValue(2222)]
        [BaseLib.Testing.ValidValue(33333333)]
        [BaseLib.Testing.ValidValue(2147483647)]
        [BaseLib.Annotations.ValueLimits(0, 2147483647)]
        [System.Runtime.Serialization.DataMember]
        int PullDataChangeNotificationQueueCapacity
        {
            // Reading the capacity never throws, so it may be read even after the client has been
            // disposed.
            [BaseLib.Annotations.ThrowsNothing] get;
            // Negative values are rejected, 0 is accepted, and the upper limit is int.MaxValue.
            // Any change empties the queue, so set it before subscribing to avoid losing pending
            // notifications.
            [BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))] set;
        }

        /// <summary>
        /// Gets or sets the queue capacity for pulling event notifications.
        /// </summary>
        /// <value>
        /// The maximum number of event notifications that can be waiting in the queue for being pulled
        /// using the <see cref="PullMultipleEventNotifications"/> method.
        /// The default is 128.
        /// </value>
        /// <remarks>
        /// <para>
        /// Changing the value erases the queue contents; use before any notification can be raised (i.e. right
        /// after creating this client object) to perform the change in a deterministic manner.
        /// </para>
        /// </remarks>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// The PullEventNotificationQueueCapacity property is being set to a negative value.
        /// </exception>
        [System.ComponentModel.Description(@"Capacity of the event pull queue for event notifications.")]
        [System.ComponentModel.DisplayName(@"Pull Event Notification Queue Capacity")]
        [BaseLib.Testing.PropertyBehavior(true)]
        [BaseLib.Testing.InvalidValue(-2147483648, typeof(System.ArgumentOutOfRangeException))]
        [BaseLib.Testing.InvalidValue(-1, typeof(System.ArgumentOutOfRangeException))]
        [BaseLib.Testing.ValidValue(0)]
        [BaseLib.Testing.ValidValue(1)]
        [BaseLib.Testing.ValidValue(2222)]
        [BaseLib.Testing.ValidValue(33333333)]
        [BaseLib.Testing.ValidValue(2147483647)]
        [BaseLib.Annotations.ValueLimits(0, 2147483647)]
        [System.Runtime.Serialization.DataMember]
        int PullEventNotificationQueueCapacity
        {
            // This reads the event queue capacity, which is kept apart from the data change queue
            // capacity.
            [BaseLib.Annotations.ThrowsNothing] get;
            // This follows the same rules as the data change capacity: 0 to int.MaxValue is
            // allowed, negative values throw, and a change discards queued events.
            [BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))] set;
        }

        #endregion

        //
        // Methods
        //
        #region Browsing

        /// <summary>
        /// Delegated browse method for multiple nodes.
        /// </summary>
        /// <param name="browseArgumentsArray">Array of sets of browse (collect) arguments.</param>
        /// <returns>An array of sets of node elements representing the results of the operations.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="browseArgumentsArray"/> is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        [JetBrains.Annotations.ItemNotNull]
        [System.ServiceModel.OperationContract]
        [JetBrains.Annotations.NotNull]
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        BriviNex.EasyOpc.UA.OperationModel.UANodeElementCollectionResult[] BrowseMultiple(
            [JetBrains.Annotations.ItemNotNull][JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.OperationModel.UABrowseArguments[] browseArgumentsArray);

        #endregion

        #region Calling Methods

        /// <summary>
        /// Delegated method call method.
        /// </summary>
        /// <param name="callArgumentsArray">
        /// Array of sets of method call arguments.
        /// </param>
        /// <returns>
        /// An array of value array results representing the results of the operations.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="callArgumentsArray"/> is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        [JetBrains.Annotations.ItemNotNull]
        [System.ServiceModel.OperationContract]
        [JetBrains.Annotations.NotNull]
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        BriviNex.BaseLib.OperationModel.ValueArrayResult[] CallMultipleMethods(
            [JetBrains.Annotations.ItemNotNull][JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.OperationModel.UACallArguments[] callArgumentsArray);

        #endregion

        #region Discovery

        /// <summary>
        /// Performs OPC UA discovery according to the given query.
        /// </summary>
        /// <param name="discoveryQuery">The discovery query.</param>
        /// <returns>A collection of discovery elements found.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="discoveryQuery"/> is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        /// <exception cref="BriviNex.EasyOpc.UA.OperationModel.UAException">
        /// The operation has failed on the OPC UA layer.
        /// </exception>
        [JetBrains.Annotations.NotNull]
        [System.ServiceModel.OperationContract]
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        [BaseLib.Annotations.Throws(typeof(BriviNex.EasyOpc.UA.OperationModel.UAException))]
        BriviNex.EasyOpc.UA.Discovery.UADiscoveryElementCollection Discover(
            [JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.Discovery.UADiscoveryQuery discoveryQuery);

        #endregion

        #region Monitored Item Subscriptions

        /// <summary>
        /// Change monitored item subscriptions.
        /// </summary>
        /// <param name="subscriptionChangeArgumentsArray">Array of sets of subscription (and unsubscription) requests.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="subscriptionChangeArgumentsArray"/> is a null reference.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// One of the <see cref="EasyUASubscriptionChangeArguments"/> objects in <paramref name="subscriptionChangeArgumentsArray"/>
        /// contains an unknown handle in its
        /// <see cref="EasyUASubscriptionChangeArguments.HandlesToUnsubscribe"/> property.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        [System.ServiceModel.OperationContract]
        [BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        void ChangeMultipleMonitoredItemSubscriptions(
            [JetBrains.Annotations.ItemNotNull][JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.OperationModel.EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray);

        /// <summary>
        /// Gets the monitored item arguments corresponding to the given handle.
        /// </summary>
        /// <param name="handle">Handle.</param>
        /// <returns>
        /// A new <see cref="EasyUAMonitoredItemArguments"/> object with the monitored item arguments corresponding to the given handle.
        /// </returns>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="handle"/> is not known to this client.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        [System.ServiceModel.OperationContract]
        [JetBrains.Annotations.NotNull]
        [BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle);

        /// <summary>
        /// Gets a complete dictionary of all the monitored item arguments with their handles.
        /// </summary>
        /// <returns>
        /// A new <see cref="EasyUAMonitoredItemArgumentsDictionary"/> object with handles and monitored item arguments of all current monitored item subscriptions.
        /// </returns>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        [System.ServiceModel.OperationContract]
        [BaseLib.Annotations.ElementsNotNull]
        [JetBrains.Annotations.NotNull]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary();

        /// <summary>
        /// Determines whether the given monitored item subscription handle is known to this client.
        /// </summary>
        /// <param name="handle">Handle.</param>
        /// <returns>
        /// True if the <paramref name="handle"/> is known, false if it is not known.
        /// </returns>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        [System.ComponentModel.Description(@"Determines whether the given monitored item subscription handle is known to this client.")]
        [System.ServiceModel.OperationContract]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        bool IsKnownMonitoredItemSubscriptionHandle(int handle);

        #endregion

        #region Monitored Item Pulling

        /// <summary>
        /// Attempts to pull multiple OPC data change notifications subscribed to by the <see cref="SubscribeMultipleMonitoredItems"/>
        /// or <see cref="SubscribeDataChange"/> method.
        /// </summary>
        /// <param name="maximumCount">
        /// Maximum number of notifications to pull.
        /// </param>
        /// <param name="millisecondsTimeout">
        /// Timeout, in milliseconds, to wait for at least one item to appear in the queue.
        /// The minimum value -1 indicates infinite timeout. The timeout value is only aggregate and may be surpassed
        /// when pulling additional items.
        /// The minimum value 0 indicates immediate return even when none of the items are available.
        /// </param>
        /// <returns>
        /// An array of pulled data change notification event args.
        /// </returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// <para>The <paramref name="maximumCount"/> is less than One.</para>
        /// <para>-or-</para>
        /// <para>The <paramref name="millisecondsTimeout"/> is invalid.</para>
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        [JetBrains.Annotations.CanBeNull]
        [System.ServiceModel.OperationContract]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Description(@"Attempts to pull multiple OPC data change notifications subscribed to by the" +
                                           @" SubscribeMultipleMonitoredItems or SubscribeDataChange method.")]
        [JetBrains.Annotations.ItemNotNull]
        [BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(
            [BriviNex.BaseLib.Annotations.ValueLimits(1, 2147483647)] int maximumCount,
            [BriviNex.BaseLib.Annotations.ValueLimits(-1, 2147483647)] int millisecondsTimeout);

        /// <summary>
        /// Attempts to pull multiple OPC event notifications subscribed to by the <see cref="SubscribeMultipleMonitoredItems"/>
        /// or <see cref="SubscribeEvent"/> method.
        /// </summary>
        /// <param name="maximumCount">
        /// Maximum number of notifications to pull.
        /// </param>
        /// <param name="millisecondsTimeout">
        /// Timeout, in milliseconds, to wait for at least one item to appear in the queue.
        /// The minimum value -1 indicates infinite timeout. The timeout value is only aggregate and may be surpassed
        /// when pulling additional items.
        /// The minimum value 0 indicates immediate return even when none of the items are available.
        /// </param>
        /// <returns>
        /// An array of pulled event notification event args.
        /// </returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// <para>The <paramref name="maximumCount"/> is less than One.</para>
        /// <para>-or-</para>
        /// <para>The <paramref name="millisecondsTimeout"/> is invalid.</para>
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        [JetBrains.Annotations.CanBeNull]
        [System.ServiceModel.OperationContract]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Description(@"Attempts to pull multiple OPC event notifications subscribed to by the" +
                                           @" SubscribeMultipleMonitoredItems or SubscribeEvent method.")]
        [JetBrains.Annotations.ItemNotNull]
        [BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        BriviNex.EasyOpc.UA.OperationModel.EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(
            [BriviNex.BaseLib.Annotations.ValueLimits(1, 2147483647)] int maximumCount,
            [BriviNex.BaseLib.Annotations.ValueLimits(-1, 2147483647)] int millisecondsTimeout);

        #endregion

        #region Reading

        /// <summary>
        /// Delegated read method for multiple nodes.
        /// </summary>
        /// <param name="readArgumentsArray">Array of sets of read arguments.</param>
        /// <returns>An array of results.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="readArgumentsArray"/> is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        [JetBrains.Annotations.ItemNotNull]
        [System.ServiceModel.OperationContract]
        [JetBrains.Annotations.NotNull]
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        BriviNex.EasyOpc.UA.OperationModel.UAAttributeDataResult[] ReadMultiple(
            [JetBrains.Annotations.ItemNotNull][JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.OperationModel.UAReadArguments[] readArgumentsArray);

        #endregion

        #region Monitored Item Subscriptions

        /// <summary>
        /// Subscribes to multiple monitored items.
        /// </summary>
        /// <param name="monitoredItemArgumentsArray">Array of sets of subscription arguments.</param>
        /// <returns>
        /// An array of data change monitored item handles to be used with the <see cref="PullMultipleDataChangeNotifications"/> method.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="monitoredItemArgumentsArray"/> is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        [System.ServiceModel.OperationContract]
        [JetBrains.Annotations.NotNull]
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        int[] SubscribeMultipleMonitoredItems(
            [JetBrains.Annotations.ItemNotNull][JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray);

        #endregion

        #region Monitored Item Unsubscriptions

        /// <summary>
        /// Unsubscribes from multiple monitored items.
        /// </summary>
        /// <param name="handlesToUnsubscribe">
        /// Enumerable of handles to unsubscribe. Unknown handles are ignored.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="handlesToUnsubscribe"/> is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        [System.ServiceModel.OperationContract]
        [BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        void UnsubscribeMultipleMonitoredItems(
            [JetBrains.Annotations.NotNull] System.Collections.Generic.IEnumerable<int> handlesToUnsubscribe);

        /// <summary>
        /// Unsubscribes from all monitored item subscriptions previously established
        /// using <see cref="SubscribeMultipleMonitoredItems"/>.
        /// </summary>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        [System.ServiceModel.OperationContract]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        void UnsubscribeAllMonitoredItems();

        #endregion

        #region Writing

        /// <summary>
        /// Delegated write method for multiple nodes.
        /// </summary>
        /// <param name="writeArgumentsArray">Array of sets of write arguments.</param>
        /// <returns>An array of results.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="writeArgumentsArray"/> is a null reference.
        /// </exception>
        /// <exception cref="System.ObjectDisposedException">
        /// The current object has been disposed.
        /// </exception>
        [JetBrains.Annotations.ItemNotNull]
        [System.ServiceModel.OperationContract]
        [JetBrains.Annotations.NotNull]
        [BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [BaseLib.Annotations.Throws(typeof(System.ObjectDisposedException))]
        BriviNex.EasyOpc.UA.OperationModel.UAWriteResult[] WriteMultiple(
            [JetBrains.Annotations.ItemNotNull][JetBrains.Annotations.NotNull] BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments[] writeArgumentsArray);

        #endregion

        #region Core Events

        /// <summary>
        /// Occurs when a failure in the eventing infrastructure occurs.
        /// </summary>
        [System.ComponentModel.Description(@"Raised when a failure in the eventing infrastructure occurs.")]
        [System.ComponentModel.DisplayName(@"Eventing Failure")]
        event BriviNex.BaseLib.FailureEventHandler EventingFailure;

        #endregion

        #region Data Change Notification

        /// <summary>
        /// Occurs for every significant data change in a subscribed OPC monitored item.
        /// </summary>
        [System.ComponentModel.Description(@"Raised for every significant data change in a subscribed OPC monitored item.")]
        [System.ComponentModel.DisplayName(@"Data Change Notification")]
        event EasyUADataChangeNotificationEventHandler DataChangeNotification;

        #endregion

        #region Event Notification

        /// <summary>
        /// Occurs for every event generated by a subscribed OPC monitored item.
        /// </summary>
        [System.ComponentModel.Description(@"Raised for every event generated by a subscribed OPC monitored item.")]
        [System.ComponentModel.DisplayName(@"Event Notification")]
        event EasyUAEventNotificationEventHandler EventNotification;

        #endregion
    }
}
