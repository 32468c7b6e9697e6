/*
 * Extension methods on IEasyDAClient that read single OPC DA item properties, wait for an item
 * value, and wait for several items at once. Each public overload first checks its arguments. It
 * then fills in a default (DefaultWaitGroupParameters, or Timeout.Infinite, which is -1) or wraps
 * loose strings into descriptor objects, and calls a fuller overload. The WaitForItemValue chains
 * all end in WaitForOneItemValue, which returns a result object. That method's error is rethrown
 * as an OpcException and its value is handed back. No state is kept here apart from the
 * DefaultWaitGroupParameters default that several overloads share.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;


namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    public static partial class IEasyDAClientExtension2
    {
        #region Miscellaneous

        /// <summary>
        /// Reads the SoundFile property of a node as a string by delegating to
        /// GetPropertyValueString with DAPropertyIds.SoundFile; any failure in the read surfaces as
        /// the OpcException declared below.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static string GetSoundFilePropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            // Every argument is checked up front, so a null fails here with ArgumentNullException
            // before any server is contacted.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            return client.GetPropertyValueString(serverDescriptor, nodeDescriptor, DAPropertyIds.SoundFile);
        }

        /// <summary>
        /// String-based convenience form: machine name, server class and item ID are given
        /// separately instead of as descriptor objects.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static string GetSoundFilePropertyValue([NotNull] this IEasyDAClient client,
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain)), NotNull] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // Packs machineName and serverClass into a new ServerDescriptor and forwards it
            // together with itemId, so the actual read happens in the descriptor-based overload.
            return client.GetSoundFilePropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
        }

        /// <summary>
        /// Reads the Timestamp property through GetPropertyValueDateTime, so the caller gets a
        /// typed DateTime rather than an object to cast.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static DateTime GetTimestampPropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // The property is picked by the DAPropertyIds.Timestamp constant; the typed getter
            // turns the raw property value into a DateTime.
            return client.GetPropertyValueDateTime(serverDescriptor, nodeDescriptor, DAPropertyIds.Timestamp);
        }

        /// <summary>
        /// Same descriptor-building shortcut as the other string overloads, ending in the
        /// ServerDescriptor-based Timestamp getter.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static DateTime GetTimestampPropertyValue([NotNull] this IEasyDAClient client,
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain)), NotNull] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            return client.GetTimestampPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
        }

        /// <summary>
        /// Reads the TimeZone property as an int through GetPropertyValueInt32, keyed by
        /// DAPropertyIds.TimeZone.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static int GetTimeZonePropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            return client.GetPropertyValueInt32(serverDescriptor, nodeDescriptor, DAPropertyIds.TimeZone);
        }

        /// <summary>
        /// String form of the TimeZone getter; it only validates its arguments and builds a
        /// ServerDescriptor before forwarding.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static int GetTimeZonePropertyValue([NotNull] this IEasyDAClient client,
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain)), NotNull] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            return client.GetTimeZonePropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
        }

        /// <summary>
        /// Gets the value from a specified Value property.
        /// </summary>
        /// <param name="client">Client.</param>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <returns>Property value.</returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object GetValuePropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // Uses the untyped GetPropertyValue, so the returned object can be null or of any type
            // the server reports for the Value property.
            return client.GetPropertyValue(serverDescriptor, nodeDescriptor, DAPropertyIds.Value);
        }

        /// <summary>
        /// Gets the value from a specified Value property.
        /// </summary>
        /// <param name="client">Client.</param>
        /// <param name="machineName">Name of the machine where the server is.</param>
        /// <param name="serverClass">Server class.</param>
        /// <param name="itemId">Item ID.</param>
        /// <returns>Property value.</returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object GetValuePropertyValue([NotNull] this IEasyDAClient client,
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain)), NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] string itemId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // Forwards through a new ServerDescriptor, so the null checks run again in the
            // descriptor overload, and the result stays untyped.
            return client.GetValuePropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
        }

        #endregion

        #region WaitForItemValue helper methods

        /// <summary>
        /// Shortest WaitForItemValue form: it supplies DefaultWaitGroupParameters and, through the
        /// next overload, an infinite timeout, so the call can block until the item changes.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] DAItemArguments itemArguments)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(itemArguments, nameof(itemArguments));

            // DefaultWaitGroupParameters is a member shared by every overload that omits group
            // parameters, so changing it affects all of them at once.
            return client.WaitForItemValue(itemArguments, DefaultWaitGroupParameters);
        }

        /// <summary>
        /// Adds Timeout.Infinite (-1) as the timeout; with no timeout argument, this overload never
        /// hands a finite limit down the chain.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] DAItemArguments itemArguments, [NotNull] DAGroupParameters groupParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(itemArguments, nameof(itemArguments));
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));

            return client.WaitForItemValue(itemArguments, groupParameters, Timeout.Infinite);
        }

        /// <summary>
        /// Combines item arguments and group parameters into one DAItemGroupArguments object for
        /// the final overload.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] DAItemArguments itemArguments, [NotNull] DAGroupParameters groupParameters,
            [ValueLimits(Timeout.Infinite, int.MaxValue)] int millisecondsTimeout)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(itemArguments, nameof(itemArguments));
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));
            // The timeout is checked only after the nulls, so a call with both a null argument and
            // a bad timeout reports ArgumentNullException. The attribute above gives the declared
            // range as Timeout.Infinite to int.MaxValue.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            // The pair is wrapped because WaitForOneItemValue takes a single DAItemGroupArguments;
            // the timeout passes through unchanged.
            return client.WaitForItemValue(new DAItemGroupArguments(itemArguments, groupParameters),
                millisecondsTimeout);
        }

        /// <summary>
        /// Every WaitForItemValue overload ends here. This overload turns the result-object style
        /// of WaitForOneItemValue into a return-or-throw style.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] DAItemGroupArguments itemGroupArguments,
            [ValueLimits(Timeout.Infinite, int.MaxValue)] int millisecondsTimeout)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(itemGroupArguments, nameof(itemGroupArguments));
            // Repeats the timeout check even when called from the overload above, because callers
            // can also reach this overload directly.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            // WaitForOneItemValue reports problems in the result object rather than by throwing,
            // so the code below must inspect result.Exception itself.
            var result = client.WaitForOneItemValue(itemGroupArguments, millisecondsTimeout);

            // A non-null Exception means the wait did not produce a usable value. It is wrapped
            // through OpcException.Create, so callers only see the OpcException type named in the
            // attributes.
            var exception = result.Exception;
            if (exception != null)
                throw OpcException.Create(exception);

            // Reached only when no exception was recorded; the value itself may still be null,
            // which is why the method is marked CanBeNull.
            return result.Value;
        }

        /// <summary>
        /// Descriptor-based entry point; it supplies DefaultWaitGroupParameters and relies on the
        /// next overload for the infinite timeout.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));

            // Forwards with the shared default group parameters, so this call behaves like the
            // four-argument overload given DefaultWaitGroupParameters.
            return client.WaitForItemValue(serverDescriptor, itemDescriptor, DefaultWaitGroupParameters);
        }

        /// <summary>
        /// Supplies Timeout.Infinite; to bound the wait, call the overload that takes
        /// millisecondsTimeout.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));

            return client.WaitForItemValue(serverDescriptor, itemDescriptor, groupParameters,
                Timeout.Infinite);
        }

        /// <summary>
        /// Takes a server and an item separately and joins them into a DAItemArguments before
        /// joining the group parameters.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters,
            [ValueLimits(Timeout.Infinite, int.MaxValue)] int millisecondsTimeout)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            // Builds DAItemArguments from the two descriptors, then continues into the overload
            // that wraps it, with the group parameters, into DAItemGroupArguments.
            return client.WaitForItemValue(new DAItemArguments(serverDescriptor, itemDescriptor), groupParameters,
                millisecondsTimeout);
        }

        /// <summary>
        /// String form for callers without a ServerDescriptor. For example, a call with a machine
        /// name, a server class and an item descriptor gets DefaultWaitGroupParameters here, then
        /// -1 as the timeout. It then becomes a ServerDescriptor, a DAItemArguments and finally a
        /// DAItemGroupArguments for WaitForOneItemValue.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain)), NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] DAItemDescriptor itemDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));

            // The strings are not converted yet; conversion happens in the final string overload,
            // so each string is null-checked at every level.
            return client.WaitForItemValue(machineName, serverClass, itemDescriptor, DefaultWaitGroupParameters);
        }

        /// <summary>
        /// Adds only the infinite timeout; the group parameters come from the caller.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain)), NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAGroupParameters groupParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));

            // Timeout.Infinite passes the range check in the next overload because it is the lower
            // bound of the declared range.
            return client.WaitForItemValue(machineName, serverClass, itemDescriptor, groupParameters,
                Timeout.Infinite);
        }

        /// <summary>
        /// Last string-based step: after validation it builds the ServerDescriptor and joins the
        /// descriptor-based chain.
        /// </summary>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain)), NotNull] string machineName, [NotNull] string serverClass,
            [NotNull] DAItemDescriptor itemDescriptor, [NotNull] DAGroupParameters groupParameters,
            [ValueLimits(Timeout.Infinite, int.MaxValue)] int millisecondsTimeout)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            // From here on the call takes the same path as a caller who passed a ServerDescriptor,
            // so both routes share one waiting and error-handling path.
            return client.WaitForItemValue(new ServerDescriptor(machineName, serverClass), itemDescriptor, groupParameters,
                millisecondsTimeout);
        }

        #endregion

        #region WaitForMultipleItems helper methods

        /// <summary>
        /// Establishes a transient subscription group on the specified server, with the specified item arguments.
        /// Returns the VTQ (Value - Timestamp - Quality) result of each item at first data change
        /// that is not rejected by the item's exit predicate.
        /// </summary>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException))]
        public static DAVtqResult[] WaitForMultipleItems([NotNull] this IEasyDAClient client,
            [NotNull] IReadOnlyList<(DAItemGroupArguments, Func<DAVtqResult, bool>)> argumentsAndExitPredicateList)
        {
            // Form whose exit predicates inspect each DAVtqResult; it validates only the client
            // and the list, not the tuples inside it.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(argumentsAndExitPredicateList, nameof(argumentsAndExitPredicateList));

            // No timeout is given, so it forwards Timeout.Infinite to the overload with the same
            // list type plus a timeout. Results come back as an array rather than through an
            // OpcException, since only ArgumentNullException is declared.
            return client.WaitForMultipleItems(argumentsAndExitPredicateList, Timeout.Infinite);
        }

        /// <summary>
        /// Establishes a transient subscription group on the specified server, with the specified item arguments.
        /// Returns the VTQ (Value - Timestamp - Quality) result of each item at first data change
        /// that is not rejected by the item's exit predicate.
        /// </summary>
        [NotNull, ItemNotNull]
        [Throws(typeof(ArgumentNullException))]
        public static DAVtqResult[] WaitForMultipleItems([NotNull] this IEasyDAClient client,
            [NotNull] IReadOnlyList<(DAItemGroupArguments, Func<EasyDAItemChangedEventArgs, bool>)> argumentsAndExitPredicateList)
        {
            // Same as the form above, except that each predicate receives the full
            // EasyDAItemChangedEventArgs instead of just the VTQ result.
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(argumentsAndExitPredicateList, nameof(argumentsAndExitPredicateList));

            // Forwards Timeout.Infinite. The tuple list type picks the matching timed overload, so
            // the two predicate styles never mix within one call.
            return client.WaitForMultipleItems(argumentsAndExitPredicateList, Timeout.Infinite);
        }

        #endregion
    }
}
