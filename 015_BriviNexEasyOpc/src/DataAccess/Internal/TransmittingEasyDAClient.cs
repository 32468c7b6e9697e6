using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Interop.TransparentMarshaler;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Types;
using BriviNex.BaseLib.Generic.Transport;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.BaseLib.ObjectModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Annotations;
using System.Linq;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// Equivalent of <see cref="EasyDAClient"/>, for transport through binary redirectors.
    /// </summary>
    /// <remarks>
    /// Instances of this class are not thread-safe.
    /// </remarks>
    [InheritTesters(false), Designable(false)]
    internal class TransmittingEasyDAClient : ForwardingEasyDAClient
    {
        #region Private Fields

        [NotNull]
        private readonly CookieManager _referenceCookieManager = CookieManager.CreateLong();
        [NotNull]
        private readonly Dictionary<long, ReferenceRecord> _referenceDictionary = new Dictionary<long, ReferenceRecord>();
        [NotNull]
        private readonly Dictionary<int, long> _handleKeyDictionary = new Dictionary<int, long>();
        [NotNull]
        private readonly object _synchronize = new object();

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TransmittingEasyDAClient([NotNull] IEasyDAClient baseClient)
            : base(Check.PassThroughNonNull(baseClient, nameof(baseClient)))
        {
        }

        #endregion

        #region Transmitted ReadMultipleItems*, Get*, Write* methods

        /// <summary>
        /// Synchronous reading of values and qualities of multiple OPC items with common arguments.
        /// </summary>
        /// <param name="argumentsArray">
        /// Array of arguments.
        /// </param>
        /// <returns>
        /// Array of operation results.
        /// </returns>
        /// <seealso cref="EasyDAClient.ReadMultipleItems(BriviNex.EasyOpc.DataAccess.OperationModel.DAReadItemArguments[])"/>
        public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            // Arguments with a non-null State are copied with State cleared, so the caller's
            // objects are never modified; arguments with no State are passed through as they are.
            DAReadItemArguments[] newArgumentsArray = argumentsArray.Select(arguments =>
                (arguments.State != null)
                ? new DAReadItemArguments(arguments) { State = null }
                : arguments).ToArray();
            // Only the stripped copies cross the transport.
            DAVtqResult[] results = base.ReadMultipleItems(newArgumentsArray);
            // Note that the results array is created on the receiving side, so we can directly update the object.
            for (int i = 0; i < results.Length; i++)
                results[i].State = argumentsArray[i].State;
            // Each result takes its State by position from the caller's original array, not from
            // the stripped copy, so the order of results must match the order of arguments.
            return results;
        }

        /// <summary>
        /// Synchronous reading of values and effective qualities of multiple OPC items with common arguments.
        /// </summary>
        /// <param name="argumentsArray">
        /// Array of arguments.
        /// </param>
        /// <returns>
        /// Array of operation results.
        /// </returns>
        /// <seealso cref="EasyDAClient.ReadMultipleItemValues(BriviNex.EasyOpc.DataAccess.OperationModel.DAReadItemArguments[])"/>
        public override ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            // Same stripping as in ReadMultipleItems: only arguments that carry a State are
            // copied, and the caller's array is left untouched.
            DAReadItemArguments[] newArgumentsArray = argumentsArray.Select(arguments =>
                (arguments.State != null)
                ? new DAReadItemArguments(arguments) { State = null }
                : arguments).ToArray();
            // The original State is restored by index below, so results are expected in argument
            // order.
            ValueResult[] results = base.ReadMultipleItemValues(newArgumentsArray);
            // Note that the results array is created on the receiving side, so we can directly update the object.
            for (int i = 0; i < results.Length; i++)
                results[i].State = argumentsArray[i].State;
            return results;
        }

        /// <summary>
        /// Synchronous reading of property values of multiple OPC items with common arguments.
        /// </summary>
        /// <param name="argumentsArray">
        /// Array of arguments.
        /// </param>
        /// <returns>
        /// Array of operation results.
        /// </returns>
        /// <seealso cref="EasyDAClient.GetMultiplePropertyValues(BriviNex.EasyOpc.DataAccess.OperationModel.DAPropertyArguments[])"/>
        public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            // Property arguments are stripped the same way, copying only those with a non-null
            // State.
            DAPropertyArguments[] newArgumentsArray = argumentsArray.Select(arguments =>
                (arguments.State != null)
                ? new DAPropertyArguments(arguments) { State = null }
                : arguments).ToArray();
            // Results are matched back to the caller's arguments by position.
            ValueResult[] results = base.GetMultiplePropertyValues(newArgumentsArray);
            // Note that the results array is created on the receiving side, so we can directly update the object.
            for (int i = 0; i < results.Length; i++)
                results[i].State = argumentsArray[i].State;
            return results;
        }

        /// <summary>
        /// Synchronous writing of values and qualities of multiple items with common arguments.
        /// </summary>
        /// <param name="argumentsArray">
        /// Array of arguments.
        /// </param>
        /// <returns>
        /// Array of operation results.
        /// </returns>
        /// <seealso cref="EasyDAClient.WriteMultipleItems(BriviNex.EasyOpc.DataAccess.OperationModel.DAItemVtqArguments[])"/>
        public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            // Write arguments are stripped the same way; values and qualities are carried over by
            // the copy constructor.
            DAItemVtqArguments[] newArgumentsArray = argumentsArray.Select(arguments =>
                (arguments.State != null)
                ? new DAItemVtqArguments(arguments) { State = null }
                : arguments).ToArray();
            // The caller's State is reattached by index once the write returns.
            OperationResult[] results = base.WriteMultipleItems(newArgumentsArray);
            // Note that the results array is created on the receiving side, so we can directly update the object.
            for (int i = 0; i < results.Length; i++)
                results[i].State = argumentsArray[i].State;
            return results;
        }

        /// <summary>
        /// Synchronous writing of values of multiple items with common arguments.
        /// </summary>
        /// <param name="argumentsArray">
        /// Array of arguments.
        /// </param>
        /// <returns>
        /// Array of operation results.
        /// </returns>
        /// <seealso cref="EasyDAClient.WriteMultipleItemValues(BriviNex.EasyOpc.DataAccess.OperationModel.DAItemValueArguments[])"/>
        public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            // Value-only write arguments are stripped the same way as the other operations.
            DAItemValueArguments[] newArgumentsArray = argumentsArray.Select(arguments =>
                (arguments.State != null)
                ? new DAItemValueArguments(arguments) { State = null }
                : arguments).ToArray();
            // Results are matched back to the caller's arguments by position.
            OperationResult[] results = base.WriteMultipleItemValues(newArgumentsArray);
            // Note that the results array is created on the receiving side, so we can directly update the object.
            for (int i = 0; i < results.Length; i++)
                results[i].State = argumentsArray[i].State;
            return results;
        }

        #endregion

        #region Transmitted methods for subscription to events

        /// <summary>
        /// Subscribes to multiple items values in the OPC server,
        /// using specified general and item-specific arguments.
        /// </summary>
        /// <param name="itemSubscriptionArgumentsArray">
        /// Array of item subscription arguments.
        /// </param>
        /// <returns>
        /// Array of subscription handles, corresponding to the <paramref name="itemSubscriptionArgumentsArray"/> array.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Upon successful completion of this method, you should use
        /// <see cref="EasyDAClient.UnsubscribeMultipleItems(System.Collections.Generic.IEnumerable{int})"/> to unsubscribe
        /// all the subscriptions that were created successfully on the OPC server.
        /// </para>
        /// </remarks>
        public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            EasyDAItemSubscriptionArguments[] newArgumentsArray = SendArgumentsArray(itemSubscriptionArgumentsArray);
            int[] handles = base.SubscribeMultipleItems(newArgumentsArray);
            lock (_synchronize)
            {
                for (int i = 0; i < handles.Length; i++)
                    if (newArgumentsArray[i].State is long key)
                        _handleKeyDictionary[handles[i]] = key;
            }
            return handles;
        }

        /// <summary>
        /// Unsubscribe one or more item value subscriptions in the OPC server.
        /// </summary>
        /// <param name="handlesToUnsubscribe">
        /// The subscription handles to unsubscribe.
        /// </param>
        /// <seealso cref="EasyDAClient.UnsubscribeMultipleItems(System.Collections.Generic.IEnumerable{int})"/>
        public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // The handles are materialized once, so the base call and the cleanup below see the
            // same sequence even if the source can only be enumerated once.
            IList<int> list = handlesToUnsubscribe.ToList();
            // Records are removed only after the base call returns; if it throws, the dictionary
            // is left unchanged.
            base.UnsubscribeMultipleItems(list);
            // Clean up the state records.
            lock (_synchronize)
            {
                // Each removed key is the one recorded for the handle at subscription time.
                foreach (int handle in list)
                    if (_handleKeyDictionary.TryGetValue(handle, out long key))
                    {
                        _handleKeyDictionary.Remove(handle);
                        _referenceDictionary.Remove(key);
                    }
            }
        }

        /// <summary>
        /// Unsubscribes all OPC items.
        /// </summary>
        /// <seealso cref="EasyDAClient.UnsubscribeAllItems"/>
        public override void UnsubscribeAllItems()
        {
            // The table is cleared only after the base call succeeds, so a failing call leaves
            // every record in place.
            base.UnsubscribeAllItems();
            // Clean up the state records.
            lock (_synchronize)
            {
                _referenceDictionary.Clear();
                _handleKeyDictionary.Clear();
            }
        }

        /// <summary>
        /// Waits for the first item value change received from the OPC server.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// <para>
        /// The number of milliseconds to wait for an item value change event to arrive.
        /// </para>
        /// <para>
        /// Value <see cref="TimeSpanType.Infinite"/> represents infinite time-out.
        /// </para>
        /// <para>
        /// Use value <c>0</c> for not blocking while waiting.
        /// </para>
        /// </param>
        /// <returns>
        /// If the <paramref name="millisecondsTimeout"/> elapsed without receiving any item value change,
        /// the return value is <b>null</b>.
        /// </returns>
        /// <seealso cref="EasyDAClient.PullItemChanged"/>
        public override EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            // A null result means the timeout elapsed and is passed through unchanged.
            EasyDAItemChangedEventArgs eventArgs = base.PullItemChanged(millisecondsTimeout);
            // ReceiveEventArgs can itself return null, so a change that arrived may still be
            // reported as null to the caller.
            return (eventArgs is not null) ? ReceiveEventArgs(eventArgs) : null;
        }

        /// <summary>
        /// Waits for multiple item value changes received from the OPC server.
        /// </summary>
        /// <param name="millisecondsTimeout">
        /// <para>
        /// The number of milliseconds to wait for item value changes to arrive.
        /// </para>
        /// <para>
        /// Value <see cref="TimeSpanType.Infinite"/> represents infinite time-out.
        /// </para>
        /// <para>
        /// Use value <c>0</c> for not blocking while waiting.
        /// </para>
        /// </param>
        /// <returns>
        /// If the <paramref name="millisecondsTimeout"/> elapsed without receiving any item value change,
        /// the return value is <b>null</b>.
        /// </returns>
        /// <seealso cref="EasyDAClient.PullMultipleItemChanges"/>
        public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            // Null means nothing arrived within the timeout.
            EasyDAItemChangedEventArgs[] eventsArray = base.PullMultipleItemChanges(millisecondsTimeout);
            // The returned array may be shorter than the received one, or null, after unresolvable
            // notifications are dropped.
            return (eventsArray is not null) ? ReceiveEventArgsArray(eventsArray) : null;
        }

        #endregion

        #region Object Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns new reference to "receiving" side of event args. or null to suppress action.
        /// </summary>
        [CanBeNull]
        private EasyDAItemChangedEventArgs ReceiveEventArgs([NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            // On the wire, State is either null (nothing was stored on send) or the long key
            // assigned in SendArguments.
            object receivedState = eventArgs.Arguments.State;
            // A subscription sent without State or callback needs no translation.
            if (receivedState is null) return eventArgs;
            // A State of any other type cannot be a key from this table, so the notification is
            // suppressed.
            if (!(receivedState is long)) return null;
            // Get the original state and callback.
            long key = ((long) receivedState);
            ReferenceRecord record;
            // The lookup is locked because subscribe and unsubscribe calls can change the table
            // while notifications are pulled.
            lock (_synchronize)
            {
                // A missing key, for example after the subscription's record was removed,
                // suppresses the notification instead of delivering it without its State and
                // callback.
                if (!_referenceDictionary.TryGetValue(key, out record))
                    return null;
            }
            // Make a new event args instance and update the object and arguments.
            return new EasyDAItemChangedEventArgs(eventArgs)
            {
                Arguments =
                {
                    State = record.State,
                    Callback = record.Callback
                }
            };
        }

        /// <summary>
        /// Resolves each received notification and drops those that resolve to null. If none
        /// remain, it returns null rather than an empty array, matching the null "nothing received"
        /// result of the pull methods.
        /// </summary>
        [CanBeNull]
        private EasyDAItemChangedEventArgs[] ReceiveEventArgsArray([NotNull] EasyDAItemChangedEventArgs[] eventArgsArray)
        {
            // The order of the surviving notifications is preserved.
            EasyDAItemChangedEventArgs[] resultArray = eventArgsArray.Select(ReceiveEventArgs).
                Where(args => args != null).ToArray();
            return (resultArray.Length != 0) ? resultArray : null;
        }

        /// <summary>
        /// Replaces the caller's State with a numeric key and remembers the original State and
        /// callback under that key, so they never have to cross the transport as objects.
        /// </summary>
        [NotNull]
        private EasyDAItemSubscriptionArguments SendArguments([NotNull] EasyDAItemSubscriptionArguments arguments)
        {
            // Without State or callback there is nothing to restore later, so no record is created
            // and the arguments go through unchanged.
            if ((arguments.State == null) && (arguments.Callback == null))
               return arguments;

            long key;
            // Generating the key and inserting the record share one lock, so two concurrent
            // subscriptions cannot get or store the same key.
            lock (_synchronize)
            {
                // Each call draws a fresh key from the cookie manager, so AddNew is given a key
                // not already in the table.
                key = _referenceCookieManager.NextLongCookieValue();
                // A null State or a null callback alone is still recorded, because the other one
                // may need restoring.
                ReferenceRecord record = new ReferenceRecord(arguments.State, arguments.Callback);
                _referenceDictionary.AddNew((long) key, record);
            }
            // The copy carries the key as its State; the caller's arguments object keeps its
            // original State.
            EasyDAItemSubscriptionArguments newArguments =
                new EasyDAItemSubscriptionArguments(arguments) { State = key };
            return newArguments;
        }

        /// <summary>
        /// Keys are created in argument order, one record for each argument that carries a State or
        /// a callback.
        /// </summary>
        [NotNull]
        private EasyDAItemSubscriptionArguments[] SendArgumentsArray([NotNull] EasyDAItemSubscriptionArguments[] arguments)
        {
            return arguments.Select(SendArguments).ToArray();
        }

        #endregion

        #region ReferenceRecord structure

        /// <summary>
        /// Holds the caller's original State and callback for one transmitted subscription. Either
        /// member may be null, but SendArguments never stores a record where both are null.
        /// </summary>
        private struct ReferenceRecord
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

        #endregion
    }
}
