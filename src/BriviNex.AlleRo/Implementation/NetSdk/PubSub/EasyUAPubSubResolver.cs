using System.Runtime.InteropServices;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Timing;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;

/// <summary>
/// Performs resolutions of dataset subscription descriptors, using OPC UA dialect according to Easy* class library.
/// </summary>    
[CLSCompliant(false), ComVisible(false)]
public sealed class EasyUAPubSubResolver : UAPubSubSmartResolver
{
    #region Lifetime

    /// <summary>
    ///    Initializes a new instance of the <see cref="EasyUAPubSubResolver"/> class.
    /// </summary>    
    /// <param name="timing">Inversion of Control (IoC) implementation of high-resolution time stamp acquisitions.</param>
    /// <param name="systemClock">
    ///    Inversion of Control (IoC) implementation of fast system clock
    ///    (without high-resolution; intended for e.g. logging purposes only).
    /// </param>
    /// <param name="smartResolverKey">A key to a smart resolver in the pool of resolver objects.</param>
    /// <table><caption>Exceptions</caption>
    /// <tr><td><see cref="ArgumentNullException"/></td><td><c>timing</c> or <c>systemClock</c> or <c>smartResolverKey</c> is a <c>null</c> reference.</td></tr>
    /// </table>
    public EasyUAPubSubResolver([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] UAPubSubSmartResolverKey smartResolverKey) : base
        (timing.PassThroughNonNull(nameof(timing)), systemClock.PassThroughNonNull(nameof(systemClock)),
            smartResolverKey.PassThroughNonNull(nameof(smartResolverKey)))
    {
    }

    #endregion

    #region Fields

    /// <summary>
    /// Compares by reference, so two subscribers that are equal but distinct are counted
    /// separately. The value is how many times each subscriber was added.
    /// </summary>
    private readonly Dictionary<NetSdkEasyUASubscriber, int> easySubscriberCountDictionary = new(ReferenceEqualityComparer<NetSdkEasyUASubscriber>.Default);

    /// <summary>
    /// Set of all (reference) instances of <see cref="NetSdkEasyUASubscriber"/> that subscribe to this resolver.
    /// </summary>
    [NotNull]
    public Dictionary<NetSdkEasyUASubscriber, int> EasySubscriberCountDictionary => this.easySubscriberCountDictionary;

    #endregion

    /// <summary>
    /// Registers a subscriber to this resolver.
    /// </summary>
    /// <param name="easySubscriber">The subscriber to be registered.</param>
    /// <remarks>
    /// <para>See the remarks section of <see cref="UAPubSubSmartResolver"/> class for more information about
    /// subscriber registration.</para>
    /// </remarks>
    /// <table>
    /// <caption>Exceptions</caption>
    /// <tr><td><see cref="ArgumentNullException"/></td>
    /// <td><c>easySubscriber</c> is a <c>null</c> reference.</td></tr>
    /// </table>
    public void AddSubscriber(
        [NotNull] NetSdkEasyUASubscriber easySubscriber)
    {
        Always.RequiresNotNull(easySubscriber, nameof(easySubscriber));
        // The dictionary itself is the lock object; code that reads or changes it elsewhere has to
        // take the same lock to stay consistent.
        lock (this.easySubscriberCountDictionary)
        {
            if (!this.easySubscriberCountDictionary.TryGetValue(easySubscriber, out var count))
            {
                count = 0;
            }

            // Adding the same subscriber again only increments its count, so it is still notified
            // once per event.
            this.easySubscriberCountDictionary[easySubscriber] = count + 1;
        }
    }

    /// <summary>
    /// Starts resolving of a subscription entry (descriptor of a specific OPC UA dataset subscription).
    /// </summary>
    /// <param name="easyDataSetEntry">The data set subscription entry that requests resolving.</param>
    /// <remarks>
    /// <para>The result is signalled as an event "handled result" via the <see cref="UAPubSubObject.ResolvedAction"/>
    ///    event.</para>
    /// <para>Optionally (on consensus with the other threads), <see cref="NetSdkEasyUASubscriber.SubscriptionResolved"/>
    ///    event can be produced for all instances of the <see cref="NetSdkEasyUASubscriber"/> subscribed to this resolver.</para>
    /// </remarks>
    /// <table>
    /// <caption>Exceptions</caption>
    /// <tr><td><see cref="ArgumentNullException"/></td>
    /// <td><c>easyDataSetEntry</c> is a <c>null</c> reference.</td></tr>
    /// </table>
    public void StartResolving(
        [NotNull] EasyUADataSetEntry easyDataSetEntry)
    {
        Always.RequiresNotNull(easyDataSetEntry, nameof(easyDataSetEntry));
        // An entry may be resolving at most once; its handle is null while idle and set while
        // resolving. Starting twice is rejected.
        Always.Requires(easyDataSetEntry.ResolutionHandle == null, $"{nameof(easyDataSetEntry)}.{nameof(easyDataSetEntry.ResolutionHandle)}");
        Always.RequiresStateNotNull(RepetitiveResolver, nameof(RepetitiveResolver));

        UASubscribeDataSetArguments subscribeDataSetArguments = easyDataSetEntry.DataSetSubscriptionEntry.SubscribeDataSetArguments;

        // The callback captures the entry, so each result is applied to the entry that asked for
        // it.
        object handle = RepetitiveResolver.BeginResolving(subscribeDataSetArguments.DataSetSubscriptionDescriptor,
            result => Resolved(Timing.GetTickCount64(), SystemClock.UtcNow, easyDataSetEntry, result));
        // The handle is stored only after BeginResolving returns; StopResolving needs it to end
        // this resolution.
        easyDataSetEntry.ResolutionHandle = handle;
    }

