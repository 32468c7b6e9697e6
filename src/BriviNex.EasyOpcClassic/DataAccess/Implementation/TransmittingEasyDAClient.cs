using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;

// ReSharper disable CheckNamespace
// ReSharper disable IdentifierTypo
// ReSharper disable StringLiteralTypo
// ReSharper disable CommentTypo
// ReSharper disable UseCollectionCountProperty
namespace BriviNex.EasyOpc.DataAccess.Implementation
// ReSharper restore CheckNamespace
{

    /// <summary>
    /// <see cref="IEasyDAClient"/> implementation that wraps another client instance and transmits any
    /// <see cref="EasyDAItemSubscriptionArguments.State"/> through
    /// <see cref="EasyDAItemChangedEventArgs.Arguments.State"/>, simulating a transparent channel
    /// that remains even with remote marshaling, using internal state stored in-process.
    /// </summary>
    [DesignableAttribute(false)]
    [InheritTestersAttribute(false)]
    internal class TransmittingEasyDAClient : ForwardingEasyDAClient
    {

        // ==========================================================================
        // Supporting types
        // ==========================================================================

        /// <summary>
        /// Internal record of an item subscription.
        /// </summary>
        private readonly struct ReferenceRecord
        {

            /// <summary>
            /// Constructor.
            /// </summary>
            public ReferenceRecord([CanBeNullAttribute] object state, [CanBeNullAttribute] EasyDAItemChangedEventHandler callback)
            {
                State = state;
                Callback = callback;
            }

            // ----------------------------------------------------------------------
            // Read-only properties
            // ----------------------------------------------------------------------

            /// <summary>
            /// Caller-provided state. Can be <c>null</c>.
            /// </summary>
            [CanBeNullAttribute]
            public object State
            {
                get;
            }

            /// <summary>
            /// Callback method to be called when the value changes. Can be <c>null</c>.
            /// </summary>
            [CanBeNullAttribute]
            public EasyDAItemChangedEventHandler Callback
            {
                get;
            }
        }

        // ==========================================================================
        // Fields
        // ==========================================================================

        [NotNullAttribute]
        private readonly CookieManager _referenceCookieManager = CookieManager.CreateLong();

        /// <summary>
        /// Table mapping references to item as supplied to <see cref="SubscribeMultipleItems"/> to additional
        /// arguments.
        /// </summary>
        [NotNullAttribute]
        private readonly Dictionary<long, ReferenceRecord> _referenceDictionary = new();

        // Maps item handles to the reference cookies of their subscriptions.
        [NotNullAttribute]
        private readonly Dictionary<int, long> _handleCookieDictionary = new();

        /// <summary>
        /// Helper object to synchronize access to shared fields.
        /// </summary>
        [NotNullAttribute]
        private readonly object _synchronize = new();

        // ==========================================================================
        // Constructors and destructors
        // ==========================================================================

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">Underlying OPC client that this one forwards to.</param>
        public TransmittingEasyDAClient([NotNullAttribute] IEasyDAClient innerClient)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
        }

        // ==========================================================================
        // Reading and writing
        // ==========================================================================

        /// <summary>
        /// Reads values, qualities and timestamps of multiple DA items.
        /// </summary>
        /// <param name="argumentsArray">The arguments specifying the operation.</param>
        /// <returns>
        /// Array of operation results. For failed operations, the <c>HResult</c> field of the OPC operation result
        /// structure contains an error code.
        /// </returns>
        /// <seealso cref="IEasyDAClient.ReadMultipleItems(DAReadItemArguments[])"/>
        /// <seealso cref="DA_OperationResultExtensions.FirstFailedHResult"/>
        /// <remarks>
        /// <para>
        /// Multiple-target operations, such as this one, exhibit partial success semantics. As a result, a single call
        /// may partially succeed and partially fail.
        /// </para>
        /// </remarks>
        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // Arguments that carry a State are copied with State cleared, so the caller's objects
            // are left untouched and no caller state goes to the inner client. Arguments without
            // State are sent as they are, without a copy.
            DAReadItemArguments[] argumentsArrayToSend = argumentsArray.Select(
                (DAReadItemArguments arguments) =>
                {
                    if (arguments.State != null)
                    {
                        var argumentsToSend = new DAReadItemArguments(arguments);
                        argumentsToSend.State = null;
                        return argumentsToSend;
                    }
                    else
                    {
                        return arguments;
                    }
                }
            ).ToArray();

            // The results are taken to line up with the arguments by position: result i answers
            // argumentsArray[i].
            DAVtqResult[] results = base.ReadMultipleItems(argumentsArrayToSend);

            for (int i = 0; i < results.Length; i++)
            {
                DAVtqResult result = results[i];
                // State comes from the caller's original arguments, not from the stripped copies,
                // so every result gets back exactly what was supplied, null included.
                result.State = argumentsArray[i].State;
            }

            return results;
        }

        /// <summary>
        /// Returns values of multiple item properties.
        /// </summary>
        /// <param name="argumentsArray">The arguments specifying the operation.</param>
        /// <returns>
        /// Array of operation results. For failed operations, the <c>HResult</c> field of the
        /// <see cref="BriviNex.BaseLib.OperationModel.OperationResult"/> structure contains an error code.
        /// </returns>
        /// <seealso cref="IEasyDAClient.GetMultiplePropertyValues"/>
        /// <seealso cref="DA_OperationResultExtensions.FirstFailedHResult"/>
        /// <remarks>
        /// <para>
        /// Multiple-target operations, such as this one, exhibit partial success semantics. As a result, a single call
        /// may partially succeed and partially fail.
        /// </para>
        /// </remarks>
        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            // Same stripping as in ReadMultipleItems: State is cleared on a copy, never on the
            // caller's object.
            DAPropertyArguments[] argumentsArrayToSend = argumentsArray.Select(
                (DAPropertyArguments arguments) =>
                {
                    if (arguments.State != null)
                    {
                        var argumentsToSend = new DAPropertyArguments(arguments);
                        argumentsToSend.State = null;
                        return argumentsToSend;
                    }
                    else
                    {
                        return arguments;
                    }
                }
            ).ToArray();

            ValueResult[] results = base.GetMultiplePropertyValues(argumentsArrayToSend);

            for (int i = 0; i < results.Length; i++)
            {
                // Handled as OperationResult, where State lives. The value part of the result is
                // not touched.
                OperationResult result = results[i];
                result.State = argumentsArray[i].State;
            }

            return results;
        }

        /// <summary>
        /// Writes values, qualities and timestamps to multiple DA items.
        /// </summary>
        /// <param name="argumentsArray">The arguments specifying the operation.</param>
        /// <returns>
        /// Array of operation results. For failed operations, the <c>HResult</c> field of the
        /// <see cref="BriviNex.BaseLib.OperationModel.OperationResult"/> structure contains an error code.
        /// </returns>
        /// <seealso cref="IEasyDAClient.WriteMultipleItems"/>
        /// <seealso cref="DA_OperationResultExtensions.FirstFailedHResult"/>
        /// <remarks>
        /// <para>
        /// Multiple-target operations, such as this one, exhibit partial success semantics. As a result, a single call
        /// may partially succeed and partially fail.
        /// </para>
        /// </remarks>
        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            // Same stripping as in ReadMultipleItems: State is cleared on a copy, never on the
            // caller's object.
            DAItemVtqArguments[] argumentsArrayToSend = argumentsArray.Select(
                (DAItemVtqArguments arguments) =>
                {
                    if (arguments.State != null)
                    {
                        var argumentsToSend = new DAItemVtqArguments(arguments);
                        argumentsToSend.State = null;
                        return argumentsToSend;
                    }
                    else
                    {
                        return arguments;
                    }
                }
            ).ToArray();

            OperationResult[] results = base.WriteMultipleItems(argumentsArrayToSend);

            for (int i = 0; i < results.Length; i++)
            {
                OperationResult result = results[i];
                // Restored by position from the original arguments, as in ReadMultipleItems.
                result.State = argumentsArray[i].State;
            }

            return results;
        }

        /// <summary>
        /// Writes values to multiple DA items.
        /// </summary>
        /// <param name="argumentsArray">The arguments specifying the operation.</param>
        /// <returns>
        /// Array of operation results. For failed operations, the <c>HResult</c> field of the
        /// <see cref="BriviNex.BaseLib.OperationModel.OperationResult"/> structure contains an error code.
        /// </returns>
        /// <seealso cref="IEasyDAClient.WriteMultipleItemValues(DAItemValueArguments[])"/>
        /// <seealso cref="DA_OperationResultExtensions.FirstFailedHResult"/>
        /// <remarks>
        /// <para>
        /// Multiple-target operations, such as this one, exhibit partial success semantics. As a result, a single call
        /// may partially succeed and partially fail.
        /// </para>
        /// </remarks>
        public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            // Same stripping as in ReadMultipleItems: State is cleared on a copy, never on the
            // caller's object.
            DAItemValueArguments[] argumentsArrayToSend = argumentsArray.Select(
                (DAItemValueArguments arguments) =>
                {
                    if (arguments.State != null)
                    {
                        var argumentsToSend = new DAItemValueArguments(arguments);
                        argumentsToSend.State = null;
                        return argumentsToSend;
                    }
                    else
                    {
                        return arguments;
                    }
                }
            ).ToArray();

            OperationResult[] results = base.WriteMultipleItemValues(argumentsArrayToSend);

            for (int i = 0; i < results.Length; i++)
            {
                OperationResult result = results[i];
                // Restored by position from the original arguments, as in ReadMultipleItems.
                result.State = argumentsArray[i].State;
            }

            return results;
        }

        // ==========================================================================
        // Subscription methods
        // ==========================================================================

        /// <summary>
        /// Subscribes for changes of multiple DA items.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">The arguments specifying the operation.</param>
        /// <returns>
        /// Array of client-generated subscription handles to individual items. For failed operations, the result
        /// contains <see cref="EasyDAExtensions.EasyDAInvalidItemSubscriptionHandle"/> as the equivalent of
        /// OPC_INVALID_HANDLE.
        /// </returns>
        /// <seealso cref="IEasyDAClient.SubscribeMultipleItems(EasyDAItemSubscriptionArguments[])"/>
        /// <seealso cref="EasyDAExtensions.FirstFailedHResult"/>
        /// <remarks>
        /// <para>
        /// Multiple-target operations, such as this one, exhibit partial success semantics. As a result, a single call
        /// may partially succeed and partially fail.
        /// </para>
        /// </remarks>
        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Reference records are registered before the inner client is called, so any
            // notification for a new subscription already finds its record in ReceiveEventArgs.
            EasyDAItemSubscriptionArguments[] sentArray = SendArgumentsArray(itemSubscriptionArgumentsArray);
            int[] handleArray = base.SubscribeMultipleItems(sentArray);
            lock (_synchronize)
            {
                for (int i = 0; i < handleArray.Length; i++)
                {
                    if (sentArray[i].State is long reference)
                        _handleCookieDictionary[handleArray[i]] = reference;
                }
            }
            return handleArray;
        }

        /// <summary>
        /// Unsubscribes multiple subscribed DA items.
        /// </summary>
        /// <param name="handlesToUnsubscribe">Existing individual item subscription handles.</param>
        /// <exception cref="OpcException">A communication or platform-related error occurred.</exception>
        /// <seealso cref="IEasyDAClient.UnsubscribeMultipleItems(IEnumerable{int})"/>
        public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // Materialized once, so a lazily evaluated sequence is enumerated a single time, and
            // the inner call and the cleanup below see the same values.
            IList<int> list = handlesToUnsubscribe.ToList();
            base.UnsubscribeMultipleItems(list);

            // Remove the reference records
            lock (_synchronize)
            {
                foreach (int value in list)
                {
                    // The record is keyed by the cookie that SendArguments stored for the handle.
                    if (_handleCookieDictionary.TryGetValue(value, out long reference))
                    {
                        _handleCookieDictionary.Remove(value);
                        _referenceDictionary.Remove(reference);
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes all items that are subscribed from this client.
        /// </summary>
        /// <exception cref="OpcException">A communication or platform-related error occurred.</exception>
        /// <seealso cref="IEasyDAClient.UnsubscribeAllItems"/>
        public override void UnsubscribeAllItems()
        {
            // The records are cleared only after the inner call returns; if it throws, they stay
            // in place. Notifications that arrive later with a cleared reference are dropped by
            // ReceiveEventArgs.
            base.UnsubscribeAllItems();

            // Remove the reference records
            lock (_synchronize)
            {
                _referenceDictionary.Clear();
                _handleCookieDictionary.Clear();
            }
        }

        /// <summary>
        /// Retrieves queued changes from active sync or async item subscriptions using a non-callback mechanism.
        /// </summary>
        /// <param name="maximumCount">Maximum number of events that the client is willing to receive.</param>
        /// <param name="millisecondsTimeout">
        /// The number of milliseconds to wait until the call completes. Use 0 (zero) to specify that the call should
        /// return immediately; if there are no events pending delivery, <c>null</c> is returned. Use value of -1
        /// to specify indefinitely.
        /// </param>
        /// <returns>
        /// Array of event arguments of item changes, or <c>null</c> if the timeout has expired or
        /// <paramref name="maximumCount"/> is 0 (zero).
        /// </returns>
        /// <exception cref="OpcException">
        /// A communication or platform-related error occurred.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="maximumCount"/> is out of range.</exception>
        /// <seealso cref="IEasyDAClient.PullMultipleItemChanges"/>
        [ThrowsAttribute(typeof(ArgumentOutOfRangeException))]
        public override EasyDAItemChangedEventArgs[]? PullMultipleItemChanges(
            [ValueLimitsAttribute(1, int.MaxValue)] int maximumCount,
            [ValueLimitsAttribute(-1, int.MaxValue)] int millisecondsTimeout)
        {
            EasyDAItemChangedEventArgs[]? eventArgsArray = base.PullMultipleItemChanges(
                maximumCount, millisecondsTimeout);
            // A non-null batch can still become null here when every event in it is dropped.
            // Callers therefore see null both on timeout and when no pulled event had a known
            // reference.
            return eventArgsArray != null? ReceiveEventArgsArray(eventArgsArray) : null;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Receives event arguments.
        /// </summary>
        /// <param name="eventArgs">Event arguments.</param>
        /// <returns>Transformed event arguments, <c>null</c> if none should be forwarded.</returns>
        [CanBeNullAttribute]
        private EasyDAItemChangedEventArgs? ReceiveEventArgs(
            [NotNullAttribute] EasyDAItemChangedEventArgs eventArgs)
        {
            // For subscriptions made through SendArguments, the inner client saw either a null
            // State or a long reference put there by SendArguments.
            object? referenceObject = eventArgs.Arguments.State;
            // Null State means the subscription had neither state nor callback, so there is
            // nothing to restore and the event is forwarded unchanged.
            if (referenceObject == null)
                return eventArgs;
            else
            {
                // Any State other than a boxed long cannot come from SendArguments, and such
                // events are dropped.
                if (referenceObject is long reference)
                {
                    // Retrieve the record
                    ReferenceRecord referenceRecord;
                    // The lock is held only for the lookup. ReferenceRecord is a readonly struct,
                    // so the local is a copy and the result can be built outside the lock.
                    lock (_synchronize)
                    {
                        // No record means the reference was removed, for example by
                        // UnsubscribeAllItems. The late event is then dropped rather than
                        // delivered with a bare reference.
                        if (!_referenceDictionary.TryGetValue(reference, out referenceRecord))
                            return null;
                    }

                    // The long reference is replaced by the caller's original State and Callback
                    // kept in the record.
                    EasyDAItemChangedEventArgs resultArgs = new(eventArgs)
                    {
                        Arguments =
                        {
                            State = referenceRecord.State,
                            Callback = referenceRecord.Callback,
                        },
                    };
                    return resultArgs;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Receives multiple event arguments.
        /// </summary>
        /// <param name="eventArgsArray">Array of event arguments.</param>
        /// <returns>
        /// Transformed event arguments, <c>null</c> if none should be forwarded.
        /// </returns>
        [CanBeNullAttribute]
        [ItemNotNullAttribute]
        private EasyDAItemChangedEventArgs[]? ReceiveEventArgsArray(
            [NotNullAttribute]
            [ItemNotNullAttribute]
            EasyDAItemChangedEventArgs[] eventArgsArray)
        {
            // Dropped events are filtered out. For example, 3 pulled events of which 1 has an
            // unknown reference yield an array of 2.
            var result = eventArgsArray.Select(ReceiveEventArgs).Where((args) => args != null).ToArray();
            // An empty result becomes null. This matches PullMultipleItemChanges, where null means
            // there is nothing to deliver.
            return result.Length > 0 ? result : null;
        }

        /// <summary>
        /// Replaces the caller's State with a long reference into _referenceDictionary. The
        /// caller's State and Callback stay in this process until ReceiveEventArgs reattaches them.
        /// </summary>
        [NotNullAttribute]
        private EasyDAItemSubscriptionArguments SendArguments(
            [NotNullAttribute] EasyDAItemSubscriptionArguments arguments)
        {
            // Bypass any extra handling if there is no state or callback to transmit
            object? state = arguments.State;
            EasyDAItemChangedEventHandler? callback = arguments.Callback;
            // With no state and no callback no record is needed. Notifications then arrive with
            // null State, which ReceiveEventArgs forwards unchanged.
            if (state == null && callback == null)
                return arguments;

            long referenceCookieValue;
            // Choosing the reference and adding the record share one lock, so two concurrent
            // subscriptions can never get the same reference.
            lock (_synchronize)
            {
                // Find an unused reference
                referenceCookieValue = _referenceCookieManager.NextLongCookieValueThat(
                    c => !_referenceDictionary.ContainsKey(c));

                // Record it
                var referenceRecord = new ReferenceRecord(state, callback);
                // The predicate skipped every value already in the dictionary, so AddNew does not
                // meet a duplicate key even if the cookie manager offers a value still in use.
                _referenceDictionary.AddNew(referenceCookieValue, referenceRecord);
            }

            // A new arguments object is built so the caller's element keeps its own State; only
            // the copy carries the reference.
            EasyDAItemSubscriptionArguments resultArgs = new(arguments) { State = referenceCookieValue };
            return resultArgs;
        }

        [ItemNotNullAttribute]
        [NotNullAttribute]
        private EasyDAItemSubscriptionArguments[] SendArgumentsArray(
            [ItemNotNullAttribute]
            [NotNullAttribute]
            EasyDAItemSubscriptionArguments[] arguments)
        {
            // Each argument with state or callback gets its own record. Order and length are kept,
            // so the inner client's handles line up with the caller's arguments.
            return arguments.Select(SendArguments).ToArray();
        }
    }
}
