using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasySparkplug.OperationModel;


namespace BriviNex.EasySparkplug.Implementation
{
/// <summary>
/// Represents a Sparkplug Consumer with easy access to Sparkplug functionality.
/// </summary>
internal class BasicEasySparkplugConsumer : BasicSparkplugComponent, IEasySparkplugConsumer
{
    /// <summary>
    /// Exact, case-sensitive metric name filtered from notifications; a metric differing only in
    /// case is not filtered.
    /// </summary>
    private const string IncorrectInrayOpcRouterBdSeqMetricName = "BDSEQ";

    /// <summary>
    /// The two offsets keep metric and payload handles in separate number ranges, so a handle of
    /// one kind is not taken for one of the other.
    /// </summary>
    private const int MetricSubscriptionHandleOffset = 877000000;

    private const int PayloadSubscriptionHandleOffset = 175000000;

    /// <summary>
    /// Releases all resources used by this object.
    /// </summary>
    public void Dispose()
    {
        // Simply forward the call.
        this.UnsubscribeAll();
    }

    /// <summary>
    /// Gets an object that provides custom support.
    /// </summary>
    /// <param name="serviceType">Type of the service.</param>
    /// <returns>Object that provides custom service.</returns>
    [CanBeNull]
    public object GetService([NotNull] Type serviceType)
    {
        // No custom services are offered; callers always receive null.
        return null;
    }

    /// <summary>
    /// Publishes a payload.
    /// </summary>
    /// <param name="payloadPublicationArguments">Payload publication arguments.</param>
    public void PublishPayload(SparkplugPayloadPublicationArguments payloadPublicationArguments)
    {
        // Find the application specified by the host descriptor.
        var applicationProvider = this.GetApplicationProvider(payloadPublicationArguments.HostDescriptor);
        // Lock it for the duration of the operation.
        applicationProvider.LockStart().Ignore();
        // The provider reports failure by returning an exception rather than throwing, so the
        // start lock can be released first and the error rethrown afterwards.
        Exception error;
        try
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            error = applicationProvider.PublishPayload(payloadPublicationArguments);
        }
        finally
        {
            // Balances the LockStart above even if PublishPayload throws; a missed unlock would
            // keep the application started.
            applicationProvider.UnlockStart();
        }
        // Treat any returned exception as failure.
        if (error != null)
            throw SparkplugException.Create(error);
    }

    /// <summary>
    /// Subscribes to a Sparkplug metric.
    /// </summary>
    /// <param name="metricSubscriptionArguments">Arguments that control how the metric subscription operates.</param>
    /// <returns>Handle referencing the metric subscription created.</returns>
    public int SubscribeMetric(EasySparkplugMetricSubscriptionArguments metricSubscriptionArguments)
    {
        // Make a copy of the arguments.
        var argumentsCopy = new EasySparkplugMetricSubscriptionArguments(metricSubscriptionArguments);

        // Find the application specified by the host descriptor.
        var applicationProvider = this.GetApplicationProvider(argumentsCopy.HostDescriptor);
        // Create callbacks.
        var callbacks = new SparkplugApplicationMetricCallbacks(this, applicationProvider, argumentsCopy);

        // Subscribe callbacks with the provider.
        // ReSharper disable once AssignNullToNotNullAttribute
        applicationProvider.SubscribeMetric(callbacks, argumentsCopy);
        // Start the application if not already started.
        bool started = (applicationProvider.LockStart());
        // If the start was immediate, and connected corresponds to the immediate status, raise the corresponding event.
        if (!started)
        {
            // When LockStart returns false the application was already started, so no start
            // transition will report the connected state; the current steady condition is replayed
            // so the new subscriber sees it. Null means no steady condition is known yet.
            ConnectedCondition connectedCondition = ((ISparkplugComponentProvider)applicationProvider).GetSteadyConnectedCondition();
            if (connectedCondition != null)
                callbacks.OnConnectedConditionChanged(connectedCondition);
        }

        // Lock the handle manager.
        lock (this._metricSubscriptionHandleManager)
        {
            // Allocate a handle for the callback
            return this._metricSubscriptionHandleManager.AllocateHandle(callbacks);
        }
    }

