/*
 * Manages PubSub dataset and capture subscriptions on top of UAPubSubSmartEngine and hands each
 * caller an integer handle for its subscription. Subscribe wraps each subscription in an
 * EasyUADataSetEntry that owns a resolver plus a connection, a reader group and a dataset reader.
 * When the descriptor still needs resolution, the resolver is started on the entry; otherwise
 * ApplyResolvedDataSetSubscriptionDescriptor builds keys and ReleaseAndRequest swaps those three
 * objects. Incoming SDK notifications go through the sealed overrides to private handlers, which
 * convert them and pass them to the dataset reader. The handle manager, the handle set and the
 * entries' wiring are only changed while the SmartSerialize lock is held.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using Opc.Ua;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Caching.Memory;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Services;
using BriviNex.EasyOpc.UA.PubSub.Services.Implementation;
using BriviNex.EasyOpc.UA.PubSub.Services.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;
using BriviNex.EasyOpc.UA.Toolkit;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub
{

#region Class UAEasyPubSubEngine

/// <summary>
/// Represents an engine class that enables use of UA PubSub services.
/// </summary>
[CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(false)]
public class UAEasyPubSubEngine : UAPubSubSmartEngine, IUAEasyPubSubEngine
{
    #region Public Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public UAEasyPubSubEngine()
        : this(NullServiceProvider.Instance)
    {
    }
#endregion

    #region Private / Protected Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="serviceProvider">
    /// Object that provides services for the new object.
    /// </param>
    /// <param name="forSubscribe">
    /// <c>True</c> if the engine is going to be used for subscribing; it causes initialization that could be otherwise avoided.
    /// </param>
    /// <param name="forDiscovery">
    /// <c>True</c> if the engine is going to be used for discovering; it causes initialization that could be otherwise avoided.
    /// </param>
    /// <param name="forPublish">
    /// <c>True</c> if the engine is going to be used for publishing; it causes initialization that could be otherwise avoided.
    /// </param>
    /// <param name="forCapture">
    /// <c>True</c> if the engine is going to be used for capturing; it causes initialization that could be otherwise avoided.
    /// </param>
    public UAEasyPubSubEngine([NotNull] IServiceProvider serviceProvider, bool forSubscribe = false, bool forDiscovery = false, bool forPublish = false, bool forCapture = false)
        : base(serviceProvider.PassThroughNonNull(nameof(serviceProvider)), forSubscribe, forDiscovery, forPublish, forCapture)
    {
        // Each cached entry is given size 1 in ConvertSdkDataSetMetaData, so this cache holds at
        // most 1000 converted metadata objects. Microsoft.Extensions.Caching.Memory requires a
        // size on every entry once SizeLimit is set. The cache is only built the first time a
        // notification carries metadata.
        _lazyDataSetMetaDataTypedMemoryCache = new Lazy<ITypedMemoryCache<DataSetMetaDataType, UADataSetMetaData>>(
            () => new MemoryCache(new MemoryCacheOptions { SizeLimit = 1000 }).AsTyped<DataSetMetaDataType, UADataSetMetaData>());
    }

#endregion

#region Public Properties

/// <summary>
/// Singleton instance.
/// </summary>
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
public static UAEasyPubSubEngine Instance
{
    // Double-checked locking: the unlocked test skips the lock on every call after creation, and
    // the volatile field makes a fully constructed instance visible to other threads.
    get
    {
        // This technique is valid for .NET 2.0 and later; in .NET 1.1, set of strict rules was applied to allow it
        if (_instance == null)
        {
            // SyncRoot is used only for creating the singleton, not for subscription state, which
            // is guarded by SmartSerialize.
            lock (SyncRoot)
            {
                // The second test stops two threads that both passed the outer check from each
                // building an instance.
                if (_instance == null)
                {
                    // Reads StaticServiceProvider only here, so a provider assigned after the
                    // first access to Instance does not reach the singleton. The singleton is set
                    // up for subscribing, discovery and capture, but not for publishing.
                    _instance = new UAEasyPubSubEngine(StaticServiceProvider, forSubscribe: true, forDiscovery: true, forCapture: true);
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Service provider.
/// </summary>
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
public static IServiceProvider StaticServiceProvider
{
    // Defaults to NullServiceProvider.Instance until it is assigned.
    get { return _staticServiceProvider; }
    // Null is rejected with ArgumentNullException, so the getter can never return null.
    set { _staticServiceProvider = value.PassThroughNonNull(nameof(value)); }
}
#endregion

#region Private Methods

[UsedImplicitly]
private static void ClassInvariant()
{
}

/// <summary>
/// ReleaseAndRequest compares this key with == against the current connection's key to decide
/// whether the connection must be released and a new one requested.
/// </summary>
[NotNull]
private static UAPubSubSmartConnectionKey CreateSmartConnectionKey(
    [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor,
    [NotNull] UAPublisherSubscriberAdaptableParameters publisherSubscriberAdaptableParameters)
{
    return new UAPubSubSmartConnectionKey(
        new UAPubSubConnectionDescriptor(dataSetSubscriptionDescriptor.ConnectionDescriptor),
        publisherSubscriberAdaptableParameters);
}

[NotNull]
private static UAPubSubSmartReaderGroupKey CreateSmartReaderGroupKey(
    [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
{
    // The first key component is always 0L here. The second is a TypedClone of the writer group's
    // custom property dictionary, not the descriptor's own dictionary.
    return new(
        0L,
        dataSetSubscriptionDescriptor.Filter.WriterGroupDescriptor.CustomPropertyValueDictionary.TypedClone());
}

[NotNull]
private static UAPubSubSmartResolverKey CreateSmartResolverKey(
    [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments,
    [NotNull] EasyUASubscriberAdaptableParameters adaptableParameters,
    [NotNull] IAliasProvider aliasProvider,
    bool resolvePublishedDataSet)
{
    // resolvePublishedDataSet is true for dataset subscriptions and false for captures (see
    // SubscribeDataSet and SubscribeCapture). The resolver descriptor and resolver parameters are
    // wrapped in new objects built from the arguments.
    return new UAPubSubSmartResolverKey(
        new UAPubSubResolverDescriptor(subscribeDataSetArguments.DataSetSubscriptionDescriptor.ResolverDescriptor),
        new EasyUAPubSubResolverParameters(adaptableParameters.ResolverParameters),
        adaptableParameters,
        aliasProvider,
        resolvePublishedDataSet);
}
#endregion

#region Public Methods

/// <summary>
/// Modifies the adaptable parameters.
/// </summary>
/// <value>
/// Each subsequent operation will take into account the new value.
/// </value>
[InvalidValue(null, typeof(ArgumentNullException))]
public EasyUASubscriberAdaptableParameters AdaptableParameters
{
    get
    {
        // The object returned is the live field, and CreateSmartDataSetReaderKey reads its
        // ManagedSecurityGroupParameters when the descriptor supplies none.
        return _adaptableParameters;
    }
    set
    {
        // Rejects null. Only keys built after the assignment see the new value; readers already
        // requested keep their keys.
        _adaptableParameters = value.PassThroughNonNull(nameof(value));
    }
}
/// <summary>
/// Modifies the shared parameters.
/// </summary>
/// <value>
/// Each subsequent operationalso will take into account the new value.
/// </value>
[InvalidValue(null, typeof(ArgumentNullException))]
public EasyUASubscriberSharedParameters SharedParameters
{
    get
    {
        return _sharedParameters;
    }
    set
    {
        // Rejects null with ArgumentNullException.
        _sharedParameters = value.PassThroughNonNull(nameof(value));
    }
}
/// <summary>
/// Subscribes to or unsubscribes from a dataset or both.
/// </summary>
/// <param name="easySubscriber">
/// Subscriber.
/// </param>
/// <param name="dataSetSubscriptionChangeArguments">
/// Arguments.
/// </param>
[Throws(typeof(ArgumentException))]
[Throws(typeof(ArgumentNullException))]
public void ChangeDataSet([NotNull] NetSdkEasyUASubscriber easySubscriber, EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
{
    // Typed to EasyUADataSetSubscriptionEntry, so a capture handle passed here is rejected inside
    // ChangeSubscription.
    ChangeSubscription<EasyUADataSetSubscriptionEntry>(easySubscriber.PassThroughNonNull(nameof(easySubscriber)), dataSetSubscriptionChangeArguments.PassThroughNonNull(nameof(dataSetSubscriptionChangeArguments)));
}

/// <summary>
/// Gets the dataset entry for the given subscription handle.
/// </summary>
/// <param name="easySubscriber">
/// The easy subscriber; pass null if it is not known.
/// </param>
/// <param name="dataSetHandle">
/// The dataset subscription handle.
/// </param>
/// <returns></returns>
[Throws(typeof(ArgumentException))]
[Throws(typeof(ArgumentNullException))]
public EasyUADataSetEntry GetDataSetEntry(NetSdkEasyUASubscriber easySubscriber, int dataSetHandle)
{
    // Monitor locks are re-entrant, so ChangeSubscription, Unsubscribe and OnPublisherStateChanged
    // can call this while already holding SmartSerialize.
    lock (SmartSerialize)
    {
        // Fails for a handle that was never allocated and for one already freed by Unsubscribe.
        if (!_dataSetEntryHandleManager.FindObject(dataSetHandle, out EasyUADataSetEntry dataSetEntry))
        {
            throw new ArgumentException("Dataset subscription handle is invalid.", nameof(dataSetHandle))
                .SetErrorId("BriviNex.{443EE6D5}");
        }
        // A null subscriber skips the ownership check; OnPublisherStateChanged relies on this to
        // visit every subscription.
        if ((easySubscriber != null) && (dataSetEntry.DataSetSubscriptionEntry.EasySubscriber != easySubscriber))
        {
            throw new ArgumentException("Dataset subscription handle belongs to other subscriber.", nameof(dataSetHandle))
                .SetErrorId("BriviNex.{F20CE774}");
        }
        return dataSetEntry;
    }
}

public bool HasCaptureEntry(NetSdkUAPubSubSniffer sniffer, int captureHandle)
{
    // Ownership is checked against the sniffer's NetSdkSubscriber. The result is false for an
    // unknown handle, a handle of another entry type, or one owned by another subscriber.
    return HasSubscriptionEntry<UACaptureSubscriptionEntry>(sniffer.PassThroughNonNull(nameof(sniffer)).NetSdkSubscriber, captureHandle);
}

/// <summary>
/// Returns whether there is dataset subscription entry with given handle.
/// </summary>
/// <param name="easySubscriber">
/// The easy subscriber; null if not known.
/// </param>
/// <param name="dataSetHandle">
/// Dataset subscription handle.
/// </param>
/// <returns></returns>
public bool HasDataSetEntry(NetSdkEasyUASubscriber easySubscriber, int dataSetHandle)
{
    // A null subscriber throws here because of PassThroughNonNull, before HasSubscriptionEntry
    // checks the entry type and owner.
    return HasSubscriptionEntry<EasyUADataSetSubscriptionEntry>(easySubscriber.PassThroughNonNull(nameof(easySubscriber)), dataSetHandle);
}

/// <summary>
/// Registers the subscriber.
/// </summary>
/// <param name="easySubscriber">
/// Subscriber.
/// </param>
/// <remarks>
/// The object model does not use this method. You cannot depend on it having any particular behavior except
/// that it must successfully complete and all invocations must balance.</remarks>
public void RegisterSubscriber([NotNull] NetSdkEasyUASubscriber easySubscriber)
{
    // Only validates the argument; nothing is recorded, so Register and Unregister calls leave no
    // state behind.
    easySubscriber.RequiresNotNull(nameof(easySubscriber));
    // Do nothing
}

/// <summary>
/// Unlike SubscribeDataSet, the handle is not added to _dataSetSubscriptionHandleSet, so capture
/// subscriptions get no publisher state messages from OnPublisherStateChanged. Subscribe takes the
/// SmartSerialize lock itself.
/// </summary>
public int SubscribeCapture(NetSdkUAPubSubSniffer sniffer,
    UAPubSubSubscribeCaptureArguments subscribeCaptureArguments,
    EasyUASubscriberAdaptableParameters adaptableParameters,
    IAliasProvider aliasProvider)
{
    sniffer.RequiresNotNull(nameof(sniffer));
    subscribeCaptureArguments.RequiresNotNull(nameof(subscribeCaptureArguments));
    adaptableParameters.RequiresNotNull(nameof(adaptableParameters));
    aliasProvider.RequiresNotNull(nameof(aliasProvider));
    UACaptureSubscriptionEntry dataSetSubscriptionEntry = new(sniffer, subscribeCaptureArguments, adaptableParameters);
    // resolvedPublishedDataSet is false here, so the resolver key for a capture differs from that
    // of a dataset subscription with the same arguments.
    return Subscribe(dataSetSubscriptionEntry, aliasProvider, resolvedPublishedDataSet: false);
}

public int SubscribeDataSet(NetSdkEasyUASubscriber easySubscriber,
    EasyUASubscribeDataSetArguments subscribeDataSetArguments,
    EasyUASubscriberAdaptableParameters adaptableParameters,
    IAliasProvider aliasProvider)
{
    easySubscriber.RequiresNotNull(nameof(easySubscriber));
    subscribeDataSetArguments.RequiresNotNull(nameof(subscribeDataSetArguments));
    adaptableParameters.RequiresNotNull(nameof(adaptableParameters));
    aliasProvider.RequiresNotNull(nameof(aliasProvider));

    // We need to lock here - in case the subscribe context gets disposed on internal timer
    lock (SmartSerialize)
    {
        // The lock is held across Subscribe and AddNew so that the handle manager and the handle
        // set gain the new handle together. Subscribe's own lock on the same object is re-entrant.
        EasyUADataSetSubscriptionEntry dataSetSubscriptionEntry = new(easySubscriber, subscribeDataSetArguments, adaptableParameters);
        int handle = Subscribe(dataSetSubscriptionEntry, aliasProvider, resolvedPublishedDataSet: true);
        // Records the handle so OnPublisherStateChanged reaches this subscription;
        // UnsubscribeDataSet removes it again.
        _dataSetSubscriptionHandleSet.AddNew(handle);
        return handle;
    }
}

/// <summary>
/// Unregisters the subscriber.
/// </summary>
/// <param name="easySubscriber">
/// Subscriber.
/// </param>
/// <remarks>
/// The object model does not use this method. You cannot depend on it having any particular behavior except
/// that it must successfully complete and all invocations must balance.</remarks>
public void UnregisterSubscriber(NetSdkEasyUASubscriber easySubscriber)
{
    // Only validates the argument, mirroring RegisterSubscriber.
    easySubscriber.RequiresNotNull(nameof(easySubscriber));
    // Do nothing
}

[Throws(typeof(ArgumentException))]
[Throws(typeof(ArgumentNullException))]
[Throws(typeof(ObjectDisposedException))]
public void UnsubscribeCapture(NetSdkUAPubSubSniffer sniffer, int handle)
{
    // The handle set is not touched here, matching SubscribeCapture, which never adds capture
    // handles to it.
    Unsubscribe<UACaptureSubscriptionEntry>(sniffer.PassThroughNonNull(nameof(sniffer)).NetSdkSubscriber, handle);
}

/// <summary>
/// Unsubscribes the given dataset subscription handle.
/// </summary>
/// <param name="easySubscriber">
/// The easy subscriber.
/// </param>
/// <param name="handle">
/// Dataset subscription handle.
/// </param>
[Throws(typeof(ArgumentException))]
[Throws(typeof(ArgumentNullException))]
[Throws(typeof(ObjectDisposedException))]
public void UnsubscribeDataSet(NetSdkEasyUASubscriber easySubscriber, int handle)
{
    // Holding the lock makes the handle's removal from the handle manager (inside Unsubscribe) and
    // from the handle set one step for other threads.
    lock (SmartSerialize)
    {
        Unsubscribe<EasyUADataSetSubscriptionEntry>(easySubscriber.PassThroughNonNull(nameof(easySubscriber)), handle);
        // Runs only if Unsubscribe did not throw, so a rejected handle stays in the set.
        _dataSetSubscriptionHandleSet.RemoveExisting(handle);
    }
}

protected override UAPubSubSmartConnection NewSmartConnection(UAPubSubSmartConnectionKey smartConnectionKey)
{
    // Creates the EasyUAPubSubConnection type that ReleaseAndRequest and the notification
    // overrides later cast to, sharing the engine's Timing and SystemClock.
    return new EasyUAPubSubConnection(Timing, SystemClock, smartConnectionKey.PassThroughNonNull(nameof(smartConnectionKey)));
}
protected override UAPubSubSmartResolver NewSmartResolver(UAPubSubSmartResolverKey smartResolverKey)
{
    // Creates the EasyUAPubSubResolver type that Subscribe casts the result of
    // RequestSmartResolver to.
    return new EasyUAPubSubResolver(Timing, SystemClock, smartResolverKey.PassThroughNonNull(nameof(smartResolverKey)));
}
/// <summary>
/// Sealed so derived classes cannot skip the conversion. The base handler runs first; then the raw
/// publisher id is wrapped with UAPublisherId.FromInternalValue and the private overload broadcasts
/// the change.
/// </summary>
protected sealed override void OnPublisherStateChanged(UAPubSubSmartConnection smartConnection, object publisherId, Opc.Ua.PubSubState sdkPublisherState, DateTime timestamp, string messageMappingName)
{
    smartConnection.RequiresNotNull(nameof(smartConnection));
    publisherId.RequiresNotNull(nameof(publisherId));
    messageMappingName.RequiresNotNull(nameof(messageMappingName));
    base.OnPublisherStateChanged(smartConnection, publisherId, sdkPublisherState, timestamp, messageMappingName);
    OnPublisherStateChanged((EasyUAPubSubConnection)smartConnection, UAPublisherId.FromInternalValue(publisherId), sdkPublisherState, timestamp, messageMappingName);
}

/// <summary>
/// The casts assume the connection, reader group and reader were created by this engine's
/// factories. The base handler runs before the capture is forwarded to the dataset reader.
/// </summary>
protected sealed override void OnReaderCapture(UAPubSubSmartConnection smartConnection, UAPubSubSmartReaderGroup smartReaderGroup, UAPubSubSmartDataSetReader smartDataSetReader, CaptureNotification sdkCaptureNotification)
{
    smartConnection.RequiresNotNull(nameof(smartConnection));
    smartReaderGroup.RequiresNotNull(nameof(smartReaderGroup));
    smartDataSetReader.RequiresNotNull(nameof(smartDataSetReader));
    sdkCaptureNotification.RequiresNotNull(nameof(sdkCaptureNotification));
    base.OnReaderCapture(smartConnection, smartReaderGroup, smartDataSetReader, sdkCaptureNotification);
    OnReaderCapture((EasyUAPubSubConnection)smartConnection, (EasyUAPubSubReaderGroup)smartReaderGroup, (EasyUAPubSubDataSetReader)smartDataSetReader, sdkCaptureNotification);
}

/// <summary>
/// Same order as OnReaderCapture: validate, call the base handler, then convert and forward with
/// the delta and message-kind flags unchanged.
/// </summary>
protected sealed override void OnReaderDataSet(UAPubSubSmartConnection smartConnection, UAPubSubSmartReaderGroup smartReaderGroup, UAPubSubSmartDataSetReader smartDataSetReader, DataSetNotification sdkDataSetNotification, bool canBeDataMessage, bool canBeEventMessage, bool isDeltaFrame)
{
    smartConnection.RequiresNotNull(nameof(smartConnection));
    smartReaderGroup.RequiresNotNull(nameof(smartReaderGroup));
    smartDataSetReader.RequiresNotNull(nameof(smartDataSetReader));
    sdkDataSetNotification.RequiresNotNull(nameof(sdkDataSetNotification));
    base.OnReaderDataSet(smartConnection, smartReaderGroup, smartDataSetReader, sdkDataSetNotification, canBeDataMessage, canBeEventMessage, isDeltaFrame);
    OnReaderDataSet((EasyUAPubSubConnection)smartConnection, (EasyUAPubSubReaderGroup)smartReaderGroup, (EasyUAPubSubDataSetReader)smartDataSetReader, sdkDataSetNotification, canBeDataMessage, canBeEventMessage, isDeltaFrame);
}

/// <summary>
/// Used by Subscribe and ChangeSubscription when no resolution is needed. Being internal, it can
/// also be called with a descriptor resolved elsewhere. The entry is detached from its current
/// reader before the keys are rebuilt and reattached to the resulting reader afterwards. If no key
/// changed, ReleaseAndRequest leaves the reader in place and the entry is simply removed and added
/// again.
/// </summary>
internal void ApplyResolvedDataSetSubscriptionDescriptor([NotNull] EasyUADataSetEntry easyDataSetEntry, [NotNull] UADataSetSubscriptionDescriptor resolvedDataSetSubscriptionDescriptor)
{
    // Physicalize(false) is applied to the descriptor before it is stored and before any key is
    // derived from it.
    resolvedDataSetSubscriptionDescriptor.Physicalize(false);
    UADataSetSubscriptionEntry dataSetSubscriptionEntry = easyDataSetEntry.DataSetSubscriptionEntry;
    dataSetSubscriptionEntry.ResolvedDataSetSubscriptionDescriptor = resolvedDataSetSubscriptionDescriptor;

    // The reader is null for a new entry, because nothing has been requested for it yet.
    easyDataSetEntry.EasyDataSetReader?.RemoveDataSetSubscriptionEntry(dataSetSubscriptionEntry);
    UAPubSubSmartConnectionKey smartConnectionKey = CreateSmartConnectionKey(resolvedDataSetSubscriptionDescriptor, dataSetSubscriptionEntry.AdaptableParameters);
    UAPubSubSmartReaderGroupKey smartReaderGroupKey = CreateSmartReaderGroupKey(resolvedDataSetSubscriptionDescriptor);
    // CaptureMode comes from the subscription entry, so capture and dataset subscriptions with
    // equal descriptors still produce different reader keys.
    UAPubSubSmartDataSetReaderKey smartDataSetReaderKey = CreateSmartDataSetReaderKey(resolvedDataSetSubscriptionDescriptor, dataSetSubscriptionEntry.CaptureMode);
    ReleaseAndRequest(smartConnectionKey, smartReaderGroupKey, smartDataSetReaderKey, easyDataSetEntry);
    // CreateSmartDataSetReaderKey never returns null, so ReleaseAndRequest always leaves the entry
    // with a reader by this point.
    easyDataSetEntry.EasyDataSetReader.AddDataSetSubscriptionEntry(dataSetSubscriptionEntry);
}

[NotNull]
private ITypedMemoryCache<DataSetMetaDataType, UADataSetMetaData> DataSetMetaDataTypedMemoryCache
{
    get
    {
        // Lazy<T> defaults to thread-safe initialization, so concurrent notification threads share
        // one cache instance.
        return _lazyDataSetMetaDataTypedMemoryCache.Value;
    }
}

#endregion

#region Private Methods

[Throws(typeof(ArgumentException))]
private void ChangeSubscription<TDataSetSubscriptionEntry>(
    [NotNull] NetSdkEasyUASubscriber easySubscriber,
    [NotNull] EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
    where TDataSetSubscriptionEntry : UADataSetSubscriptionEntry
{
    // We need to lock here - in case the subscribe context gets disposed on internal timer
    lock (SmartSerialize)
    {
        // Throws ArgumentException for an unknown handle or one owned by another subscriber,
        // before anything is changed.
        EasyUADataSetEntry dataSetEntry = GetDataSetEntry(easySubscriber, dataSetSubscriptionChangeArguments.Handle);
        UADataSetSubscriptionEntry dataSetSubscriptionEntry = dataSetEntry.DataSetSubscriptionEntry;
        // Rejects handles whose entry is of another kind, for example a capture handle sent to
        // ChangeDataSet.
        if (dataSetSubscriptionEntry is not TDataSetSubscriptionEntry)
        {
            throw new ArgumentException("Subscription handle is not for the proper subscription type.",
                nameof(dataSetSubscriptionChangeArguments) + "." + nameof(dataSetSubscriptionChangeArguments.Handle)).SetErrorId("BriviNex.{F2198195}");
        }

        UADataSetSubscriptionDescriptor originalDataSetSubscriptionDescriptor = dataSetSubscriptionEntry.SubscribeDataSetArguments.DataSetSubscriptionDescriptor;

        // Copies the original descriptor and replaces only DataSetMetaData (copied, or null when
        // the arguments give none) and Filter. Every other setting, including the resolver
        // descriptor, is kept.
        UADataSetSubscriptionDescriptor newDataSetSubscriptionDescriptor = new(originalDataSetSubscriptionDescriptor)
        {
            DataSetMetaData = (dataSetSubscriptionChangeArguments.DataSetMetaData == null) ? null : new UADataSetMetaData(dataSetSubscriptionChangeArguments.DataSetMetaData),
            Filter = new UASubscribeDataSetFilter(dataSetSubscriptionChangeArguments.Filter),
        };

        // If the new descriptor compares equal to the original with ==, nothing is stored, stopped
        // or restarted.
        if (newDataSetSubscriptionDescriptor == originalDataSetSubscriptionDescriptor)
        {
            // No change -> no need to redo anything; early exit!
            return;
        }

        // Stored before resolution restarts so the resolver and
        // ApplyResolvedDataSetSubscriptionDescriptor work from the new descriptor.
        dataSetSubscriptionEntry.SubscribeDataSetArguments.DataSetSubscriptionDescriptor = newDataSetSubscriptionDescriptor;

        EasyUAPubSubResolver oldEasyResolver = dataSetEntry.EasyResolver;

        // If we are resolving already, let's stop it now
        if (dataSetEntry.ResolutionHandle != null)
        {
            // A non-null ResolutionHandle marks a resolution in progress; stopping it keeps the
            // old descriptor from being applied after the change.
            oldEasyResolver.StopResolving(dataSetEntry);
        }

        if (newDataSetSubscriptionDescriptor.RequiresResolution)
        {
            // The resolver obtained in Subscribe is reused; the resolver key is not rebuilt when
            // the descriptor changes.
            oldEasyResolver.StartResolving(dataSetEntry);
        }
        else
        {
            ApplyResolvedDataSetSubscriptionDescriptor(dataSetEntry, newDataSetSubscriptionDescriptor);
        }
    }
}

[NotNull]
private UADataSetMetaData ConvertSdkDataSetMetaData([NotNull] DataSetMetaDataType sdkDataSetMetaData)
{
    // Notifications carrying the same SDK metadata reuse one converted UADataSetMetaData instead
    // of converting it again for every message.
    return DataSetMetaDataTypedMemoryCache.GetOrCreateNotNull(sdkDataSetMetaData,
        entry =>
        {
            entry.SetSize(1);
            return UADataSetMetaDataUtilities.CreateFrom(sdkDataSetMetaData);
        });
}

/// <summary>
/// Returns a failed ValueResult, not an exception, when a field value cannot be converted, so
/// OnReaderDataSet can pass the error to the reader. fillInMissingFields adds null entries for
/// metadata fields that the notification left out.
/// </summary>
[NotNull]
private ValueResult<UADataSetData> ConvertSdkDataSetNotification([NotNull] DataSetNotification sdkDataSetNotification, bool fillInMissingFields)
{
    // Setup variables for local functions
    List<FieldMetaData> sdkFields;
    int sdkFieldCount;

    // Make a variable for the result
    UADataSetData dataSetData = UADataSetDataUtilities.CreateFrom(sdkDataSetNotification);

    // Prepare to iterate through fields
    DataSetFieldsData dataSetFieldsData = sdkDataSetNotification.DataSetFieldsData;
    // Metadata may be null, in which case sdkFieldCount becomes 0, every index-based field is
    // given a generated name, and no id dictionary or metadata is attached.
    DataSetMetaDataType sdkDataSetMetaData = dataSetFieldsData.DataSetMetaData;
    NamespaceTable sdkNamespaceTable = dataSetFieldsData.NamespaceTable;
    // The namespace table takes precedence when present; otherwise the converter is built from the
    // metadata.
    UAMemoryConverter memoryConverter = (sdkNamespaceTable == null) ? new UAMemoryConverter(sdkDataSetMetaData) : new UAMemoryConverter(sdkNamespaceTable.ToArray());
    sdkFields = sdkDataSetMetaData?.Fields;
    sdkFieldCount = sdkFields?.Count ?? 0;

    // Iterate through fields and add them to the result structure
    IEnumerable<KeyValuePair<string, DataValue>> enumerable = dataSetFieldsData.DataValuesByName ?? dataSetFieldsData.DataValuesByIndex.Select(pair =>
        new KeyValuePair<string, DataValue>(FieldNameFromIndex(pair.Key), pair.Value));
    // Fields keyed by name are used as they are; fields keyed by index are renamed through
    // FieldNameFromIndex, lazily, as the loop enumerates them.
    foreach (var keyValuePair in enumerable)
    {
        string dataSetFieldName = keyValuePair.Key;
        DataValue sdkDataValue = keyValuePair.Value;

        // Make UADataValue
        Exception exception;
        UADataValue uaDataValue;
        List<Exception> exceptions;
        // The first field that fails to convert aborts the whole notification; later fields are
        // not processed.
        exception = memoryConverter.MakeDataValue(sdkDataValue, TimestampsToReturn.Neither, UAAttributeId.None, out uaDataValue,
            out exceptions);
        if (exception != null)
        {
            return ValueResult.Failure<UADataSetData>(new CustomException(
                string.Format("Failure making data value for dataset field '{0}'.", dataSetFieldName), exception).SetErrorId("BriviNex.{BCE9D314}"));
        }

        // Make UADataSetData and add it
        UADataSetFieldData uaDataSetFieldData = new(uaDataValue);
        // Values are stored under the field name taken from the notification or from
        // FieldNameFromIndex.
        dataSetData.FieldDataDictionary.WeakAdd(dataSetFieldName, uaDataSetFieldData);

        // When receiving unstructured, non-delta messages, MetaData fields received as NULL are missing from the notification.
        // Fill them in here as empty dataset fields.
        // If not performed, the Manager's behavior depends on the DataIsNotProcessableBehavior setting.
    }

    // Fill missing fields
    if (fillInMissingFields)
    {
        // Example: metadata lists A, B and C and the notification carries A and C; for a non-delta
        // frame, B is added with a null value. Entries with a null or empty name are skipped.
        if (sdkFields != null)
        {
            foreach (FieldMetaData fieldMetaData in sdkFields)
            {
                string fieldName = fieldMetaData?.Name;
                if (!string.IsNullOrEmpty(fieldName) && !dataSetData.FieldDataDictionary.ContainsKey(fieldName))
                {
                    dataSetData.FieldDataDictionary.WeakAdd(fieldName, null);
                }
            }
        }
    }

    // Generate dictionary indexing by id
    if (sdkFields != null)
    {
        // Built only when metadata is present, mapping each named field's DataSetFieldId, cast to
        // Guid, to the value already stored under that name.
        dataSetData.FieldDataDictionaryById = new UAGuidDataSetFieldDataDictionary();
        for (int fieldIndex = 0; fieldIndex < sdkFieldCount; fieldIndex++)
        {
            // Convert metadata for kicks and check preconditions
            string fieldName = sdkFields[fieldIndex]?.Name;
            // Unnamed metadata fields cannot be looked up by name, so they get no id entry.
            if (string.IsNullOrEmpty(fieldName))
            {
                continue;
            }

            // Add to the id dictionary
            dataSetData.FieldDataDictionaryById.WeakAdd((Guid)sdkFields[fieldIndex].DataSetFieldId, dataSetData.FieldDataDictionary.Find(fieldName));
        }
    }

    // Transfer metadata
    if (sdkDataSetMetaData != null)
    {
        // Attached through the cache, so notifications with the same metadata share one
        // UADataSetMetaData object.
        dataSetData.DataSetMetaData = ConvertSdkDataSetMetaData(sdkDataSetMetaData);
    }

    return ValueResult.Success(dataSetData);

    // Local functions
    string FieldNameFromIndex(int fieldIndex)
    {
        // Example: with three metadata fields, index 1 gives the second field's name if it is
        // non-empty, while index 5 is out of range and gets
        // IndexedNameUtilities.FormatNameFromIndex(5). The captured locals are assigned before the
        // enumerable is first iterated.
        string name = ((fieldIndex < sdkFieldCount && sdkFields?[fieldIndex] != null) ? sdkFields[fieldIndex].Name : null);
        return string.IsNullOrEmpty(name) ? IndexedNameUtilities.FormatNameFromIndex(fieldIndex) : name;
    }
}

/// <summary>
/// Produces a new key on every call. ReleaseAndRequest compares it with the current reader's key,
/// so any change among these inputs causes the dataset reader to be replaced.
/// </summary>
[NotNull]
private UAPubSubSmartDataSetReaderKey CreateSmartDataSetReaderKey([NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor, bool captureMode)
{
    string[] topicPrefixes = dataSetSubscriptionDescriptor.TopicPrefixes;
    // A connection custom property named MqttTopicPrefix in namespace 0 overrides the descriptor's
    // topic prefixes.
    if (dataSetSubscriptionDescriptor.ConnectionDescriptor.CustomPropertyValueDictionary.TryGetValue(new UAQualifiedName(0, "MqttTopicPrefix"), out object topicPrefixValue))
    {
        if (topicPrefixValue is string { Length: > 0 } topicPrefixString)
        {
            // Only a non-empty string replaces the prefixes; any other value keeps the
            // descriptor's own.
            topicPrefixes = new[] { topicPrefixString };
        }
    }

    UASubscriberCommunicationParameters subscriberCommunicationParameters = dataSetSubscriptionDescriptor.CommunicationParameters;
    UAEndpointDescriptorCollection endpointDescriptorCollection = new(subscriberCommunicationParameters.SecurityKeyServices);
    UAEndpointDescriptor securityKeyServiceTemplate = subscriberCommunicationParameters.SecurityKeyServiceTemplate;
    // With no security key services configured, the template becomes the only service, provided it
    // is not null.
    if (endpointDescriptorCollection.Count == 0)
    {
        // Collection is empty - add the template, if it has been set
        if (!securityKeyServiceTemplate.IsNull)
        {
            // A new descriptor is added, built from the template, rather than the template object
            // itself.
            endpointDescriptorCollection.Add(new UAEndpointDescriptor(securityKeyServiceTemplate));
        }
    }
    else
    {
        // Fill default properties in the collection
        foreach (UAEndpointDescriptor endpointDescriptor in endpointDescriptorCollection)
        {
            // Each configured service fills its missing acceptance policy, selection policy and
            // user identity from the template, keeping values it already has.
            endpointDescriptor.CertificateAcceptancePolicy ??= securityKeyServiceTemplate.CertificateAcceptancePolicy;
            endpointDescriptor.EndpointSelectionPolicy ??= securityKeyServiceTemplate.EndpointSelectionPolicy;
            endpointDescriptor.UserIdentityInfo = endpointDescriptor.UserIdentityInfo.DefaultTo(securityKeyServiceTemplate.UserIdentityInfo);
        }
    }

    // A value on the descriptor wins; otherwise the engine's current AdaptableParameters supplies
    // it.
    var managedSecurityGroupParameters = subscriberCommunicationParameters.ManagedSecurityGroupParameters ?? _adaptableParameters.ManagedSecurityGroupParameters;

    return new UAPubSubSmartDataSetReaderKey(
        dataSetSubscriptionDescriptor.EffectiveAssumeTopicTree,
        topicPrefixes,
        new UASubscribeDataSetFilter(dataSetSubscriptionDescriptor.Filter),
        (dataSetSubscriptionDescriptor.DataSetMetaData == null) ? null : new UADataSetMetaData(dataSetSubscriptionDescriptor.DataSetMetaData),
        dataSetSubscriptionDescriptor.CommunicationParameters.DataSetFieldContentMask,
        dataSetSubscriptionDescriptor.EffectiveMessageReceiveTimeout,
        dataSetSubscriptionDescriptor.EffectiveSecurityMode,
#pragma warning disable 612
        subscriberCommunicationParameters.SecurityGroupId,
#pragma warning restore 612
        endpointDescriptorCollection,
        managedSecurityGroupParameters,
        subscriberCommunicationParameters.DataSetReaderTransportParametersCollection.Select(parameters => parameters.TypedClone()).ToList(),
        subscriberCommunicationParameters.DataSetReaderMessageParametersCollection.Select(parameters => parameters.TypedClone()).ToList(),
        dataSetSubscriptionDescriptor.Filter.DataSetWriterDescriptor.CustomPropertyValueDictionary.TypedClone(),
        captureMode
    );
}

/// <summary>
/// Unlike GetDataSetEntry, this returns false instead of throwing for an unknown handle, a wrong
/// entry type or another owner.
/// </summary>
private bool HasSubscriptionEntry<TDataSetSubscriptionEntry>([NotNull] NetSdkEasyUASubscriber easySubscriber, int handle)
    where TDataSetSubscriptionEntry : UADataSetSubscriptionEntry
{
    lock (SmartSerialize)
    {
        if (!_dataSetEntryHandleManager.FindObject(handle, out EasyUADataSetEntry dataSetEntry))
        {
            return false;
        }
        return
            (dataSetEntry.DataSetSubscriptionEntry is TDataSetSubscriptionEntry)
            && (dataSetEntry.DataSetSubscriptionEntry.EasySubscriber == easySubscriber);
    }
}

[UsedImplicitly]
private void ObjectInvariant()
{
}

/// <summary>
/// The connection and reader group are not used here; only the dataset reader receives the
/// converted header, the receive tick, the receive time and the raw capture data.
/// </summary>
private void OnReaderCapture([NotNull] EasyUAPubSubConnection easyConnection, [NotNull] EasyUAPubSubReaderGroup easyReaderGroup, [NotNull] EasyUAPubSubDataSetReader easyDataSetReader, [NotNull] BriviNex.EasyOpc.UA.Toolkit.PubSub.CaptureNotification sdkCaptureNotification)
{
    // Convert the notification
    UACaptureHeader uaCaptureHeader = UACaptureHeaderUtilities.CreateFrom(sdkCaptureNotification);

    // Send to the dataset reader
    easyDataSetReader.IngestCaptureNotification(sdkCaptureNotification.TickReceived, sdkCaptureNotification.DateTimeOffsetReceived, uaCaptureHeader, sdkCaptureNotification.CaptureData);
}

/// <summary>
/// Every dataset subscription in the handle set gets the message, whatever connection the publisher
/// state arrived on. Each message carries the current tick count and UTC time as well as the
/// publisher's own timestamp.
/// </summary>
private void OnPublisherStateChanged([NotNull] EasyUAPubSubConnection easyConnection, [NotNull] UAPublisherId publisherId, PubSubState sdkPublisherState, DateTime timestamp, [NotNull] string messageMappingName)
{
    lock (SmartSerialize)
    {
        foreach (int dataSetSubscriptionHandle in _dataSetSubscriptionHandleSet)
        {
            // Handles in the set are always present in the handle manager as well, because
            // subscribe and unsubscribe change both under this lock; passing null skips the
            // ownership check.
            EasyUADataSetEntry dataSetEntry = GetDataSetEntry(null, dataSetSubscriptionHandle);
            dataSetEntry.DataSetSubscriptionEntry.RaisePublisherStateChangedMessage(Timing.GetTickCount64(), SystemClock.UtcNow, publisherId, sdkPublisherState, timestamp, messageMappingName);
        }
    }
}
private void OnReaderDataSet([NotNull] EasyUAPubSubConnection easyConnection, [NotNull] EasyUAPubSubReaderGroup easyReaderGroup, [NotNull] EasyUAPubSubDataSetReader easyDataSetReader, [NotNull] DataSetNotification sdkDataSetNotification, bool canBeDataMessage, bool canBeEventMessage, bool isDeltaFrame)
{
    // Convert the notification
    // We fill in missing fields for regular messages.
    ValueResult<UADataSetData> valueResult = ConvertSdkDataSetNotification(sdkDataSetNotification, fillInMissingFields: !isDeltaFrame);

    // A conversion failure is reported to the reader with a header built from the notification, so
    // receive timing is kept even without data.
    if (!valueResult.Succeeded)
    {
        // Error - pass it to the dataset reader
        UADataSetHeader uaDataSetHeader = UADataSetHeaderUtilities.CreateFrom(sdkDataSetNotification);
        easyDataSetReader.IngestDataSetError(sdkDataSetNotification.TickReceived, sdkDataSetNotification.DateTimeOffsetReceived, valueResult, uaDataSetHeader);
        return;
    }

    // Send to the dataset reader
    UADataSetData uaDataSetData = valueResult.Value;
    // The three flags from the SDK are passed through unchanged.
    easyDataSetReader.IngestDataSetData(uaDataSetData, canBeDataMessage, canBeEventMessage, isDeltaFrame);
}

/// <summary>
/// Reads the entry's current connection, reader group and reader, and writes back new ones only
/// when a key changed. Unsubscribe passes three null keys to release everything, leaving all three
/// null.
/// </summary>
private void ReleaseAndRequest(
    [CanBeNull] UAPubSubSmartConnectionKey newSmartConnectionKey,
    [CanBeNull] UAPubSubSmartReaderGroupKey newSmartReaderGroupKey,
    [CanBeNull] UAPubSubSmartDataSetReaderKey newSmartDataSetReaderKey,
    [NotNull] EasyUADataSetEntry easyDataSetEntry)
{
    EasyUAPubSubConnection oldEasyConnection = easyDataSetEntry.EasyConnection;
    EasyUAPubSubReaderGroup oldEasyReaderGroup = easyDataSetEntry.EasyReaderGroup;
    EasyUAPubSubDataSetReader oldEasyDataSetReader = easyDataSetEntry.EasyDataSetReader;

    EasyUAPubSubConnection newEasyConnection;
    EasyUAPubSubReaderGroup newEasyReaderGroup;
    EasyUAPubSubDataSetReader newEasyDataSetReader;

    if (ReleaseAndRequest(
        oldEasyConnection,
        oldEasyReaderGroup,
        oldEasyDataSetReader,
        newSmartConnectionKey,
        newSmartReaderGroupKey,
        newSmartDataSetReaderKey,
        out newEasyConnection,
        out newEasyReaderGroup,
        out newEasyDataSetReader))
    {
        easyDataSetEntry.EasyConnection = newEasyConnection;
        easyDataSetEntry.EasyReaderGroup = newEasyReaderGroup;
        easyDataSetEntry.EasyDataSetReader = newEasyDataSetReader;
    }
}
/// <summary>
/// Release runs bottom-up (dataset reader, reader group, connection) and requests run top-down, so
/// a child is never requested from a parent that is about to be released. Example: only the reader
/// group key differs, so the reader and group are released, the connection is kept, and a new group
/// and then a new reader are requested from it. Returns false when all three keys compare equal.
/// </summary>
private bool ReleaseAndRequest(
    [CanBeNull] EasyUAPubSubConnection oldEasyConnection,
    [CanBeNull] EasyUAPubSubReaderGroup oldEasyReaderGroup,
    [CanBeNull] EasyUAPubSubDataSetReader oldEasyDataSetReader,
    [CanBeNull] UAPubSubSmartConnectionKey newSmartConnectionKey,
    [CanBeNull] UAPubSubSmartReaderGroupKey newSmartReaderGroupKey,
    [CanBeNull] UAPubSubSmartDataSetReaderKey newSmartDataSetReaderKey,
    [CanBeNull] out EasyUAPubSubConnection newEasyConnection,
    [CanBeNull] out EasyUAPubSubReaderGroup newEasyReaderGroup,
    [CanBeNull] out EasyUAPubSubDataSetReader newEasyDataSetReader)
{
    // The outs start as the current objects, so a level whose key is unchanged keeps its object.
    newEasyConnection = oldEasyConnection;
    newEasyReaderGroup = oldEasyReaderGroup;
    newEasyDataSetReader = oldEasyDataSetReader;

    UAPubSubSmartConnectionKey oldSmartConnectionKey = oldEasyConnection?.SmartConnectionKey;
    UAPubSubSmartReaderGroupKey oldSmartReaderGroupKey = oldEasyReaderGroup?.SmartReaderGroupKey;
    UAPubSubSmartDataSetReaderKey oldSmartDataSetReaderKey = oldEasyDataSetReader?.SmartDataSetReaderKey;

    bool sameConnection = newSmartConnectionKey == oldSmartConnectionKey;
    bool sameReaderGroup = newSmartReaderGroupKey == oldSmartReaderGroupKey;
    bool sameDataSetReader = newSmartDataSetReaderKey == oldSmartDataSetReaderKey;

    // The keys are compared with ==, so equal keys keep the objects already held.
    if (sameConnection && sameReaderGroup && sameDataSetReader)
    {
        // No changes - so no action necessary; early exit!
        return false;
    }
    if (oldEasyDataSetReader != null)
    {
        // Released whenever any key changed, because a reader belongs to one reader group.
        oldEasyReaderGroup.ReleaseSmartDataSetReader(oldEasyDataSetReader);
    }
    // A reader group is released when its own key changed or when its connection is being
    // replaced.
    if ((!sameConnection || !sameReaderGroup) && oldEasyReaderGroup != null)
    {
        oldEasyConnection.ReleaseSmartReaderGroup(oldEasyReaderGroup);
    }
    if (!sameConnection && oldEasyConnection != null)
    {
        ReleaseSmartConnection(oldEasyConnection);
    }
    if (!sameConnection)
    {
        // Requested only after the old connection has been released; a null key leaves the entry
        // without a connection.
        newEasyConnection = (newSmartConnectionKey == null) ? null : (EasyUAPubSubConnection)RequestSmartConnection(newSmartConnectionKey);
    }
    if (!sameConnection || !sameReaderGroup)
    {
        newEasyReaderGroup = (newSmartReaderGroupKey == null) ? null : (EasyUAPubSubReaderGroup)newEasyConnection.RequestSmartReaderGroup(newSmartReaderGroupKey);
    }
    // The dataset reader is requested again after any change, even when only the connection or
    // group differed.
    newEasyDataSetReader = (newSmartDataSetReaderKey == null) ? null : (EasyUAPubSubDataSetReader)newEasyReaderGroup.RequestSmartDataSetReader(newSmartDataSetReaderKey);
    return true;
}

/// <summary>
/// Used for both dataset and capture subscriptions. The handle is allocated only after the entry is
/// fully wired, so a failure while wiring leaves no handle behind.
/// </summary>
private int Subscribe([NotNull] UADataSetSubscriptionEntry dataSetSubscriptionEntry, [NotNull] IAliasProvider aliasProvider, bool resolvedPublishedDataSet)
    // Designed for subscribing and capturing
{
    // ExternalConnect is called before SmartSerialize is taken, not inside the lock.
    ExternalConnect();

    lock (SmartSerialize)
    {
        UASubscribeDataSetArguments subscribeArguments = dataSetSubscriptionEntry.SubscribeDataSetArguments;

        UAPubSubSmartResolverKey smartResolverKey = CreateSmartResolverKey(subscribeArguments, dataSetSubscriptionEntry.AdaptableParameters, aliasProvider, resolvedPublishedDataSet);
        // The cast assumes resolvers come from NewSmartResolver.
        EasyUAPubSubResolver easyResolver = (EasyUAPubSubResolver)RequestSmartResolver(smartResolverKey);
        // The subscriber is registered with the resolver before resolution starts or the
        // descriptor is applied.
        easyResolver.AddSubscriber(dataSetSubscriptionEntry.EasySubscriber);

        EasyUADataSetEntry dataSetEntry = new(easyResolver, dataSetSubscriptionEntry);

        if (subscribeArguments.DataSetSubscriptionDescriptor.RequiresResolution)
        {
            easyResolver.StartResolving(dataSetEntry);
        }
        else
        {
            ApplyResolvedDataSetSubscriptionDescriptor(dataSetEntry, subscribeArguments.DataSetSubscriptionDescriptor);
        }

        int handle = _dataSetEntryHandleManager.AllocateHandle(dataSetEntry);
        // Stored on the entry so the entry knows the handle under which it is registered.
        dataSetEntry.SubscriptionHandle = handle;
        return handle;
    }
}

[Throws(typeof(ArgumentException))]
[Throws(typeof(ObjectDisposedException))]
private void Unsubscribe<TDataSetSubscriptionEntry>([NotNull] NetSdkEasyUASubscriber easySubscriber, int handle)
    where TDataSetSubscriptionEntry : UADataSetSubscriptionEntry
{
    // Checked before taking the lock, so a disposed engine throws ObjectDisposedException even for
    // a valid handle.
    if (IsDisposed)
    {
        throw new ObjectDisposedException(GetType().FullName).SetErrorId("BriviNex.{74DEA5CF}");
    }

    lock (SmartSerialize)
    {
        // Throws for an unknown handle or one owned by another subscriber, before anything is
        // released.
        EasyUADataSetEntry dataSetEntry = GetDataSetEntry(easySubscriber, handle);
        UADataSetSubscriptionEntry dataSetSubscriptionEntry = dataSetEntry.DataSetSubscriptionEntry;
        if (dataSetSubscriptionEntry is not TDataSetSubscriptionEntry)
        {
            // Rejects handles whose entry is of the wrong kind, for example a dataset handle
            // passed to UnsubscribeCapture.
            throw new ArgumentException("Subscription handle is not for the proper subscription type.", nameof(handle)).SetErrorId("BriviNex.{2296ED6E}");
        }

        EasyUAPubSubResolver easyResolver = dataSetEntry.EasyResolver;

        // If we are resolving already, let's stop it now
        if (dataSetEntry.ResolutionHandle != null)
        {
            // Resolution is stopped first so that it cannot apply a descriptor to an entry that is
            // being torn down.
            easyResolver.StopResolving(dataSetEntry);
        }

        // The entry is detached from its reader before ReleaseAndRequest releases that reader.
        dataSetEntry.EasyDataSetReader?.RemoveDataSetSubscriptionEntry(dataSetSubscriptionEntry);
        // Three null keys release the reader, the group and the connection, and set all three on
        // the entry to null.
        ReleaseAndRequest(null, null, null, dataSetEntry);
        // The resolver is released after the connection objects, the reverse of the order in which
        // Subscribe acquired them.
        ReleaseSmartResolver(easyResolver);
        // Freed last, so the handle stays valid for lookups until the teardown above has
        // succeeded.
        _dataSetEntryHandleManager.FreeExistingHandle(handle);
    }
}
#endregion

#region Private Fields
/// <summary>
/// Created in the constructor, but the cache itself is only built on first use.
/// </summary>
[NotNull]
private readonly Lazy<ITypedMemoryCache<DataSetMetaDataType, UADataSetMetaData>> _lazyDataSetMetaDataTypedMemoryCache;

/// <summary>
/// Starts with default parameters and is replaced only through the AdaptableParameters setter,
/// which rejects null.
/// </summary>
[NotNull]
private EasyUASubscriberAdaptableParameters _adaptableParameters = new();

/// <summary>
/// Manager of dataset entry handles.
/// </summary>
[NotNull]
private readonly HandleManager<EasyUADataSetEntry> _dataSetEntryHandleManager = new();

/// <summary>
/// Set of all dataset subscription handles.
/// </summary>
// Needed at least for Measurements Inspector.
[NotNull]
private readonly HashSet<int> _dataSetSubscriptionHandleSet = new();

/// <summary>
/// Volatile so the unlocked read in Instance does not see a half-built engine.
/// </summary>
[CanBeNull]
private static volatile UAEasyPubSubEngine _instance;

/// <summary>
/// Read once, when Instance first creates the singleton.
/// </summary>
[NotNull]
private static IServiceProvider _staticServiceProvider = NullServiceProvider.Instance;

[NotNull]
private static readonly object SyncRoot = new();

/// <summary>
/// Starts with default parameters; the SharedParameters setter rejects null.
/// </summary>
[NotNull]
private EasyUASubscriberSharedParameters _sharedParameters = new();

#endregion

}

#endregion

} // namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub
