using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Implementation
{

/// <summary>
/// Custom <see cref="EasyDAClient"/> that properly transfers the <i>state</i> value for write operations.
/// </summary>
/// <threadsafety static="true" instance="true"/>
[Designable(false), InheritTesters(false)]
internal class TransmittingEasyDAClient : ForwardingEasyDAClient
{
    /// <summary>
    /// Holds the caller's State and Callback for one subscription, keyed by the cookie that stands
    /// in for State on the inner client.
    /// </summary>
    private readonly struct ReferenceRecord
    {
        public ReferenceRecord([CanBeNull] object state, [CanBeNull] EasyDAItemChangedEventHandler callback)
        {
            State = state;
            Callback = callback;
        }

        [CanBeNull]
        public object State { get; }

        [CanBeNull]
        public EasyDAItemChangedEventHandler Callback { get; }
    }

    /// <summary>
    /// Cookie manager for the references.
    /// </summary>
    [NotNull]
    private readonly CookieManager _referenceCookieManager = CookieManager.CreateLong();

    /// <summary>
    /// Dictionary of the references.
    /// </summary>
    [NotNull]
    private readonly Dictionary<long, ReferenceRecord> _referenceDictionary = new Dictionary<long, ReferenceRecord>();

    /// <summary>
    /// Maps item handles to the reference cookies of their subscriptions.
    /// </summary>
    [NotNull]
    private readonly Dictionary<int, long> _handleCookieDictionary = new Dictionary<int, long>();

    /// <summary>
    /// Object used for synchronization.
    /// </summary>
    [NotNull]
    private readonly object _synchronize = new object();

    /// <summary>
    /// Creates an instance.
    /// </summary>
    /// <param name="innerClient">Client that is forwarded to.</param>
    public TransmittingEasyDAClient([NotNull] IEasyDAClient innerClient)
        : base(innerClient.PassThroughNonNull(nameof(innerClient)))
    {
    }

    /// <summary>
    /// Performs multiple item reading operations.
    /// </summary>
    /// <param name="argumentsArray">
    /// An array of arguments for the reading operations.
    /// Any <b>null</b> elements are interpreted as if there were <a href="M:BriviNex.EasyOpc.DataAccess.OperationModel.DAReadItemArguments.#ctor">new DAReadItemArguments()</a>.
    /// </param>
    /// <returns>
    /// Array of results of the reading operations. The size of the array corresponds to the size of the <i>argumentsArray</i> array.
    /// Element indexes in the returned array correspond to element indexes in the <i>argumentsArray</i> array.
    /// </returns>
    public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
    {
        // Version of the array where all non-null state values are replaced by normalized null value.
        var normalizedArray = argumentsArray.Select(arguments =>
            arguments?.State != null ? new DAReadItemArguments(arguments) { State = null } : arguments).ToArray();

        // The inner client sees only null or unchanged State values. The caller's State objects
        // never travel through the inner client.
        DAVtqResult[] resultArray = base.ReadMultipleItems(normalizedArray);

        for (int index = 0; index < resultArray.Length; index++)
        {
            // The caller's original State is copied back by index. This relies on the results
            // matching argumentsArray one to one in size and order.
            resultArray[index].State = argumentsArray[index]?.State;
        }

        return resultArray;
    }

    /// <summary>
    /// Performs multiple property reading operations.
    /// </summary>
    /// <param name="argumentsArray">
    /// Array of arguments for the reading operations.
    /// Any <b>null</b> elements are interpreted as if there were <a href="M:BriviNex.EasyOpc.DataAccess.OperationModel.DAPropertyArguments.#ctor">new DAPropertyArguments()</a>.
    /// </param>
    /// <returns>
    /// Array of results of the reading operations. The size of the array corresponds to the size of the <i>argumentsArray</i> array.
    /// Element indexes in the returned array correspond to element indexes in the <i>argumentsArray</i> array.
    /// </returns>
    public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
    {
        // Version of the array where all non-null state values are replaced by normalized null value.
        var normalizedArray = argumentsArray.Select(arguments =>
            arguments?.State != null ? new DAPropertyArguments(arguments) { State = null } : arguments).ToArray();

        // The same scheme as the read path applies: the inner call runs on arguments whose State
        // has been set to null.
        ValueResult[] resultArray = base.GetMultiplePropertyValues(normalizedArray);

        // ValueResult is cast to OperationResult to reach the settable State member, and the
        // caller's State is restored by index.
        for (int index = 0; index < resultArray.Length; index++)
        {
            ((OperationResult)resultArray[index]).State = argumentsArray[index]?.State;
        }

        return resultArray;
    }

    /// <summary>
    /// Performs multiple item writing operations.
    /// </summary>
    /// <param name="argumentsArray">
    /// An array of arguments for the writing operations.
    /// Any <b>null</b> elements are interpreted as if there were <a href="M:BriviNex.EasyOpc.DataAccess.OperationModel.DAItemVtqArguments.#ctor">new DAItemVtqArguments()</a>.
    /// </param>
    /// <returns>
    /// Array of results of the writing operations. The size of the array corresponds to the size of the <i>argumentsArray</i> array.
    /// Element indexes in the returned array correspond to element indexes in the <i>argumentsArray</i> array.
    /// </returns>
    public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
    {
        // Version of the array where all non-null state values are replaced by normalized null value.
        var normalizedArray = argumentsArray.Select(arguments =>
            arguments?.State != null ? new DAItemVtqArguments(arguments) { State = null } : arguments).ToArray();

        // The inner write gets arguments whose State is null. Copies are made only for elements
        // whose State was non-null.
        OperationResult[] resultArray = base.WriteMultipleItems(normalizedArray);

        for (int index = 0; index < resultArray.Length; index++)
        {
            // The original State is restored for each index. This assumes resultArray is no longer
            // than argumentsArray.
            resultArray[index].State = argumentsArray[index]?.State;
        }

        return resultArray;
    }

    /// <summary>
    /// Performs multiple item writing operations.
    /// </summary>
    /// <param name="argumentsArray">
    /// An array of arguments for the writing operations.
    /// Any <b>null</b> elements are interpreted as if there were <a href="M:BriviNex.EasyOpc.DataAccess.OperationModel.DAItemValueArguments.#ctor">new DAItemValueArguments()</a>.
    /// </param>
    /// <returns>
    /// Array of results of the writing operations. The size of the array corresponds to the size of the <i>argumentsArray</i> array.
    /// Element indexes in the returned array correspond to element indexes in the <i>argumentsArray</i> array.
    /// </returns>
    public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
    {
        // Version of the array where all non-null state values are replaced by normalized null value.
        var normalizedArray = argumentsArray.Select(arguments =>
            arguments?.State != null ? new DAItemValueArguments(arguments) { State = null } : arguments).ToArray();

        // The inner call receives only normalized arguments, and the original array is never
        // modified.
        OperationResult[] resultArray = base.WriteMultipleItemValues(normalizedArray);

        for (int index = 0; index < resultArray.Length; index++)
        {
            // Each result gets back the State from the same index of the caller's array.
            resultArray[index].State = argumentsArray[index]?.State;
        }

        return resultArray;
    }

    /// <summary>
    /// Subscribes for multiple items.
    /// </summary>
    /// <param name="itemSubscriptionArgumentsArray">
    /// An array of arguments that specify the OPC items and their properties.
    /// Any <b>null</b> elements are interpreted as if there were <a href="M:BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemSubscriptionArguments.#ctor">new EasyDAItemSubscriptionArguments()</a>.
    /// </param>
    /// <returns>
    /// An array of valid item handles corresponding to element indexes in <i>itemSubscriptionArgumentsArray</i>.
    /// </returns>
    /// <remarks>Not guaranteed to succeed for .NET clients.</remarks>
    public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
    {
        // Arguments that carry a State or a Callback are swapped for copies holding a cookie
        // before the inner subscribe call. A record is stored in the dictionary even if the inner
        // subscribe then fails.
        EasyDAItemSubscriptionArguments[] sentArray = SendArgumentsArray(itemSubscriptionArgumentsArray);
        int[] handleArray = base.SubscribeMultipleItems(sentArray);
        lock (_synchronize)
        {
            for (int index = 0; index < handleArray.Length; index++)
            {
                if (!ReferenceEquals(sentArray[index], itemSubscriptionArgumentsArray[index]))
                    _handleCookieDictionary[handleArray[index]] = (long)sentArray[index].State;
            }
        }
        return handleArray;
    }

    /// <summary>
    /// Unsubscribes multiple items.
    /// </summary>
    /// <param name="handlesToUnsubscribe">
    /// Collection of valid item handles of the items to be unsubscribed.
    /// </param>
    public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
    {
        // The handles are materialized once, so a lazy sequence is not enumerated twice, once by
        // the inner call and once by the cleanup loop.
        IList<int> handleList = handlesToUnsubscribe.ToList();

        // Records are removed only after the inner unsubscribe returns. If it throws, the records
        // stay and events for those handles can still be mapped.
        base.UnsubscribeMultipleItems(handleList);

        lock (_synchronize)
        {
            foreach (int handle in handleList)
            {
                // Each handle is mapped to the cookie that SendArguments stored for it.
                if (_handleCookieDictionary.TryGetValue(handle, out long referenceCookie))
                {
                    _handleCookieDictionary.Remove(handle);
                    _referenceDictionary.Remove(referenceCookie);
                }
            }
        }
    }

    /// <summary>
    /// Cancel all subscribed items of the current .NET client.
    /// </summary>
    /// <remarks>
    /// This method is provided for performance reasons only. All the related server resources
    /// are properly freed when the .NET client is garbage-collected.
    /// </remarks>
    /// <seealso cref="M:BriviNex.EasyOpc.DataAccess.EasyDAClient.SubscribeMultipleItems(BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemSubscriptionArguments[])"/>
    public override void UnsubscribeAllItems()
    {
        // The inner unsubscribe runs first. If it throws, the dictionary is left untouched.
        base.UnsubscribeAllItems();

        lock (_synchronize)
        {
            // After this, any still-buffered change that carries a cookie finds no record and is
            // dropped by ReceiveEventArgs.
            _referenceDictionary.Clear();
            _handleCookieDictionary.Clear();
        }
    }

    /// <summary>
    /// Polls buffered item changes of subscribed items.
    /// </summary>
    /// <param name="maximumCount">The maximum number of changes to return.</param>
    /// <param name="millisecondsTimeout">
    /// The timeout in milliseconds to wait for OPC item changes to feed the pulling subscription;
    /// zero for polling; <see cref="F:System.Threading.Timeout.Infinite"/> for indefinite (very long) wait.
    /// <i>Please note</i> that if you use a non-zero (and non-Infinite) value, the timeout that applies is specifically
    /// documented in the Remarks section, and may not be the precise timeout you specify here, but in fact
    /// shorter.
    /// </param>
    /// <returns>
    /// Array of event arguments corresponding to item changes, or null (Nothing in Visual Basic) if there are currently no
    /// item changes buffered (this may happen even if you wait on non-zero timeout expires).
    /// </returns>
    /// <seealso cref="M:BriviNex.EasyOpc.DataAccess.EasyDAClient.SubscribeMultipleItems(BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemSubscriptionArguments[])"/>
    /// <remarks>
    /// <para>
    /// Note that in this context, millisecondsTimeout is specifying the maximum amount of time you are willing to
    /// wait for some data to become available. If the timeout specified expires, null (Nothing in Visual Basic) is returned.
    /// </para>
    /// <para>
    /// In environments other than console and scripting, where message pump is involved, it is recommended to use
    /// millisecondsTimeout values of 250 or less.
    /// </para>
    /// </remarks>
    public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int maximumCount, int millisecondsTimeout)
    {
        EasyDAItemChangedEventArgs[] eventArgsArray = base.PullMultipleItemChanges(maximumCount, millisecondsTimeout);

        // A null from the inner client means no changes were buffered, so it is passed through
        // unchanged.
        if (eventArgsArray is null)
            return null;

        // Events whose cookie is no longer known are removed, so the returned array can be shorter
        // than the inner one, or null.
        return ReceiveEventArgsArray(eventArgsArray);
    }

    /// <summary>
    /// This has no body, so no invariant is checked for this type.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Sends references of data-change subscription arguments (i.e. the asynchronous callbacks and the user state).
    /// </summary>
    /// <param name="arguments">Item subscription arguments with reference (handle) to be sent.</param>
    /// <returns>
    /// Item subscription arguments with reference (handle) sent.
    /// </returns>
    [NotNull]
    private EasyDAItemSubscriptionArguments SendArguments([NotNull] EasyDAItemSubscriptionArguments arguments)
    {
        // Simple case - no mapping needed
        if (arguments.State is null && arguments.Callback is null)
            return arguments;

        long referenceCookie;
        // All dictionary access goes through _synchronize, because subscribe, unsubscribe and pull
        // can run on different threads.
        lock (_synchronize)
        {
            // The cookie is picked while holding the lock and skips any value still present in the
            // dictionary. This stays unique even if the cookie counter wraps around onto a live
            // subscription.
            referenceCookie = _referenceCookieManager.NextLongCookieValueThat(c => !_referenceDictionary.ContainsKey(c));
            var referenceRecord = new ReferenceRecord(arguments.State, arguments.Callback);
            _referenceDictionary.AddNew(referenceCookie, referenceRecord);
        }
        // The caller's State is replaced by a boxed long cookie, and the real State and Callback
        // stay only in the dictionary. ReceiveEventArgs depends on State being exactly a long to
        // map it back.
        return new EasyDAItemSubscriptionArguments(arguments)
        {
            State = referenceCookie
        };
    }

    /// <summary>
    /// Sends references of data-change subscription arguments array (i.e. the asynchronous callbacks and the user states).
    /// </summary>
    /// <param name="arguments">Array of item subscription arguments with references (handle) to be sent.</param>
    /// <returns>
    /// Array of item subscription arguments with references (handle) sent.
    /// </returns>
    [NotNull, ElementsNotNull]
    private EasyDAItemSubscriptionArguments[] SendArgumentsArray([NotNull, ElementsNotNull] EasyDAItemSubscriptionArguments[] arguments)
    {
        // Each element is mapped independently. Each element that has a State or a Callback gets
        // its own cookie, even when those values are repeated.
        return arguments
            .Select(SendArguments)
            .ToArray();
    }

    /// <summary>
    /// Receives references of data-change subscription callback (i.e. the user state).
    /// </summary>
    /// <param name="eventArgs">Event args with reference (handle) to be received.</param>
    /// <returns>
    /// Event args with the reference resolved, or null if the reference is found no longer.
    /// </returns>
    [CanBeNull]
    private EasyDAItemChangedEventArgs ReceiveEventArgs([NotNull] EasyDAItemChangedEventArgs eventArgs)
    {
        object reference = eventArgs.Arguments.State;
        // A null State means no mapping was made, so the event is passed through as it is.
        if (reference is null)
            return eventArgs;

        // Any non-null State that is not a long cannot have been produced by SendArguments. Such
        // an event is dropped rather than passed on with an unmapped State.
        if (!(reference is long referenceCookie))
            return null;

        ReferenceRecord referenceRecord;
        lock (_synchronize)
        {
            // If the handle was already unsubscribed, its record is gone, so a change that was
            // buffered before the unsubscribe is dropped here. Returning from inside the lock
            // releases it.
            if (!_referenceDictionary.TryGetValue(referenceCookie, out referenceRecord))
                return null;
        }
        // A new event-args object is built, so the inner client's instance is not changed. The
        // caller's original State and Callback are restored in place of the cookie.
        return new EasyDAItemChangedEventArgs(eventArgs)
        {
            Arguments =
            {
                State = referenceRecord.State,
                Callback = referenceRecord.Callback
            }
        };
    }

    /// <summary>
    /// Receives references of data-change callback arguments (i.e. the user state).
    /// </summary>
    [CanBeNull]
    [ElementsNotNull]
    private EasyDAItemChangedEventArgs[] ReceiveEventArgsArray([NotNull, ElementsNotNull] EasyDAItemChangedEventArgs[] eventArgsArray)
    {
        // Dropped events are filtered out, and the relative order of the remaining events is
        // preserved.
        EasyDAItemChangedEventArgs[] resultArray = eventArgsArray
            .Select(ReceiveEventArgs)
            .Where(args => args is not null)
            .ToArray();
        // If every event was dropped, null is returned instead of an empty array. This matches the
        // inner client's null return for "no changes".
        return (resultArray.Length > 0) ? resultArray : null;
    }
}
}
