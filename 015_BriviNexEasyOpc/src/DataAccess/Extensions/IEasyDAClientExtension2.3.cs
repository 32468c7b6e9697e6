/*
 * Waits for several OPC DA items until each one delivers a value that meets a minimum quality, and
 * returns one ValueResult per input. The overloads fill in what the caller leaves out and pass the
 * call on until it reaches the tuple overload that takes a timeout. A missing timeout becomes -1,
 * a missing quality becomes DefaultWaitMinimumQuality, and missing group parameters become
 * DefaultWaitGroupParameters. That final overload builds one filter predicate per item from
 * IsAcceptedEventArgs. It then calls client.WaitForMultipleItems and casts each DA result to
 * ValueResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess.OperationModel;


namespace BriviNex.EasyOpc.DataAccess.Extensions
{

public static partial class IEasyDAClientExtension2
{
    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client,
        [NotNull] IReadOnlyList<(DAItemGroupArguments arguments, DAQuality minimumQuality)> argumentsAndMinimumQualityList)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(argumentsAndMinimumQualityList, nameof(argumentsAndMinimumQualityList));

        // Passes -1 as the timeout, so this overload behaves like the timeout overload called with
        // -1.
        return WaitForMultipleItemValues(client, argumentsAndMinimumQualityList, millisecondsTimeout: -1);
    }

    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client,
        [NotNull] IReadOnlyList<(DAItemGroupArguments arguments, DAQuality minimumQuality)> argumentsAndMinimumQualityList, int millisecondsTimeout)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(argumentsAndMinimumQualityList, nameof(argumentsAndMinimumQualityList));
        // The timeout is checked before the empty-list shortcut, so an invalid timeout throws even
        // when the list is empty.
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

        // An empty request returns an empty array at once and never calls the client.
        if (argumentsAndMinimumQualityList.Count == 0)
            return Array.Empty<ValueResult>();

        // Each lambda captures the minimum quality from its own tuple, so items in one call can
        // have different thresholds.
        var itemChangedAndFilterArgumentsList = argumentsAndMinimumQualityList
            .Select(tuple =>
                (tuple.arguments,
                    new Func<EasyDAItemChangedEventArgs, bool>(eventArgs =>
                        IsAcceptedEventArgs(eventArgs, tuple.minimumQuality)))).ToList();

        var daResults = client.WaitForMultipleItems(itemChangedAndFilterArgumentsList, millisecondsTimeout);

        // Converts each DA result to ValueResult with an explicit cast and keeps the order in
        // which the client returned them.
        var valueResults = daResults.Select(result => (ValueResult) result).ToArray();
        return valueResults;
    }

    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client, [NotNull, ElementsNotNull]
        IReadOnlyList<DAItemGroupArguments> itemGroupArgumentsList)
    {
        Always.RequiresNotNull(client, nameof(client));
        // This checks the list and each of its elements, while the tuple overloads check only the
        // list itself.
        Always.RequiresAllNotNull(itemGroupArgumentsList, nameof(itemGroupArgumentsList));

        return WaitForMultipleItemValues(client, itemGroupArgumentsList, millisecondsTimeout: -1);
    }

    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client, [NotNull, ElementsNotNull]
        IReadOnlyList<DAItemGroupArguments> itemGroupArgumentsList, [NotNull] DAQuality minimumQuality)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresAllNotNull(itemGroupArgumentsList, nameof(itemGroupArgumentsList));
        Always.RequiresNotNull(minimumQuality, nameof(minimumQuality));

        return WaitForMultipleItemValues(client, itemGroupArgumentsList, minimumQuality, millisecondsTimeout: -1);
    }

    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client, [NotNull, ElementsNotNull]
        IReadOnlyList<DAItemGroupArguments> itemGroupArgumentsList, int millisecondsTimeout)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresAllNotNull(itemGroupArgumentsList, nameof(itemGroupArgumentsList));
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // Supplies DefaultWaitMinimumQuality and then continues down the same path as the overload
        // that takes an explicit quality.
        return WaitForMultipleItemValues(client, itemGroupArgumentsList, DefaultWaitMinimumQuality, millisecondsTimeout);
    }

    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client, [NotNull, ElementsNotNull]
        IReadOnlyList<DAItemGroupArguments> itemGroupArgumentsList, [NotNull] DAQuality minimumQuality, int millisecondsTimeout)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresAllNotNull(itemGroupArgumentsList, nameof(itemGroupArgumentsList));
        Always.RequiresNotNull(minimumQuality, nameof(minimumQuality));
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // Pairs every item with the same minimumQuality, which turns a single threshold into the
        // per-item tuple form.
        var itemChangedAndFilterArgumentsList = itemGroupArgumentsList
            .Select(arguments => (arguments, minimumQuality)).ToList();

        return WaitForMultipleItemValues(client, itemChangedAndFilterArgumentsList, millisecondsTimeout);
    }

    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client, [NotNull, ElementsNotNull]
        IReadOnlyList<DAItemArguments> itemArgumentsList)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresAllNotNull(itemArgumentsList, nameof(itemArgumentsList));

        // Supplies DefaultWaitGroupParameters when the caller passes only item arguments.
        return WaitForMultipleItemValues(client, itemArgumentsList, DefaultWaitGroupParameters);
    }

    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client, [NotNull, ElementsNotNull]
        IReadOnlyList<DAItemArguments> itemArgumentsList, [NotNull] DAGroupParameters groupParameters)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresAllNotNull(itemArgumentsList, nameof(itemArgumentsList));
        Always.RequiresNotNull(groupParameters, nameof(groupParameters));

        return WaitForMultipleItemValues(client, itemArgumentsList, groupParameters, millisecondsTimeout: -1);
    }

    [NotNull]
    [ElementsNotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static ValueResult[] WaitForMultipleItemValues([NotNull] this IEasyDAClient client, [NotNull, ElementsNotNull]
        IReadOnlyList<DAItemArguments> itemArgumentsList, [NotNull] DAGroupParameters groupParameters, int millisecondsTimeout)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresAllNotNull(itemArgumentsList, nameof(itemArgumentsList));
        Always.RequiresNotNull(groupParameters, nameof(groupParameters));
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // Every item gets the same groupParameters instance in its DAItemGroupArguments.
        var itemGroupArgumentsList = itemArgumentsList
            .Select(arguments => new DAItemGroupArguments(arguments, groupParameters)).ToList();

        return WaitForMultipleItemValues(client, itemGroupArgumentsList, millisecondsTimeout);
    }

    // Helper method
    [NotNull]
    [ThrowsNothing]
    internal static ValueResult WaitForOneItemValue([NotNull] this IEasyDAClient client,
        [NotNull] DAItemGroupArguments itemGroupArguments, int millisecondsTimeout)
    {
        // Wraps the single item in a one-element array and returns element 0 of the result. The
        // call goes through the group-arguments overload with a timeout, so the default minimum
        // quality applies.
        return client.WaitForMultipleItemValues(new[] { itemGroupArguments }, millisecondsTimeout)[0];
    }

    /// <summary>
    /// Shared by all the overloads that take DAItemArguments without group parameters.
    /// </summary>
    [NotNull]
    public static readonly DAGroupParameters DefaultWaitGroupParameters = new(1000);

    /// <summary>
    /// Applied wherever the caller gives no minimum quality, through the overload with group
    /// arguments and a timeout.
    /// </summary>
    [NotNull]
    public static readonly DAQuality DefaultWaitMinimumQuality = (DAQuality)DAQualities.GoodNonspecific;

    /// <summary>
    /// Used as the accept test for each change notification. A failed notification returns true, so
    /// an error counts as accepted just as a good value does. Otherwise the qualities are compared
    /// as integers: a quality whose integer value is at or above the minimum's returns true, and a
    /// lower one returns false.
    /// </summary>
    internal static bool IsAcceptedEventArgs(EasyDAItemChangedEventArgs itemChangedEventArgs,
        DAQuality minimumQuality)
    {
        if (!itemChangedEventArgs.Succeeded)
            return true;
        return (int)itemChangedEventArgs.Vtq.Quality >= (int)minimumQuality;
    }

}

}