    /// <summary>
    /// Stops resolving of a subscription entry (descriptor of a specific OPC UA dataset subscription).
    /// </summary>
    /// <param name="easyDataSetEntry">The subscription entry that requested resolving.</param>
    /// <table>
    /// <caption>Exceptions</caption>
    /// <tr><td><see cref="ArgumentNullException"/></td>
    /// <td><c>easyDataSetEntry</c> is a <c>null</c> reference.</td></tr>
    /// </table>
    public void StopResolving(
        [NotNull] EasyUADataSetEntry easyDataSetEntry)
    {
        Always.RequiresNotNull(easyDataSetEntry, nameof(easyDataSetEntry));
        // Stopping is valid only while a handle is stored, so StartResolving and StopResolving
        // must alternate for one entry.
        Always.Requires(easyDataSetEntry.ResolutionHandle != null,
            $"{nameof(easyDataSetEntry)}.{nameof(easyDataSetEntry.ResolutionHandle)}");
        Always.RequiresStateNotNull(RepetitiveResolver, nameof(RepetitiveResolver));

        var handle = easyDataSetEntry.ResolutionHandle;
        RepetitiveResolver.EndResolving(handle);
        // Clearing the handle returns the entry to the idle state, so it can be started again.
        easyDataSetEntry.ResolutionHandle = null;
    }

    /// <summary>
    /// Easy* calls object.
    /// </summary>
    [CanBeNull]
    public UAEasyPubSubEngine EasyEngine => (UAEasyPubSubEngine) SmartEngine;

    /// <summary>
    /// Raises the <see cref="NetSdkEasyUASubscriber.ResolverAccess"/> event of all the currently registered subscribers.
    /// </summary>
    /// <param name="exceptionEventArgs">The event data.</param>
    protected override void ResolverAccess(ExceptionEventArgs exceptionEventArgs)
    {
        // Base handling runs before subscribers are notified.
        base.ResolverAccess(exceptionEventArgs);

        var eventArgs = new EasyUAResolverAccessEventArgs(exceptionEventArgs, SmartResolverKey.ResolverDescriptor);
        // Every registered subscriber is notified once, whatever its count. The keys are
        // copied under the dictionary lock and notified outside it.
        List<NetSdkEasyUASubscriber> subscribers;
        lock (this.easySubscriberCountDictionary)
        {
            subscribers = new List<NetSdkEasyUASubscriber>(this.easySubscriberCountDictionary.Keys);
        }
        subscribers
            .ForAll(subscriber => { subscriber.RaiseResolverAccess(eventArgs); });

    }


    /// <summary>
    /// Callback for one completed resolution of an entry. Tick and wall-clock time are taken when
    /// the callback runs, so both describe the moment the result arrived, not when resolving
    /// started.
    /// </summary>
    private void Resolved(long tick, DateTimeOffset dateTimeOffset, [NotNull] EasyUADataSetEntry easyDataSetEntry, [NotNull] ValueResult<UADataSetSubscriptionDescriptor> resolveResult)
    {
        // The generic "handled result" event fires first and for every outcome, before any failure
        // or success branching below.
        ResolvedAction(resolveResult);

        if (!resolveResult.Succeeded)
        {
            // A failed resolution reaches the entry's consumers as an empty message carrying the
            // failure, with no locator, and nothing is applied to the engine.
            easyDataSetEntry.DataSetSubscriptionEntry.RaiseEmptyMessage(tick, dateTimeOffset, resolveResult, UAPubSubLocators.Null);
            return;
        }

        var dataSetSubscriptionDescriptor = resolveResult.Value;
        // Subscribers are told about the resolved descriptor even when it still requires
        // resolution, so this notification runs before that check.
        SubscriptionResolved(dataSetSubscriptionDescriptor);
        // A resolved descriptor that itself still needs resolving cannot be applied; it is
        // reported to the entry as a failure instead.
        if (dataSetSubscriptionDescriptor.RequiresResolution)
        {
            easyDataSetEntry.DataSetSubscriptionEntry.RaiseEmptyMessage(tick, dateTimeOffset,
                OperationResult.Failure(
#pragma warning disable 612, 618
                    new CustomException("The modified OPC UA dataset subscription descriptor requires resolution.").SetErrorId("BriviNex.{1300E58D}")),
#pragma warning restore 612, 618
                UAPubSubLocators.Null
            );
            return;
        }

        // Applying only happens when an engine is present; with no engine the resolved descriptor
        // is announced but not applied.
        EasyEngine?.ApplyResolvedDataSetSubscriptionDescriptor(easyDataSetEntry, dataSetSubscriptionDescriptor);
    }

    /// <summary>
    /// One event-args instance is shared by all subscribers notified for this descriptor.
    /// </summary>
    internal void SubscriptionResolved([NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
    {
        var eventArgs = new EasyUASubscriptionResolvedEventArgs(dataSetSubscriptionDescriptor);
        List<NetSdkEasyUASubscriber> subscribers;
        lock (this.easySubscriberCountDictionary)
        {
            subscribers = new List<NetSdkEasyUASubscriber>(this.easySubscriberCountDictionary.Keys);
        }
        subscribers
            .ForAll(subscriber => { subscriber.RaiseSubscriptionResolved(eventArgs); });
    }
}