    /// <summary>
    /// Subscribes to a Sparkplug payload.
    /// </summary>
    /// <param name="payloadSubscriptionArguments">Arguments that control how the payload subscription operates.</param>
    /// <returns>Handle referencing the payload subscription created.</returns>
    public int SubscribePayload(EasySparkplugPayloadSubscriptionArguments payloadSubscriptionArguments)
    {
        // Make a copy of the arguments.
        var argumentsCopy = new EasySparkplugPayloadSubscriptionArguments(payloadSubscriptionArguments);

        // Find the application specified by the host descriptor.
        var applicationProvider = this.GetApplicationProvider(argumentsCopy.HostDescriptor);
        // Create callbacks.
        var callbacks = new SparkplugApplicationPayloadCallbacks(this, applicationProvider, argumentsCopy);

        // Subscribe callbacks with the provider.
        // ReSharper disable once AssignNullToNotNullAttribute
        applicationProvider.SubscribePayload(callbacks, argumentsCopy);
        // Start the application if not already started.
        bool started = (applicationProvider.LockStart());
        // If the start was immediate, and connected corresponds to the immediate status, raise the corresponding event.
        if (!started)
        {
            // Same as for metric subscriptions: replay the steady connected condition to a
            // subscriber joining an already started application, since no start transition will
            // occur for it.
            ConnectedCondition connectedCondition = ((ISparkplugComponentProvider)applicationProvider).GetSteadyConnectedCondition();
            if (connectedCondition != null)
                callbacks.OnConnectedConditionChanged(connectedCondition);
        }

        // Lock the handle manager.
        lock (this._payloadSubscriptionHandleManager)
        {
            // Allocate a handle for the callback
            return this._payloadSubscriptionHandleManager.AllocateHandle(callbacks);
        }
    }

    /// <summary>
    /// Unregisters all existing metric subscriptions.
    /// </summary>
    public void UnsubscribeAllMetrics()
    {
        // Lock the handle manager so that no more than one thread attempts to unsubscribe at the same time.
        lock (this._metricSubscriptionHandleManager)
        {
            // Every subscription is unlocked and unsubscribed before the handles are freed; all of
            // this happens under the lock, so no subscription can be added or removed halfway
            // through.
            this._metricSubscriptionHandleManager.GetObjectDictionary().Values.ForAll(InternalUnsubscribeMetric);
            this._metricSubscriptionHandleManager.FreeAllHandles();
        }
    }

    /// <summary>
    /// Unregisters all existing payload subscriptions.
    /// </summary>
    public void UnsubscribeAllPayloads()
    {
        // Lock the handle manager so that no more than one thread attempts to unsubscribe at the same time.
        lock (this._payloadSubscriptionHandleManager)
        {
            // Same order as for metrics: release each subscription, then free all handles, under
            // one lock.
            this._payloadSubscriptionHandleManager.GetObjectDictionary().Values.ForAll(InternalUnsubscribePayload);
            this._payloadSubscriptionHandleManager.FreeAllHandles();
        }
    }

    /// <summary>
    /// Unregisters a metric subscription.
    /// </summary>
    /// <param name="metricSubscriptionHandle">Handle of the metric subscription to unregister.</param>
    public void UnsubscribeMetric(int metricSubscriptionHandle)
    {
        // Find the callback object based on its handle.
        SparkplugApplicationMetricCallbacks applicationMetricCallbacks;
        // Lock the handle manager so that no more than one thread attempts to unsubscribe at the same time.
        lock (this._metricSubscriptionHandleManager)
        {
            applicationMetricCallbacks = this._metricSubscriptionHandleManager.GetObject(metricSubscriptionHandle);
            this._metricSubscriptionHandleManager.FreeExistingHandle(metricSubscriptionHandle);
        }
        // Runs outside the handle manager lock, so provider calls cannot block other handle
        // operations. The handle is freed first, so a second call with the same handle fails in
        // the handle manager instead of unlocking the application twice.
        InternalUnsubscribeMetric(applicationMetricCallbacks);
    }

    /// <summary>
    /// Unregisters a payload subscription.
    /// </summary>
    /// <param name="payloadSubscriptionHandle">Handle of the payload subscription to unregister.</param>
    public void UnsubscribePayload(int payloadSubscriptionHandle)
    {
        // Find the callback object based on its handle.
        SparkplugApplicationPayloadCallbacks applicationPayloadCallbacks;
        // Lock the handle manager so that no more than one thread attempts to unsubscribe at the same time.
        lock (this._payloadSubscriptionHandleManager)
        {
            applicationPayloadCallbacks = this._payloadSubscriptionHandleManager.GetObject(payloadSubscriptionHandle);
            this._payloadSubscriptionHandleManager.FreeExistingHandle(payloadSubscriptionHandle);
        }
        // Outside the lock, after the handle is freed, for the same reasons as in
        // UnsubscribeMetric.
        InternalUnsubscribePayload(applicationPayloadCallbacks);
    }


    /// <summary>
    /// Raises the <c>MetricNotification</c> event.
    /// </summary>
    /// <param name="eventArgs">Event arguments.</param>
    protected internal override void RaiseMetricNotification(EasySparkplugMetricNotificationEventArgs eventArgs)
    {
        // Off-spec InRay literarily publishes BDSEQ as metrics outside NBIRTH/DBIRTH, violating the spec.
        // By adding this rule here, we obscure the issue and make it externally look like it actually complies.
        // In such case, we simply ignore it.
        // This is a workaround and has other drawbacks - such as re-publishing with another BD-SEQ on PSSD.
        if (eventArgs.MetricName == IncorrectInrayOpcRouterBdSeqMetricName)
            return;

        // Every other metric name is forwarded unchanged.
        base.RaiseMetricNotification(eventArgs);
    }

