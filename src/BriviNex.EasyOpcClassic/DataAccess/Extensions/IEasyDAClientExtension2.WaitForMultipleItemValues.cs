using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
#pragma warning disable 1591
    public static partial class IEasyDAClientExtension2
    {
        /// <summary>
        ///   Default <see cref="DAGroupParameters"/> for the waiting methods.
        /// </summary>
        [NotNull]
        public static readonly DAGroupParameters DefaultWaitGroupParameters = new DAGroupParameters(1000);

        /// <summary>
        ///   Default minimum quality for the waiting methods.
        /// </summary>
        [NotNull]
        public static readonly DAQuality DefaultWaitMinimumQuality = (DAQuality)DAQualities.GoodNonspecific;

        /// <summary>
        ///   Waits until all of the items described by the specified item groups and
        ///   exit predicates have changed, or the specified timeout expires.
        ///   If timeout occurs, the resulting <see cref="DAVtqResult"/> have
        ///   an exception reference.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static DAVtqResult[] WaitForMultipleItems([NotNull] this IEasyDAClient client,
            [NotNull] IReadOnlyList<(DAItemGroupArguments Arguments, Func<DAVtqResult, bool> ExitPredicate)> argumentsAndExitPredicateList,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Argument validation
            Always.RequiresNotNull(client, nameof(client));
            // A null list would fail in the All checks below with a less specific error, so it is
            // checked first.
            Always.RequiresNotNull(argumentsAndExitPredicateList, nameof(argumentsAndExitPredicateList));
            // Arguments and predicates are checked up front here because the adapter lambdas below
            // would otherwise fail only when a callback runs.
            Always.Requires<ArgumentNullException>(argumentsAndExitPredicateList.All(
                    tuple
                        => tuple.Arguments is not null
                ),
                "argumentsAndExitPredicateList[].Arguments");
            Always.Requires<ArgumentNullException>(argumentsAndExitPredicateList.All(
                    tuple
                        => tuple.ExitPredicate is not null
                ),
                "argumentsAndExitPredicateList[].ExitPredicate");
            // Accepts -1 for infinite, as Timeout.Infinite, or a non-negative number of
            // milliseconds.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
                nameof(millisecondsTimeout));

            // Adapt items to a more generic list
            var itemArgumentsAndArgsExitPredicateList = (from tuple in argumentsAndExitPredicateList
                select (tuple.Arguments, new Func<EasyDAItemChangedEventArgs, bool>(
                    (args) => tuple.ExitPredicate((DAVtqResult)args)
                ))).ToList();
            // Invoke the generic collection waiting method
            return client.WaitForMultipleItems(itemArgumentsAndArgsExitPredicateList, millisecondsTimeout);
        }

        /// <summary>
        ///   Waits until all of the items described by the specified item groups and
        ///   exit predicates have changed, or the specified timeout expires.
        ///   If timeout occurs, the resulting <see cref="DAVtqResult"/> have
        ///   an exception reference.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static DAVtqResult[] WaitForMultipleItems([NotNull] this IEasyDAClient client,
            [NotNull] IReadOnlyList<(DAItemGroupArguments Arguments, Func<EasyDAItemChangedEventArgs, bool> ExitPredicate)> argumentsAndExitPredicateList,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Argument validation
            Always.RequiresNotNull(client, nameof(client));
            // The per-item null checks for this overload are done inside the subscription loop,
            // not here.
            Always.RequiresNotNull(argumentsAndExitPredicateList, nameof(argumentsAndExitPredicateList));
            // Accepts -1 for infinite or a non-negative number of milliseconds.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
                nameof(millisecondsTimeout));

            // Degenerated case with no arguments
            var n = argumentsAndExitPredicateList.Count;
            // This check must come before any subscription; waiting on zero handles is not
            // attempted.
            if (n == 0)
            {
                // With no items nothing is subscribed and no wait happens, so an empty list
                // returns at once even with an infinite timeout.
                return Array.Empty<DAVtqResult>(); // Immediate return
            }

            // Insert callbacks that will set our wait handles and store the event args
            var handles = new WaitHandle[n];
            // All three arrays are indexed by the input position, so handles, subscriptions and
            // stored args for item i stay aligned.
            var subscriptionArgumentsList = new EasyDAItemSubscriptionArguments[n];
            var itemChangedEventArgsArray = new EasyDAItemChangedEventArgs[n];
            // One manual-reset handle per item; the wait below needs all of them signaled.
            for (var i = 0; i < n; i++)
            {
                // Create an event wait handle for each item (all need to be signaled as a pre-requisite)
                var eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
                // The loop variable is copied so each callback writes to its own slot rather than
                // the value the loop index holds when the callback runs.
                var iClosure = i;
                var (arguments, exitPredicate) = argumentsAndExitPredicateList[i];
                // Arguments validation - must be inside the loop because we need to create wait handles too
                // ReSharper disable once MergeIntoPattern
                Always.RequiresNotNull(arguments, "argumentsAndExitPredicateList[].Arguments");
                // Validation happens here, after handles for earlier items were created; a null
                // entry throws while those earlier handles exist and no subscription has been made
                // yet.
                Always.RequiresNotNull(exitPredicate, "argumentsAndExitPredicateList[].ExitPredicate");
                // Make subscription arguments with a callback
                var subscriptionArguments = new EasyDAItemSubscriptionArguments(arguments)
                {
                    Callback = delegate(object sender, EasyDAItemChangedEventArgs args)
                    {
                        // Only store the first condition-meeting callback object
                        if (itemChangedEventArgsArray[iClosure] is null && exitPredicate(args))
                        {
                            // The first args that pass the predicate win; later callbacks are
                            // skipped by the null check, so each slot is written at most once and
                            // the handle is set only after the slot is filled.
                            itemChangedEventArgsArray[iClosure] = args;
                            // The handle is manual-reset, so once set it stays signaled and a
                            // callback arriving before the wait starts is not lost.
                            eventWaitHandle.Set();
                        }
                    },
                };
                // Subscription arguments are collected so all items are subscribed in one call
                // after the loop.
                subscriptionArgumentsList[i] = subscriptionArguments;
                handles[i] = eventWaitHandle;
            }

            // Establish subscriptions
            var subscriptionHandles = client.SubscribeMultipleItems(subscriptionArgumentsList);

            // Unsubscribing in finally stops the callbacks even if the wait throws, so no callback
            // keeps writing into the arrays after the method returns.
            try
            {
                // Wait for the subscription handles to signal
                WaitHandleUtilities.WaitAllBetter(handles, millisecondsTimeout);
            }
            finally
            {
                // Stop all subscriptions
                client.UnsubscribeMultipleItems(subscriptionHandles);
            }

            // Construct results
            var results = new DAVtqResult[n];
            for (var i = 0; i < n; i++)
            {
                // A null slot means no qualifying change arrived before the wait ended, which is
                // reported as a timeout for that item only; the other items keep their values.
                var eventArgs = itemChangedEventArgsArray[i];
                // The result carries the caller's State from the item's arguments, so a timed-out
                // entry can still be matched to its request.
                var state = argumentsAndExitPredicateList[i].Arguments.State;
                // The message reports the whole group size n, not the number of items that timed
                // out; with 3 items of which 1 timed out it still says 3 item(s).
                DAVtqResult result = (eventArgs is null) ? new DAVtqResult(state, new TimeoutException($"Timeout waiting {TimeoutUtilities.TimeoutToString(millisecondsTimeout)} milliseconds for {n} OPC-DA item(s).")
                    .SetErrorId("BriviNex.{032FEC3D}")
                ) : (DAVtqResult)eventArgs;
                results[i] = result;
            }

            // Results are in the same order as the input list, one per entry.
            return results;
        }

        /// <summary>
        ///   Waits until all of the items described by the specified item group and the minimum quality have changed.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client,
            [NotNull] IReadOnlyList<(DAItemGroupArguments Arguments, DAQuality MinimumQuality)> argumentsAndMinimumQualityList)
        {
            // Argument validation
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(argumentsAndMinimumQualityList, nameof(argumentsAndMinimumQualityList));

            // Without a timeout the call waits with Timeout.Infinite, so it returns only once
            // every item has produced a qualifying change.
            return client.WaitForMultipleItemValues(argumentsAndMinimumQualityList, Timeout.Infinite);
        }

        /// <summary>
        ///   Waits until all of the items described by the specified item group and the minimum quality have changed.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client,
            [NotNull] IReadOnlyList<(DAItemGroupArguments Arguments, DAQuality MinimumQuality)> argumentsAndMinimumQualityList,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Argument validation
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(argumentsAndMinimumQualityList, nameof(argumentsAndMinimumQualityList));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
                nameof(millisecondsTimeout));

            // An empty list returns at once without building predicates or subscribing.
            if (argumentsAndMinimumQualityList.Count == 0)
            {
                return Array.Empty<ValueResult>(); // Immediate return
            }

            // Since we need an enumerable of tuple containing <see cref="DAItemGroupArguments"/> and
            // a <see cref="predicate"/>, adapt our collection of VTs to such a collection,
            // that is, assemble an enumerable of tuples that check wether the quality is not worse than the specified
            // minimum.
            var itemGroupArgumentsAndExitPredicateList = (from tuple in argumentsAndMinimumQualityList
                select (tuple.Arguments, new Func<EasyDAItemChangedEventArgs, bool>(
                    (eventArgs) => IsVtqResultOk(eventArgs, tuple.MinimumQuality)
                )))
                .ToList();
            // Each item completes on its first change whose quality passes its own minimum; items
            // with none in time carry a timeout exception.
            var withCallbacksResults = client.WaitForMultipleItems(itemGroupArgumentsAndExitPredicateList, millisecondsTimeout);
            // Each result is converted to a ValueResult, so an item that timed out keeps its
            // exception and has no value.
            var results = withCallbacksResults.Select(result => (ValueResult)result).ToArray();

            return results;
        }

        /// <summary>
        ///   Waits until all of the specified items have changed.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client,
            [NotNull] [ItemNotNull] IReadOnlyList<DAItemGroupArguments> itemGroupArgumentsList)
        {
            // Argument validation
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresAllNotNull(itemGroupArgumentsList, nameof(itemGroupArgumentsList));

            // Without a timeout the call waits indefinitely for every item.
            return client.WaitForMultipleItemValues(itemGroupArgumentsList, Timeout.Infinite);
        }

        /// <summary>
        ///   Waits until all of the specified items have changed. 
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client,
            [NotNull] [ItemNotNull] IReadOnlyList<DAItemGroupArguments> itemGroupArgumentsList,
            [NotNull] DAQuality minimumQuality)
        {
            // Argument validation
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresAllNotNull(itemGroupArgumentsList, nameof(itemGroupArgumentsList));
            Always.RequiresNotNull(minimumQuality, nameof(minimumQuality));

            // Without a timeout the call waits indefinitely for every item at the given minimum
            // quality.
            return client.WaitForMultipleItemValues(itemGroupArgumentsList, minimumQuality, Timeout.Infinite);
        }

        /// <summary>
        ///   Waits until all of the specified items have changed.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client,
            [NotNull] [ItemNotNull] IReadOnlyList<DAItemGroupArguments> itemGroupArgumentsList,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Argument validation
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresAllNotNull(itemGroupArgumentsList, nameof(itemGroupArgumentsList));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            // Without an explicit quality, DefaultWaitMinimumQuality (GoodNonspecific) is
            // required.
            return client.WaitForMultipleItemValues(itemGroupArgumentsList, DefaultWaitMinimumQuality, millisecondsTimeout);
        }

        /// <summary>
        ///   Waits until all of the specified items have changed.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client,
            [NotNull] [ItemNotNull] IReadOnlyList<DAItemGroupArguments> itemGroupArgumentsList,
            [NotNull] DAQuality minimumQuality,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Argument validation
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresAllNotNull(itemGroupArgumentsList, nameof(itemGroupArgumentsList));
            Always.RequiresNotNull(minimumQuality, nameof(minimumQuality));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            // Construct I tuple collection and immediately return through the more general method
            var itemGroupAndMinimumQualityTupleCollection = itemGroupArgumentsList
                .Select(arguments => (arguments, minimumQuality)).ToList();
            // Every item shares the same minimum quality.
            return client.WaitForMultipleItemValues(itemGroupAndMinimumQualityTupleCollection, millisecondsTimeout);
        }

        /// <summary>
        ///   Waits until all the specified items have changed.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client,
            [NotNull] [ItemNotNull] IReadOnlyList<DAItemArguments> itemArgumentsList)
        {
            // Argument validation
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresAllNotNull(itemArgumentsList, nameof(itemArgumentsList));

            // Without group parameters, DefaultWaitGroupParameters is used for every item.
            return client.WaitForMultipleItemValues(itemArgumentsList, DefaultWaitGroupParameters);
        }

        /// <summary>
        ///   Waits until all the specified items have changed.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client,
            [NotNull] [ItemNotNull] IReadOnlyList<DAItemArguments> itemArgumentsList,
            [NotNull] DAGroupParameters groupParameters)
        {
            // Argument validation
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresAllNotNull(itemArgumentsList, nameof(itemArgumentsList));
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));

            // Without a timeout the call waits indefinitely.
            return client.WaitForMultipleItemValues(itemArgumentsList, groupParameters, Timeout.Infinite);
        }

        /// <summary>
        ///   Waits until all the specified items have changed. 
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client,
            [NotNull] [ItemNotNull] IReadOnlyList<DAItemArguments> itemArgumentsList,
            [NotNull] DAGroupParameters groupParameters,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Argument validation
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresAllNotNull(itemArgumentsList, nameof(itemArgumentsList));
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            // Every item is placed under the same group parameters.
            var itemGroupArgumentsList = itemArgumentsList
                .Select(arguments => new DAItemGroupArguments(arguments, groupParameters)).ToList();
            return client.WaitForMultipleItemValues(itemGroupArgumentsList, millisecondsTimeout);
        }

        [NotNull]
        [ThrowsNothing]
        /// <summary>
        /// Whether a change notification carries a value whose quality is not worse than the minimum (the quality
        /// choice bit field, Bad &lt; Uncertain &lt; Good, is compared).
        /// </summary>
        private static bool IsVtqResultOk([CanBeNull] EasyDAItemChangedEventArgs eventArgs, [NotNull] DAQuality minimumQuality)
        {
            if (eventArgs is null || !eventArgs.Succeeded || eventArgs.Vtq is null)
                return false;
            return eventArgs.Vtq.Quality.QualityChoiceBitField >= minimumQuality.QualityChoiceBitField;
        }

        internal static ValueResult WaitForOneItemValue([NotNull] this IEasyDAClient client,
            [NotNull] DAItemGroupArguments itemGroupArguments,
            int millisecondsTimeout)
        {
            // A one-element list always yields a one-element result, so index 0 always exists; a
            // timeout shows up as an exception inside the result.
            return client.WaitForMultipleItemValues(new[] { itemGroupArguments }, millisecondsTimeout)[0];
        }
    }

#pragma warning restore 1591
}
