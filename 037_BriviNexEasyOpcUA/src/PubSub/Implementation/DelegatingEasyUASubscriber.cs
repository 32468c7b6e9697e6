using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation
{

[DisplayName("Delegating AlleRo Subscriber")]
internal class DelegatingEasyUASubscriber : ForwardingEasyUASubscriber
{

// --- CONSTRUCTION AND DESTRUCTION ---

public DelegatingEasyUASubscriber([NotNull] IEasyUASubscriber innerSubscriber)
    : base(Check.PassThroughNonNull(innerSubscriber, nameof(innerSubscriber)))
{
    // This is organized this way to allow inheritors to override anything.
    _lazyHandleMappingSubscriber = new Lazy<HandleMappingEasyUASubscriber>(
        () => new HandleMappingEasyUASubscriber(CookieManager, innerSubscriber));
}

// --- OVERRIDABLE PROPERTIES ---

protected virtual bool DataSetSubscriptionDescriptorTransformationCanFail => true;

protected virtual bool DoesInterceptDataSetMessage => false;

protected virtual bool DoesTransformDataSetMetaData => false;

/// <summary>
/// By default the descriptor is transformed whenever its filter or its meta-data is. Overriding
/// this without also overriding the specific flags breaks that link.
/// </summary>
protected virtual bool DoesTransformDataSetSubscriptionDescriptor => DoesTransformDataSetMetaData || DoesTransformSubscribeDataSetFilter;

protected bool DoesTransformSubscribeDataSetArguments => DoesTransformDataSetSubscriptionDescriptor;

protected virtual bool DoesTransformSubscribeDataSetFilter => false;

protected virtual bool DoesTransformBackDataSetMessageEventArgsExceptArguments => false;

// --- Internal directives ---

// Having to undelegate events (or mark) is reasonably performance-penalizing; only do it when this property is true.
protected bool DoesUndelegateDataSetMessageEventArgs => DoesInterceptDataSetMessage || DoesTransformBackDataSetMessageEventArgsExceptArguments ||
    DoesTransformDataSetSubscriptionDescriptor;


protected bool SubscribeDataSetArgumentsTransformationCanFail => DataSetSubscriptionDescriptorTransformationCanFail;

/// <summary>
/// Sealed so the sequence is fixed: the message is undelegated first, then the own event is raised,
/// then the caller's callback from the restored arguments is invoked. Reversing that order would
/// expose transformed arguments to handlers.
/// </summary>
protected sealed override void InnerSubscriberOnDataSetMessage(object sender, EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
{
    EasyUADataSetMessageEventHandler innerEventHandler = dataSetMessageEventArgs.Arguments.Callback;
    // Undelegate data set message if needed
    if (DoesUndelegateDataSetMessageEventArgs)
    {
        // If this step is skipped, Arguments.Callback is null, because
        // DelegateSubscribeDataSetArguments clears it on the delegated copy. The caller's callback
        // would then never fire.
        dataSetMessageEventArgs = UndelegateDataSetMessageEventArgs(dataSetMessageEventArgs);
    }

    // Invoke own event, with undelegated data set message event arguments
    base.InnerSubscriberOnDataSetMessage(sender, dataSetMessageEventArgs);

    // If there is a callback specified in the subscription descriptor, call it as well (with undelegated arguments),
    // unless the inner subscriber still holds it and has invoked it already
    EasyUADataSetMessageEventHandler eventHandler = dataSetMessageEventArgs.Arguments.Callback;
    if (eventHandler != null && innerEventHandler == null)
    {
        InvokeDataSetMessageEventHandler(eventHandler, dataSetMessageEventArgs);
    }
}

[NotNull]
protected virtual EasyUADataSetMessageEventArgs TransformBackDataSetMessageEventArgsExceptArguments([NotNull] EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
{
    // Default does nothing. Overrides may return a different instance. This runs only after
    // Arguments has already been restored, and in FailedChangeDataSetSubscription.
    return dataSetMessageEventArgs;
}

/// <summary>
/// Transforms an OPC UA data set meta-data.
/// </summary>
/// <param name="dataSetMetaData">Data set meta-data.</param>
[NotNull]
protected virtual ValueResult<UADataSetMetaData> TransformDataSetMetaData([CanBeNull] UADataSetMetaData dataSetMetaData)
{
    return ValueResult.Success(dataSetMetaData);
}

/// <param name="dataSetSubscriptionDescriptor">Data set subscription descriptor.</param>
[NotNull]
protected virtual ValueResult<UADataSetSubscriptionDescriptor> TransformDataSetSubscriptionDescriptor(
    [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
{
    // Perform specific transformations
    UASubscribeDataSetFilter newSubscribeDataSetFilter;
    if (DoesTransformSubscribeDataSetFilter)
    {
        ValueResult<UASubscribeDataSetFilter> transformSubscribeDataSetFilterResult =
            TransformSubscribeDataSetFilter(dataSetSubscriptionDescriptor.Filter);
        if (!transformSubscribeDataSetFilterResult.Succeeded)
            return ValueResult.FromFailed<UADataSetSubscriptionDescriptor>(transformSubscribeDataSetFilterResult);
        newSubscribeDataSetFilter = transformSubscribeDataSetFilterResult.Value;
    }
    else
    {
        newSubscribeDataSetFilter = dataSetSubscriptionDescriptor.Filter;
    }

    UADataSetMetaData newDataSetMetaData;
    if (DoesTransformDataSetMetaData)
    {
        ValueResult<UADataSetMetaData> transformDataSetMetaDataResult = TransformDataSetMetaData(dataSetSubscriptionDescriptor.DataSetMetaData);
        if (!transformDataSetMetaDataResult.Succeeded)
            return ValueResult.FromFailed<UADataSetSubscriptionDescriptor>(transformDataSetMetaDataResult);
        newDataSetMetaData = transformDataSetMetaDataResult.Value;
    }
    else
    {
        newDataSetMetaData = dataSetSubscriptionDescriptor.DataSetMetaData;
    }

    // Reference equality is the test for "unchanged". A transform that returns its input instance
    // makes this method echo the original descriptor without copying it.
    if (ReferenceEquals(newSubscribeDataSetFilter, dataSetSubscriptionDescriptor.Filter)
        && ReferenceEquals(newDataSetMetaData, dataSetSubscriptionDescriptor.DataSetMetaData))
    {
        return ValueResult.Success(dataSetSubscriptionDescriptor); // Nothing has changed, so echo it back
    }

    // Clones the descriptor before assigning, so the caller's descriptor is never mutated. The
    // clone is shallow, so any other reference members stay shared with the original.
    dataSetSubscriptionDescriptor = dataSetSubscriptionDescriptor.MemberwiseClone();
    dataSetSubscriptionDescriptor.Filter = newSubscribeDataSetFilter;
    dataSetSubscriptionDescriptor.DataSetMetaData = newDataSetMetaData;
    return ValueResult.Success(dataSetSubscriptionDescriptor);
}

/// <param name="subscribeDataSetArguments">Arguments of the original subscribe-data-set call.</param>
[NotNull]
protected virtual ValueResult<EasyUASubscribeDataSetArguments> TransformSubscribeDataSetArguments([NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments)
{
    // Perform the necessary transformations
    UADataSetSubscriptionDescriptor newDataSetSubscriptionDescriptor = subscribeDataSetArguments.DataSetSubscriptionDescriptor;
    // Both conditions are required. The Does flag says this subclass transforms at all, and the
    // Will check lets it skip descriptors it would leave unchanged.
    if (DoesTransformDataSetSubscriptionDescriptor && WillTransformDataSetSubscriptionDescriptor(newDataSetSubscriptionDescriptor))
    {
        ValueResult<UADataSetSubscriptionDescriptor> transformDataSetSubscriptionDescriptorResult =
            TransformDataSetSubscriptionDescriptor(newDataSetSubscriptionDescriptor);
        if (!transformDataSetSubscriptionDescriptorResult.Succeeded)
            return ValueResult.FromFailed<EasyUASubscribeDataSetArguments>(transformDataSetSubscriptionDescriptorResult);
        newDataSetSubscriptionDescriptor = transformDataSetSubscriptionDescriptorResult.Value;
    }

    // Always cloned, even if the descriptor was not transformed. DelegateSubscribeDataSetArguments
    // then sets State and Callback on a copy rather than on the caller's object.
    subscribeDataSetArguments = (EasyUASubscribeDataSetArguments) subscribeDataSetArguments.MemberwiseClone(); // The class
    subscribeDataSetArguments.DataSetSubscriptionDescriptor = newDataSetSubscriptionDescriptor;
    return ValueResult.Success(subscribeDataSetArguments);
}

[NotNull]
protected virtual ValueResult<UASubscribeDataSetFilter> TransformSubscribeDataSetFilter([NotNull] UASubscribeDataSetFilter subscribeDataSetFilter)
{
    return ValueResult.Success(subscribeDataSetFilter);
}

/// <summary>
/// Override this together with DoesTransformDataSetMetaData. The Will methods pick out individual
/// inputs, while the Does flags switch the whole transformation path on or off.
/// </summary>
protected virtual bool WillTransformDataSetMetaData([CanBeNull] UADataSetMetaData dataSetMetaData) => false;

protected virtual bool WillTransformDataSetSubscriptionDescriptor([NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
{
    return WillTransformDataSetMetaData(dataSetSubscriptionDescriptor.DataSetMetaData)
        || WillTransformSubscribeDataSetFilter(dataSetSubscriptionDescriptor.Filter);
}

protected bool WillTransformSubscribeDataSetArguments([NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments)
{
    return WillTransformDataSetSubscriptionDescriptor(subscribeDataSetArguments.DataSetSubscriptionDescriptor);
}

protected virtual bool WillTransformSubscribeDataSetFilter([NotNull] UASubscribeDataSetFilter subscribeDataSetFilter) => false;

// --- OVERRIDES ---

#region Inherited from EasyUASubscriber

/// <summary>
/// Changes the OPC-UA data set subscription.
/// </summary>
/// <param name="dataSetSubscriptionChangeArguments">Arguments of the data set subscription change operation.
/// This object determines the data set to be changed and the nature of the change.</param>
/// <exception cref="NotImplementedException">Method called while <see cref="RequiresBackEnd"/>
/// or <see cref="RequiresHandleMapping"/>) is true.</exception>
public override void ChangeDataSetSubscription(EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
{
    // If we are not doing any delegation differently, pass the call right to the inner subscriber without incurring
    // any further effort here in this object.
    if (!DoesDelegateSubscribeDataSetArguments)
    {
        base.ChangeDataSetSubscription(dataSetSubscriptionChangeArguments);
        return;
    }

    if (!RequiresBackEnd)
    {
        if (!RequiresHandleMapping)
        {
            // Since we got to this method, it must be the case that we do want to transform descriptor or filter/meta-data
            EasyUADataSetSubscriptionChangeArguments delegatedArguments = dataSetSubscriptionChangeArguments;
            if (DoesTransformSubscribeDataSetFilter || DoesTransformDataSetMetaData)
            {
                // Results are taken with .Value without checking Succeeded. This path is reached
                // only when RequiresHandleMapping is false, meaning descriptor transformation is
                // declared unable to fail.
                delegatedArguments = new EasyUADataSetSubscriptionChangeArguments(
                    dataSetSubscriptionChangeArguments.Handle,
                    TransformSubscribeDataSetFilter(dataSetSubscriptionChangeArguments.Filter).Value,
                    TransformDataSetMetaData(dataSetSubscriptionChangeArguments.DataSetMetaData).Value);
            }
            InnerSubscriber.ChangeDataSetSubscription(delegatedArguments);
            return;
        }

        DelegatedChangeDataSetSubscription(dataSetSubscriptionChangeArguments);
    }
    else
    {
        throw new NotImplementedException()
            .SetErrorId("BriviNex.{CCE77F7D}");
    }
}

/// <summary>
/// Returns the subscribe-data-set arguments with which a data set was subscribed with.
/// </summary>
/// <param name="dataSetHandle">Handle of the data set that uniquely identifies it while it is being subscribed.</param>
/// <exception cref="NotImplementedException">Method called while <see cref="RequiresBackEnd"/> is true.</exception>
public override EasyUASubscribeDataSetArguments GetSubscribeDataSetArguments(int dataSetHandle)
{
    if (!RequiresBackEnd)
    {
        // Get original arguments
        EasyUASubscribeDataSetArguments subscribeDataSetArguments = SubscriptionTargetSubscriber
            .GetSubscribeDataSetArguments(dataSetHandle);

        // Undelegate the subscriber if necessary
        if (DoesDelegateSubscribeDataSetArguments)
        {
            subscribeDataSetArguments = UndelegateSubscribeDataSetArguments(subscribeDataSetArguments);
        }

        return subscribeDataSetArguments;
    }
    throw new NotImplementedException()
        .SetErrorId("BriviNex.{10365498}");
}

/// <summary>
/// Returns a dictionary with all active data set subscriptions.
/// </summary>
/// <exception cref="NotImplementedException">Method called while <see cref="RequiresBackEnd"/> is true.</exception>
/// <returns>A dictionary containing the subscribe-data-set arguments for all data set subscriptions.</returns>
public override EasyUASubscribeDataSetArgumentsDictionary GetSubscribeDataSetArgumentsDictionary()
{
    if (!RequiresBackEnd)
    {
        var result = SubscriptionTargetSubscriber.GetSubscribeDataSetArgumentsDictionary();

        // Undelegate if necessary
        if (DoesDelegateSubscribeDataSetArguments)
        {
            // Each entry is undelegated on its own, so the order of the parallel query does not
            // matter. The dictionary is rebuilt from the key/value pairs.
            result = new EasyUASubscribeDataSetArgumentsDictionary(result.AsParallel().Select(
                pair => new KeyValuePair<int, EasyUASubscribeDataSetArguments>(pair.Key,
                    UndelegateSubscribeDataSetArguments(pair.Value))));
        }

        // Return what we have
        return result;
    }
    throw new NotImplementedException()
        .SetErrorId("BriviNex.{D3CEE117}");
}

/// <summary>
/// Determines whether a handle is currently known as a data set subscription handle.
/// </summary>
/// <param name="dataSetHandle">Handle of the data set that uniquely identifies it while it is being subscribed.</param>
/// <exception cref="NotImplementedException">Method called while <see cref="RequiresBackEnd"/> is true.</exception>
public override bool IsKnownDataSetSubscriptionHandle(int dataSetHandle)
{
    if (!RequiresBackEnd)
    {
        return SubscriptionTargetSubscriber.IsKnownDataSetSubscriptionHandle(dataSetHandle)
            || (RequiresHandleMapping && FailedDataSetSubscriptionDictionary.ContainsKey(dataSetHandle));
    }
    throw new NotImplementedException()
        .SetErrorId("BriviNex.{C878D4A2}");
}


/// <summary>
/// Pulls multiple data set messages from the internal queue, if there are any available, up to the specified maximum, or blocks until message(s) are available
/// for up to the specified length of time.
/// </summary>
/// <param name="maximumCount">The maximum number of messages to retrieve.</param>
/// <param name="millisecondsTimeout">The timeout, in milliseconds, to wait if no message is immediately available. Specify -1 for infinite timeout.</param>
/// <exception cref="ArgumentOutOfRangeException">Value of <paramref name="maximumCount"/> is less than 1, or value
/// of <paramref name="millisecondsTimeout"/> is less than -1.</exception>
/// <returns><para>An array of <see cref="EasyUADataSetMessageEventArgs"/> objects (if one or more messages
/// were retrieved), or <see langword="null" />&#160;(if no messages were retrieved within the specified timeout).</para></returns>
[Throws(typeof(ArgumentOutOfRangeException))]
public override EasyUADataSetMessageEventArgs[] PullMultipleDataSetMessages([ValueLimits(1, int.MaxValue)] int maximumCount,
    [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
{
    EasyUADataSetMessageEventArgs[] result = base.PullMultipleDataSetMessages(maximumCount, millisecondsTimeout);
    // A null result means the timeout expired with no messages. It is passed through unchanged
    // rather than turned into an empty array.
    if (result is null)
        return null;
    if (DoesUndelegateDataSetMessageEventArgs)
    {
        // The parallel query is ordered, so ToArray returns messages in the order they were
        // pulled.
        result = result.AsParallel().AsOrdered().Select(UndelegateDataSetMessageEventArgs).ToArray();
    }
    return result;
}


/// <summary>
/// Subscribes to OPC-UA data set based on the given arguments.
/// </summary>
/// <param name="subscribeDataSetArguments">Arguments of the data set subscription operation.
/// This object determines the data set to be subscribed and the nature of the subscription.</param>
/// <exception cref="NotImplementedException">Method called while <see cref="RequiresBackEnd"/> is true.</exception>
/// <returns>
/// Handle of the data set that uniquely identifies it while being subscribed.
/// </returns>
public override int SubscribeDataSet(EasyUASubscribeDataSetArguments subscribeDataSetArguments)
{
    // If we are not doing any delegation differently, pass the call right to the inner subscriber without incurring
    // any further effort here in this object.
    if (!DoesDelegateSubscribeDataSetArguments)
    {
        return base.SubscribeDataSet(subscribeDataSetArguments);
    }

    if (!RequiresBackEnd)
    {
        if (!RequiresHandleMapping)
        {
            // Without handle mapping, transformation is assumed not to fail, so Value is taken
            // without checking Succeeded.
            return InnerSubscriber.SubscribeDataSet(DelegateSubscribeDataSetArguments(subscribeDataSetArguments).Value);
        }

        // We want to delegate, but to handle failures separately
        int handle = ObtainNewHandle();
        DelegatedSubscribeDataSetWithHandleMapping(handle, subscribeDataSetArguments);
        return handle;
    }
    throw new NotImplementedException()
        .SetErrorId("BriviNex.{993F0012}");
}

/// <summary>
/// Unsubscribes all data sets.
/// </summary>
/// <exception cref="NotImplementedException">Method called while <see cref="RequiresBackEnd"/> is true.</exception>
/// <remarks>
/// <para>To unsubscribe a specific data set instead, use the <see cref="UnsubscribeDataSet"/> method.</para>
/// </remarks>
public override void UnsubscribeAllDataSets()
{
    if (!RequiresBackEnd)
    {
        SubscriptionTargetSubscriber.UnsubscribeAllDataSets();
        if (RequiresHandleMapping)
            FailedDataSetSubscriptionDictionary.Clear();
    }
    else
    {
        throw new NotImplementedException()
            .SetErrorId("BriviNex.{5D967F17}");
    }
}

/// <summary>
/// Unsubscribes a specific data set.
/// </summary>
/// <param name="dataSetHandle">Handle of the data set to be unsubscribed.</param>
/// <exception cref="NotImplementedException">Method called while <see cref="RequiresBackEnd"/> is true.</exception>
/// <remarks>
/// <para>To unsubscribe all data sets instead, use the <see cref="UnsubscribeAllDataSets"/> method.</para>
/// </remarks>
public override void UnsubscribeDataSet(int dataSetHandle)
{
    if (!RequiresBackEnd)
    {
        if (!RequiresHandleMapping)
        {
            InnerSubscriber.UnsubscribeDataSet(dataSetHandle);
            return;
        }

        DelegatedUnsubscribeDataSetWithHandleMapping(dataSetHandle);
    }
    else
    {
        throw new NotImplementedException()
            .SetErrorId("BriviNex.{9C6F2ED3}");
    }
}

#endregion


// --- PRIVATE AND INTERNAL ---

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private HandleMappingEasyUASubscriber HandleMappingSubscriber => _lazyHandleMappingSubscriber.Value;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private readonly Lazy<HandleMappingEasyUASubscriber> _lazyHandleMappingSubscriber;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private CookieManager CookieManager => _lazyCookieManager.Value;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private readonly Lazy<CookieManager> _lazyCookieManager = new Lazy<CookieManager>(
    () => CookieManager.Create(627000000, true));

/// <summary>
/// Handle mapping, and with it failure tracking, is needed only when the descriptor is actually
/// transformed and the subclass declares that the transformation can fail.
/// </summary>
private bool DataSetSubscriptionDescriptorDelegationCanFail => DoesTransformDataSetSubscriptionDescriptor
    && DataSetSubscriptionDescriptorTransformationCanFail;

/// <summary>
/// When this is false, every subscribe and change call goes straight to the base class with no
/// marking or undelegation.
/// </summary>
private bool DoesDelegateSubscribeDataSetArguments => DoesInterceptDataSetMessage || DoesTransformSubscribeDataSetArguments ||
    DoesTransformBackDataSetMessageEventArgsExceptArguments;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private Dictionary<int, (EasyUASubscribeDataSetArguments arguments, Exception exception)> FailedDataSetSubscriptionDictionary =>
    _lazyFailedDataSetSubscriptionDictionary.Value;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private readonly Lazy<Dictionary<int, (EasyUASubscribeDataSetArguments, Exception)>> _lazyFailedDataSetSubscriptionDictionary =
    new Lazy<Dictionary<int, (EasyUASubscribeDataSetArguments, Exception)>>(
        () => new Dictionary<int, (EasyUASubscribeDataSetArguments, Exception)>());

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool RequiresBackEnd => false;
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool RequiresHandleMapping => RequiresBackEnd || DataSetSubscriptionDescriptorDelegationCanFail;

/// <summary>
/// Queries and unsubscribe-all must go to the mapping subscriber when handles are mapped. Otherwise
/// the handles the caller holds would not match the inner ones.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private IEasyUASubscriber SubscriptionTargetSubscriber => RequiresHandleMapping ? HandleMappingSubscriber : InnerSubscriber;

private void DelegatedChangeDataSetSubscription([NotNull] EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
{
    // Only changes that need no transformation are supported here. A change that would be
    // transformed throws NotImplementedException.
    if (!WillDelegateDataSetSubscriptionChangeArguments(dataSetSubscriptionChangeArguments))
    {
        // Normal (undelegated) call will be made; if the data set subscription previously failed, silently replace the parameters
        Exception previousFailureException = FindFailedItemSubscriptionException(dataSetSubscriptionChangeArguments.Handle);
        if (previousFailureException != null)
        {
            FailedChangeDataSetSubscription(dataSetSubscriptionChangeArguments.Handle, dataSetSubscriptionChangeArguments.Filter,
                dataSetSubscriptionChangeArguments.DataSetMetaData, previousFailureException);
            return;
        }
        InnerChangeDataSetSubscription(HandleMappingSubscriber, dataSetSubscriptionChangeArguments);
        return;
    }
    throw new NotImplementedException()
        .SetErrorId("BriviNex.{58631293}");
}

private void DelegatedSubscribeDataSetWithHandleMapping(int handle, [NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments)
{
    if (WillDelegateSubscribeDataSetArguments(subscribeDataSetArguments))
    {
        // Delegate (transform) the arguments
        ValueResult<EasyUASubscribeDataSetArguments> delegateResult = DelegateSubscribeDataSetArguments(subscribeDataSetArguments);

        // Perform further actions if the delegation of the arguments failed (and there was some handling of that mode)
        if (!delegateResult.Succeeded)
        {
            FailedSubscribeDataSet(handle, subscribeDataSetArguments, delegateResult.Exception);
            return;
        }

        // Use the already delegated arguments from now on
        subscribeDataSetArguments = delegateResult.Value;
    }

    // Do normal subscription but with [possibly] delegated arguments and pre-determined handle
    HandleMappingSubscriber.MappedSubscribeDataSet(handle, subscribeDataSetArguments);
}

private void DelegatedUnsubscribeDataSetWithHandleMapping(int handleToUnsubscribe)
{
    // For failed data set subscriptions, just remove them from the dictionary
    if (FailedDataSetSubscriptionDictionary.Remove(handleToUnsubscribe))
        return;

    HandleMappingSubscriber.UnsubscribeDataSet(handleToUnsubscribe);
}

/// <summary>
/// Returns arguments marked with a delegation record that holds a copy of the caller's
/// untransformed arguments. UndelegateSubscribeDataSetArguments and
/// UndelegateDataSetMessageEventArgs later read this copy to give the caller back what it passed
/// in.
/// </summary>
[NotNull]
private ValueResult<EasyUASubscribeDataSetArguments> DelegateSubscribeDataSetArguments([NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments)
{
    EasyUASubscribeDataSetArguments originalArguments = subscribeDataSetArguments;
    if (DoesTransformSubscribeDataSetArguments)
    {
        ValueResult<EasyUASubscribeDataSetArguments> transformResult = TransformSubscribeDataSetArguments(subscribeDataSetArguments);
        if (!transformResult.Succeeded)
            return transformResult;
        subscribeDataSetArguments = transformResult.Value;
    }

    // Mark the new arguments with delegation record
    var delegatedDataSetSubscribeArguments = (EasyUASubscribeDataSetArguments) subscribeDataSetArguments.MemberwiseClone(); // The class
    // The caller's arguments are copied at this point, so later edits by the caller do not change
    // what is restored on delivery.
    delegatedDataSetSubscribeArguments.State = new ComponentDelegationRecord<EasyUASubscribeDataSetArguments, DelegatingEasyUASubscriber>(
        new EasyUASubscribeDataSetArguments(originalArguments), this);

    // The external callback will be set by us (using a data set message); the inner one is an internal detail
    delegatedDataSetSubscribeArguments.Callback = null;
    return ValueResult.Success(delegatedDataSetSubscribeArguments);
}

/// <summary>
/// Overwrites the stored record of a failed subscription without contacting the inner subscriber.
/// The handle must already be in the failed dictionary, or the indexer throws. The caller's filter
/// and meta-data are copied, so later changes the caller makes to its own objects do not alter the
/// stored record.
/// </summary>
private void FailedChangeDataSetSubscription(int handle, [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter,
    [CanBeNull] UADataSetMetaData dataSetMetaData, [NotNull] Exception exception)
{
    EasyUASubscribeDataSetArguments delegatedArguments = FailedDataSetSubscriptionDictionary[handle].arguments;
    delegatedArguments.DataSetSubscriptionDescriptor.Filter = new UASubscribeDataSetFilter(subscribeDataSetFilter);
    delegatedArguments.DataSetSubscriptionDescriptor.DataSetMetaData = (dataSetMetaData is null)
        ? null : new UADataSetMetaData(dataSetMetaData);
    FailedDataSetSubscriptionDictionary[handle] = (delegatedArguments, exception);

    var dataSetMessageEventArgs = new EasyUADataSetMessageEventArgs(delegatedArguments)
    {
        Exception = exception
    };
    if (DoesTransformBackDataSetMessageEventArgsExceptArguments)
    {
        dataSetMessageEventArgs = TransformBackDataSetMessageEventArgsExceptArguments(dataSetMessageEventArgs);
    }

    InvokeDataSetMessageEventAndCallback(dataSetMessageEventArgs);
}

private void FailedSubscribeDataSet(int handle, [NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments,
    [NotNull] Exception exception)
{
    // Copies the caller's arguments, so the failed record keeps the values from subscribe time.
    // The message raised below therefore carries the caller's own arguments and needs no
    // undelegation.
    var delegatedArguments = new EasyUASubscribeDataSetArguments(subscribeDataSetArguments);
    // The handle comes from ObtainNewHandle, which skips known handles, so it is not expected to
    // be in the dictionary yet.
    FailedDataSetSubscriptionDictionary.AddNew(handle, (delegatedArguments, exception));

    // A failed subscription is still reported to the caller through the normal message event and
    // callback, with the exception set, rather than thrown.
    var dataSetMessageEventArgs = new EasyUADataSetMessageEventArgs(delegatedArguments)
    {
        Exception = exception
    };
    InvokeDataSetMessageEventAndCallback(dataSetMessageEventArgs);
}

[CanBeNull]
private Exception FindFailedItemSubscriptionException(int handle)
{
    return FailedDataSetSubscriptionDictionary.TryGetValue(handle, out var failedDataSetSubscriptionRecord) ? failedDataSetSubscriptionRecord.exception : null;
}

private void InnerChangeDataSetSubscription([NotNull] IEasyUASubscriber subscriber,
    [NotNull] EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
{
    subscriber.ChangeDataSetSubscription(dataSetSubscriptionChangeArguments);

    // After the inner change, the restored caller arguments are updated with copies of the new
    // filter and meta-data. GetSubscribeDataSetArguments then reflects the change. This relies on
    // undelegation returning the stored record object, not a copy.
    if (DoesDelegateSubscribeDataSetArguments)
    {
        EasyUASubscribeDataSetArguments delegatedArguments = subscriber.GetSubscribeDataSetArguments(dataSetSubscriptionChangeArguments.Handle);
        EasyUASubscribeDataSetArguments undelegatedArguments = UndelegateSubscribeDataSetArguments(delegatedArguments);
        undelegatedArguments.DataSetSubscriptionDescriptor.Filter = new UASubscribeDataSetFilter(dataSetSubscriptionChangeArguments.Filter);
        undelegatedArguments.DataSetSubscriptionDescriptor.DataSetMetaData =
            dataSetSubscriptionChangeArguments.DataSetMetaData is null ? null : new UADataSetMetaData(dataSetSubscriptionChangeArguments.DataSetMetaData);
    }
}

private int ObtainNewHandle()
{
    // Skips any cookie value already in use as a handle, so a new handle never collides with a
    // live or failed subscription.
    return CookieManager.NextCookieValueThat(h => !IsKnownDataSetSubscriptionHandle(h));
}

[NotNull]
private EasyUADataSetMessageEventArgs UndelegateDataSetMessageEventArgs([NotNull] EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
{
    // Only messages whose State holds a delegation record created by this same instance are
    // restored. Others pass through unchanged, including messages from a nested delegating
    // subscriber.
    var undelegationRecord = dataSetMessageEventArgs.Arguments.State as ComponentDelegationRecord<EasyUASubscribeDataSetArguments, DelegatingEasyUASubscriber>;
    if (undelegationRecord is null || !ReferenceEquals(undelegationRecord.DelegatingComponent, this))
        return dataSetMessageEventArgs;

    // It's a delegated one -- work on a copy
    dataSetMessageEventArgs = (EasyUADataSetMessageEventArgs) dataSetMessageEventArgs.MemberwiseClone(); // The class

    // Undelegate
    dataSetMessageEventArgs.Arguments = undelegationRecord.Arguments;

    // Transform if requested
    if (DoesTransformBackDataSetMessageEventArgsExceptArguments)
    {
        dataSetMessageEventArgs = TransformBackDataSetMessageEventArgsExceptArguments(dataSetMessageEventArgs);
    }

    return dataSetMessageEventArgs;
}

[NotNull]
private EasyUASubscribeDataSetArguments UndelegateSubscribeDataSetArguments([NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments)
{
    // Get and "return" the delegated arguments
    ComponentDelegationRecord<EasyUASubscribeDataSetArguments, DelegatingEasyUASubscriber> undelegationRecord =
        subscribeDataSetArguments.State as ComponentDelegationRecord<EasyUASubscribeDataSetArguments, DelegatingEasyUASubscriber>;
    if ((undelegationRecord is null) || (!ReferenceEquals(undelegationRecord.DelegatingComponent, this)))
        return subscribeDataSetArguments;
    return undelegationRecord.Arguments;
}

private bool WillDelegateDataSetSubscriptionChangeArguments([NotNull] EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
{
    return (DoesTransformSubscribeDataSetFilter && WillTransformSubscribeDataSetFilter(dataSetSubscriptionChangeArguments.Filter))
        || (DoesTransformDataSetMetaData && WillTransformDataSetMetaData(dataSetSubscriptionChangeArguments.DataSetMetaData));
}

/// <summary>
/// Message interception alone forces delegation, even if nothing would be transformed, so that
/// delivered messages carry the marker.
/// </summary>
private bool WillDelegateSubscribeDataSetArguments([NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments)
{
    return DoesInterceptDataSetMessage || (DoesTransformSubscribeDataSetArguments
        && WillTransformSubscribeDataSetArguments(subscribeDataSetArguments));
}

}

}