    /// <summary>
    /// Raises the <c>PayloadNotification</c> event.
    /// </summary>
    /// <param name="eventArgs">Event arguments.</param>
    protected internal override void RaisePayloadNotification(EasySparkplugPayloadNotificationEventArgs eventArgs)
    {
        // Off-spec InRay literarily publishes BDSEQ as a metric in DBIRTH and NBIRTH, violating the spec.
        // By adding this rule here, we obscure the issue and make it externally look like it actually complies.
        // In such case, we simply remove it from the metric list.
        if (eventArgs.Payload?.MetricDataDictionary.ContainsKey(IncorrectInrayOpcRouterBdSeqMetricName) ?? false)
        {
            // We create a copy of the original event, but only with the "BDSEQ" metric filtered out.
            SparkplugPayload modifiedPayload = new SparkplugPayload(
                eventArgs.Payload, name => name != IncorrectInrayOpcRouterBdSeqMetricName);
            // Built from the original arguments with only Payload replaced, so every other
            // property reaches subscribers unchanged.
            EasySparkplugPayloadNotificationEventArgs modifiedEventArgs =
                new EasySparkplugPayloadNotificationEventArgs(eventArgs) { Payload = modifiedPayload };
            // Subscribers receive the filtered copy only; the original payload is not passed on.
            base.RaisePayloadNotification(modifiedEventArgs);
        }
        else
        {
            // No BDSEQ metric, or no payload at all: the event passes through unmodified.
            base.RaisePayloadNotification(eventArgs);
        }
    }

    /// <summary>
    /// Finds or creates a host application corresponding to the specified Sparkplug host descriptor.
    /// </summary>
    /// <param name="hostDescriptor">Descriptor of the Sparkplug host.</param>
    /// <returns>Host application.</returns>
    [NotNull]
    [ThrowsNothing]
    private ISparkplugApplicationProvider GetApplicationProvider([NotNull] SparkplugHostDescriptor hostDescriptor)
    {
        // Only SparkplugException is converted; any other exception still propagates despite
        // ThrowsNothing.
        try
        {
            return Infrastructure.FindOrCreateHostApplication(hostDescriptor);
        }
        catch (SparkplugException ex)
        {
            // Turns a creation failure into a provider that reports the error, which keeps this
            // method from throwing; callers then see the failure through the normal subscription
            // or publish paths.
            return new FailingSparkplugApplicationProvider(hostDescriptor.HostId, ex.InnerException);
        }
    }

    /// <summary>
    /// Handles unsubscribing of a particular callback object.
    /// </summary>
    /// <param name="applicationMetricCallbacks">The callback object to handle.</param>
    private static void InternalUnsubscribeMetric([NotNull] SparkplugApplicationMetricCallbacks applicationMetricCallbacks)
    {
        // Unlock the application.
        ISparkplugApplicationProvider application = applicationMetricCallbacks.ApplicationProvider;
        // Each subscription took one LockStart in its Subscribe method, so each unsubscription
        // must release exactly one; unbalanced calls leave the application running or stop it
        // under other subscribers.
        application.UnlockStart();
        // Unsubscribe the callbacks.
        application.UnsubscribeMetric(applicationMetricCallbacks);
    }

    /// <summary>
    /// Handles unsubscribing of a particular callback object.
    /// </summary>
    /// <param name="applicationPayloadCallbacks">The callback object to handle.</param>
    private static void InternalUnsubscribePayload([NotNull] SparkplugApplicationPayloadCallbacks applicationPayloadCallbacks)
    {
        // Unlock the application.
        ISparkplugApplicationProvider application = applicationPayloadCallbacks.ApplicationProvider;
        // Releases the single LockStart taken when this payload subscription was created; keep the
        // count balanced with SubscribePayload.
        application.UnlockStart();
        // Unsubscribe the callbacks.
        application.UnsubscribePayload(applicationPayloadCallbacks);
    }

    /// <summary>
    /// Also serves as the lock object for all metric handle operations.
    /// </summary>
    [NotNull]
    private readonly HandleManager<SparkplugApplicationMetricCallbacks> _metricSubscriptionHandleManager = new HandleManager<SparkplugApplicationMetricCallbacks>(MetricSubscriptionHandleOffset);

    /// <summary>
    /// Also serves as the lock object for all payload handle operations.
    /// </summary>
    [NotNull]
    private readonly HandleManager<SparkplugApplicationPayloadCallbacks> _payloadSubscriptionHandleManager = new HandleManager<SparkplugApplicationPayloadCallbacks>(PayloadSubscriptionHandleOffset);
}


}
