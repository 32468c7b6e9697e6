using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    // NOTE: Snippet version.

    /// <summary>
    /// Provides several extension methods for an object of <see cref="IEasyDAClient"/> type.
    /// </summary>
    public static partial class IEasyDAClientExtension2
    {
        #region under-construction

        #region Properties - Local Server connection

        /// <overloads>
        /// <summary>
        /// Retrieves a value of the <b>Value</b> property for a node.
        /// </summary>
        /// <seealso cref="DAPropertyIds.Value"/>
        /// </overloads>
        /// <remarks>
        /// Note that not all servers support this property, even though the property should be a basic property
        /// available at any node. In such cases, <c>null</c> will be returned. To be certain to get a property value, use
        /// normal, non-exception-style <paramref name="client"/> properties methods
        /// (<see cref="M:BriviNex.EasyOpc.DataAccess.EasyDAClient.GetPropertiesBulk(BriviNex.EasyOpc.DataAccess.ServerDescriptor,BriviNex.EasyOpc.DataAccess.DANodeDescriptor,BriviNex.EasyOpc.DataAccess.DAPropertyDescriptor[],BriviNex.EasyOpc.DataAccess.OperationModel.DAPropertyResult[]@)"/> and related).
        /// </remarks>
        /// <seealso cref="DAPropertyIds.Value"/>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="serverDescriptor"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="nodeDescriptor"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="OpcException">
        /// Underlying call to a client method raised an exception.
        /// </exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object GetValuePropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            // The result can be null when the server does not support the Value property, as the
            // remarks above describe.
            return client.GetPropertyValue(serverDescriptor, nodeDescriptor, DAPropertyIds.Value);
        }

        /// <summary>
        /// Retrieves a value of the <b>Value</b> property for a node.
        /// </summary>
        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="machineName">Must not be <c>null</c>.</param>
        /// <param name="serverClass">Must not be <c>null</c>.</param>
        /// <param name="itemId">Must not be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="machineName"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="serverClass"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="itemId"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="OpcException">
        /// Underlying call to a client method raised an exception.
        /// </exception>
        /// <returns>A value of the property.</returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object GetValuePropertyValue([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] string itemId)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemId, nameof(itemId));

            // The item id is passed as-is to the descriptor-based overload, while the machine name
            // and server class together form the server descriptor.
            return GetValuePropertyValue(client, new ServerDescriptor(machineName, serverClass), itemId);
        }

        #endregion

        #region Items - Subscription shortcuts

        /// <overloads>
        /// <summary>
        /// Waits for an item to emit a change.
        /// </summary>
        /// <remarks>
        /// This method subscribes an item (with default parameters) and waits for the first change
        /// (<see cref="EasyDAClient.ItemChanged"/> event).
        /// </remarks>
        /// </overloads>
        /// <seealso cref="GetValuePropertyValue(IEasyDAClient,ServerDescriptor,DANodeDescriptor)"/>
        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="itemArguments">Must not be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="itemArguments"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="OpcException">Subscribing to the item raised an exception.</exception>
        /// <returns>
        /// Object representing the item value.
        /// </returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] DAItemArguments itemArguments)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(itemArguments, nameof(itemArguments));

            // DefaultWaitGroupParameters supplies the group settings when the caller gives none.
            return client.WaitForItemValue(itemArguments, DefaultWaitGroupParameters);
        }

        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="itemArguments">Must not be <c>null</c>.</param>
        /// <param name="groupParameters">
        /// Group parameters. Note that this method always creates a new group, even if one which equals
        /// the <paramref name="groupParameters"/> already exists in the client.
        /// Must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="itemArguments"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="groupParameters"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="OpcException">Subscribing to the item raised an exception.</exception>
        /// <returns>
        /// Item value.
        /// </returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] DAItemArguments itemArguments, [NotNull] DAGroupParameters groupParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(itemArguments, nameof(itemArguments));
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));

            // -1 means wait without a time limit.
            return WaitForItemValue(client, itemArguments, groupParameters, -1);
        }

        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="itemArguments">Must not be <c>null</c>.</param>
        /// <param name="groupParameters">
        /// Group parameters. Note that this method always creates a new group, even if one which equals
        /// the <paramref name="groupParameters"/> already exists in the client.
        /// Must not be <c>null</c>.
        /// </param>
        /// <param name="millisecondsTimeout">
        /// Timeout in milliseconds, or -1 to wait indefinitely in a thread-compatible way.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="itemArguments"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="groupParameters"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="millisecondsTimeout"/> is neither -1 nor equivalent to a non-negative number of less
        /// than or equal to Int32.MaxValue.
        /// </exception>
        /// <exception cref="OpcException">Subscribing to the item raised an exception.</exception>
        /// <returns>
        /// Item value.
        /// </returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] DAItemArguments itemArguments, [NotNull] DAGroupParameters groupParameters,
            int millisecondsTimeout)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(itemArguments, nameof(itemArguments));
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));
            // The timeout is checked before the item and group arguments are combined, so an
            // invalid value fails without building any objects.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(
                millisecondsTimeout), nameof(millisecondsTimeout));

            // The item and group parameters are combined into a single argument object for the
            // overload that performs the wait.
            return WaitForItemValue(client, new DAItemGroupArguments(itemArguments, groupParameters),
                millisecondsTimeout);
        }

        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="itemGroupArguments">Must not be <c>null</c>.</param>
        /// <param name="millisecondsTimeout">
        /// Timeout in milliseconds, or -1 to wait indefinitely in a thread-compatible way.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="itemGroupArguments"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="millisecondsTimeout"/> is neither -1 nor equivalent to a non-negative number of less
        /// than or equal to Int32.MaxValue.
        /// </exception>
        /// <exception cref="OpcException">Subscribing to the item raised an exception.</exception>
        /// <returns>
        /// Item value.
        /// </returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] DAItemGroupArguments itemGroupArguments, int millisecondsTimeout)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(itemGroupArguments, nameof(itemGroupArguments));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(
                millisecondsTimeout), nameof(millisecondsTimeout));

            // A failure to obtain the value comes back inside the result rather than being thrown.
            // It is rethrown here as OpcException, so callers of this family see one exception
            // type.
            ValueResult result = client.WaitForOneItemValue(itemGroupArguments, millisecondsTimeout);
            Exception exception = result.Exception;
            if (exception != null)
                throw OpcException.Create(exception);
            // This is reached only when no exception was reported. The value itself may still be
            // null.
            return result.Value;
        }

        /// <overloads>
        /// <summary>
        /// Waits for an item on an OPC-DA server to emit an event.
        /// </summary>
        /// <remarks>
        /// This method subscribes an item (with default parameters), waits
        /// for the first occurrence of <see cref="EasyDAClient.ItemChanged"/> event and returns the value.
        /// </remarks>
        /// </overloads>
        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="serverDescriptor">Must not be <c>null</c>.</param>
        /// <param name="itemDescriptor">Must not be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="serverDescriptor"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="itemDescriptor"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="OpcException">Subscribing to the item raised an exception.</exception>
        /// <returns>
        /// Object representing the item value.
        /// </returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));

            return WaitForItemValue(client, serverDescriptor, itemDescriptor, DefaultWaitGroupParameters);
        }

        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="serverDescriptor">Must not be <c>null</c>.</param>
        /// <param name="itemDescriptor">Must not be <c>null</c>.</param>
        /// <param name="groupParameters">
        /// Group parameters. Note that this method always creates a new group, even if one which equals
        /// the <paramref name="groupParameters"/> already exists in the client.
        /// Must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="serverDescriptor"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="itemDescriptor"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="groupParameters"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="OpcException">Subscribing to the item raised an exception.</exception>
        /// <returns>
        /// Object representing the item value.
        /// </returns>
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

            // -1 means wait without a time limit.
            return WaitForItemValue(client, serverDescriptor, itemDescriptor, groupParameters, -1);
        }

        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="serverDescriptor">Must not be <c>null</c>.</param>
        /// <param name="itemDescriptor">Must not be <c>null</c>.</param>
        /// <param name="groupParameters">
        /// Group parameters. Note that this method always creates a new group, even if one which equals
        /// the <paramref name="groupParameters"/> already exists in the client.
        /// Must not be <c>null</c>.
        /// </param>
        /// <param name="millisecondsTimeout">
        /// Timeout in milliseconds, or -1 to wait indefinitely in a thread-compatible way.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="serverDescriptor"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="itemDescriptor"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="groupParameters"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="millisecondsTimeout"/> is neither -1 nor equivalent to a non-negative number of less
        /// than or equal to Int32.MaxValue.
        /// </exception>
        /// <exception cref="OpcException">Subscribing to the item raised an exception.</exception>
        /// <returns>
        /// Object representing the item value.
        /// </returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters, int millisecondsTimeout)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(
                millisecondsTimeout), nameof(millisecondsTimeout));

            // The server and item descriptors are combined into item arguments, so every
            // descriptor overload ends up in the same waiting path.
            return WaitForItemValue(client,
                new DAItemArguments(serverDescriptor, itemDescriptor), groupParameters, millisecondsTimeout);
        }

        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="machineName">Must not be <c>null</c>.</param>
        /// <param name="serverClass">Must not be <c>null</c>.</param>
        /// <param name="itemDescriptor">Must not be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="machineName"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="serverClass"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="itemDescriptor"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="OpcException">Subscribing to the item raised an exception.</exception>
        /// <returns>
        /// Object representing the item value.
        /// </returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] DAItemDescriptor itemDescriptor)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));

            return WaitForItemValue(client, machineName, serverClass, itemDescriptor, DefaultWaitGroupParameters);
        }

        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="machineName">Must not be <c>null</c>.</param>
        /// <param name="serverClass">Must not be <c>null</c>.</param>
        /// <param name="itemDescriptor">Must not be <c>null</c>.</param>
        /// <param name="groupParameters">
        /// Group parameters. Note that this method always creates a new group, even if one which equals
        /// the <paramref name="groupParameters"/> already exists in the client.
        /// Must not be <c>null</c>.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="machineName"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="serverClass"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="itemDescriptor"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="groupParameters"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="OpcException">Subscribing to the item raised an exception.</exception>
        /// <returns>
        /// Object representing the item value.
        /// </returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));

            // -1 means wait without a time limit.
            return WaitForItemValue(client, machineName, serverClass, itemDescriptor, groupParameters, -1);
        }

        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="machineName">Must not be <c>null</c>.</param>
        /// <param name="serverClass">Must not be <c>null</c>.</param>
        /// <param name="itemDescriptor">Must not be <c>null</c>.</param>
        /// <param name="groupParameters">
        /// Group parameters. Note that this method always creates a new group, even if one which equals
        /// the <paramref name="groupParameters"/> already exists in the client.
        /// Must not be <c>null</c>.
        /// </param>
        /// <param name="millisecondsTimeout">
        /// Timeout in milliseconds, or -1 to wait indefinitely in a thread-compatible way.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="machineName"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="serverClass"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="itemDescriptor"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="groupParameters"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="millisecondsTimeout"/> is neither -1 nor equivalent to a non-negative number of less
        /// than or equal to Int32.MaxValue.
        /// </exception>
        /// <exception cref="OpcException">Subscribing to the item raised an exception.</exception>
        /// <returns>
        /// Object representing the item value.
        /// </returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public static object WaitForItemValue([NotNull] this IEasyDAClient client,
            [NotNull] [ValueDomain(typeof(MachineNameValueDomain))] string machineName,
            [NotNull] string serverClass, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters, int millisecondsTimeout)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(machineName, nameof(machineName));
            Always.RequiresNotNull(serverClass, nameof(serverClass));
            Always.RequiresNotNull(itemDescriptor, nameof(itemDescriptor));
            Always.RequiresNotNull(groupParameters, nameof(groupParameters));
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(
                millisecondsTimeout), nameof(millisecondsTimeout));

            // The machine name and server class together identify the server, and the call then
            // continues through the descriptor overloads.
            return WaitForItemValue(client, new ServerDescriptor(machineName, serverClass),
                itemDescriptor, groupParameters, millisecondsTimeout);
        }

        #endregion

        #region Items - Multiple subscription shortcuts

        /// <overloads>
        /// <summary>
        /// Waits for many items, each on a specified OPC-DA server, to emit corresponding event.
        /// </summary>
        /// <remarks>
        /// This method subscribes all the items at once (<see cref="EasyDAClient.SubscribeMultipleItems"/>)
        /// and waits for each one to emit an event that satisfies corresponding exit
        /// criterium. Once all the items report proper value, the subscriptions are removed
        /// and method returns a list of <see cref="ValueResult"/> objects. If any of the
        /// item subscriptions return exception code (which might include value quality issues),
        /// "wait" condition is satisfied as well and after the subscriptions are removed
        /// an exception is thrown corresponding to the first such item.
        /// </remarks>
        /// </overloads>
        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="argumentsAndExitPredicateList">Must not be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="argumentsAndExitPredicateList"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="OpcException">Subscribing to items or waiting for exit predicate caused an exception.</exception>
        /// <returns>Read item results in the same order as the items were returned.</returns>
        [ElementsNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static DAVtqResult[] WaitForMultipleItems([NotNull] this IEasyDAClient client,
            [NotNull] IReadOnlyList<(
            DAItemGroupArguments Arguments,
            Func<DAVtqResult, bool> ExitPredicate)> argumentsAndExitPredicateList)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(argumentsAndExitPredicateList, nameof(argumentsAndExitPredicateList));

            // -1 means wait with no time limit. This overload can therefore block forever if some
            // item never satisfies its predicate.
            return client.WaitForMultipleItems(argumentsAndExitPredicateList, -1);
        }

        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="argumentsAndExitPredicateList">Must not be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="argumentsAndExitPredicateList"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="OpcException">Subscribing to items or waiting for exit predicate caused an exception.</exception>
        /// <returns>Read item results in the same order as the items were returned.</returns>
        [ElementsNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static DAVtqResult[] WaitForMultipleItems([NotNull] this IEasyDAClient client,
            [NotNull] IReadOnlyList<(
            DAItemGroupArguments Arguments,
            Func<EasyDAItemChangedEventArgs, bool> ExitPredicate)> argumentsAndExitPredicateList)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(argumentsAndExitPredicateList, nameof(argumentsAndExitPredicateList));

            // -1 means wait with no time limit, the same as in the DAVtqResult overload.
            return client.WaitForMultipleItems(argumentsAndExitPredicateList, -1);
        }
        
        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="argumentsAndExitPredicateList">Must not be <c>null</c>.</param>
        /// <param name="millisecondsTimeout">
        /// Timeout in milliseconds, or -1 to wait indefinitely in a thread-compatible way. The <paramref name="millisecondsTimeout"/> parameter
        /// is applied jointly for all items. In other words, the overall timeout for the whole operation cannot exceed the
        /// <paramref name="millisecondsTimeout"/> timeout value.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="argumentsAndExitPredicateList"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="OpcException">Subscribing to items or waiting for exit predicate caused an exception.</exception>
        /// <returns>Read item results in the same order as the items were returned.</returns>
        [ElementsNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static DAVtqResult[] WaitForMultipleItems([NotNull] this IEasyDAClient client,
            [NotNull] IReadOnlyList<(
            DAItemGroupArguments Arguments,
            Func<DAVtqResult, bool> ExitPredicate)> argumentsAndExitPredicateList,
            int millisecondsTimeout)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(argumentsAndExitPredicateList, nameof(argumentsAndExitPredicateList));
            // Null tuple members are rejected up front, before the predicates are wrapped in
            // lambdas. Otherwise a null predicate would only fail later, inside an event callback.
            Always.Requires<ArgumentNullException>(
                argumentsAndExitPredicateList.All(tuple => tuple.Arguments != null),
                "argumentsAndExitPredicateList[].Arguments");
            Always.Requires<ArgumentNullException>(
                argumentsAndExitPredicateList.All(tuple => tuple.ExitPredicate != null),
                "argumentsAndExitPredicateList[].ExitPredicate");
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(
                millisecondsTimeout), nameof(millisecondsTimeout));

            // Each DAVtqResult predicate is wrapped to take EasyDAItemChangedEventArgs, which this
            // call passes straight to the DAVtqResult predicate. This reuses the single
            // implementation below. ToList materializes the list, because the target overload
            // needs an IReadOnlyList.
            return client.WaitForMultipleItems(argumentsAndExitPredicateList
                .Select(tuple => (tuple.Arguments, (Func<EasyDAItemChangedEventArgs, bool>)(args => tuple.ExitPredicate(args))))
                .ToList(), millisecondsTimeout);
        }

        /// <remarks>
        /// This operation is a synchronous operation, but it can be waited asynchronously, as an asynchronous operation,
        /// or as a &quot;background&quot; operation with progress reported.
        /// </remarks>
        /// <param name="client">Object this method is an extension method for.</param>
        /// <param name="argumentsAndExitPredicateList">Must not be <c>null</c>.</param>
        /// <param name="millisecondsTimeout">
        /// Timeout in milliseconds, or -1 to wait indefinitely in a thread-compatible way. The <paramref name="millisecondsTimeout"/> parameter
        /// is applied jointly for all items. In other words, the overall timeout for the whole operation cannot exceed the
        /// <paramref name="millisecondsTimeout"/> timeout value.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="client"/> is <c>null</c>.</para>
        /// <para>-or-</para>
        /// <para><paramref name="argumentsAndExitPredicateList"/> is <c>null</c>.</para>
        /// </exception>
        /// <exception cref="OpcException">Subscribing to items or waiting for exit predicate caused an exception.</exception>
        /// <returns>Read item results in the same order as the items were returned.</returns>
        [ElementsNotNull]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static DAVtqResult[] WaitForMultipleItems([NotNull] this IEasyDAClient client,
            [NotNull] IReadOnlyList<(
            DAItemGroupArguments Arguments,
            Func<EasyDAItemChangedEventArgs, bool> ExitPredicate)> argumentsAndExitPredicateList,
            int millisecondsTimeout)
        {
            Always.RequiresNotNull(client, nameof(client));
            Always.RequiresNotNull(argumentsAndExitPredicateList, nameof(argumentsAndExitPredicateList));
            // The timeout is validated before anything is subscribed, so an invalid value never
            // leaves subscriptions behind.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(
                millisecondsTimeout), nameof(millisecondsTimeout));

            // An empty list returns a shared empty array at once, so nothing is subscribed and no
            // wait happens. That also keeps WaitAllBetter from being handed a zero-length handle
            // array.
            int count = argumentsAndExitPredicateList.Count;
            if (count == 0)
            {
                // Empty list/array etc.
                return Array.Empty<DAVtqResult>();
            }

            var waitHandles = new WaitHandle[count];
            var itemSubscriptionsArguments = new EasyDAItemSubscriptionArguments[count];
            var itemChangedEventArgsList = new EasyDAItemChangedEventArgs[count];
            for (var i = 0; i < count; i++)
            {
                var tuple = argumentsAndExitPredicateList[i];
                var arguments = tuple.Arguments;
                var exitPredicate = tuple.ExitPredicate;
                // The elements are checked again here, because this overload can be called
                // directly without the checks the DAVtqResult overload performs. Any failure
                // happens before anything is subscribed.
                Always.RequiresNotNull(arguments, "argumentsAndExitPredicateList[].Arguments");
                Always.RequiresNotNull(exitPredicate, "argumentsAndExitPredicateList[].ExitPredicate");
                // Each item gets a manual-reset event, so once signalled it stays signalled. An
                // item that met its condition before the wait started, or while other items were
                // still pending, is not lost to the wait.
                var waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
                // The index is copied into a local for each iteration, so every handler writes
                // only to its own slot in itemChangedEventArgsList and sets only its own wait
                // handle.
                var iClosure = i;
                var eventHandler = new EasyDAItemChangedEventHandler((sender, args) =>
                {
                    // Only the first notification that satisfies the exit predicate is kept. Later
                    // changes for the same item skip the predicate entirely, so the recorded args
                    // and the signalled handle always describe the same event.
                    if (itemChangedEventArgsList[iClosure] == null)
                    {
                        // The predicate decides when an item counts as done. Notifications that
                        // fail it are ignored and the item keeps waiting. If the predicate throws,
                        // the exception surfaces inside the client's callback and not from this
                        // method.
                        if (exitPredicate(args))
                        {
                            // The args are stored before the handle is set, so the slot is already
                            // filled by the time the waiting thread wakes and reads it.
                            itemChangedEventArgsList[iClosure] = args;
                            waitHandle.Set();
                        }
                    }
                });
                // The callback is attached to each item's own subscription arguments. Each item
                // therefore routes only to its own handler, even when several entries name the
                // same server and item.
                var itemSubscriptionArguments = new EasyDAItemSubscriptionArguments(arguments) {Callback = eventHandler};
                itemSubscriptionsArguments[i] = itemSubscriptionArguments;
                waitHandles[i] = waitHandle;
            }

            // All items are subscribed in one bulk call, and the returned ids line up with
            // itemSubscriptionsArguments. If the subscribe call throws, nothing below runs and no
            // unsubscribe is attempted.
            var subscriptionIds = client.SubscribeMultipleItems(itemSubscriptionsArguments);
            try
            {
                // A single timeout covers the whole group rather than each item, so with 3 items
                // and 1000 ms the entire wait ends after at most about 1000 ms. A timeout does not
                // throw here; items still unsignalled are detected below by their empty slots.
                WaitHandleUtilities.WaitAllBetter(waitHandles, millisecondsTimeout);
            }
            finally
            {
                // Unsubscribing sits in finally, so subscriptions are removed even when the wait
                // throws. Once this returns, the handlers should not fill any further slots, so
                // the conversion below works from a stable snapshot.
                client.UnsubscribeMultipleItems(subscriptionIds);
            }

            // Convert to the output object
            var result = new DAVtqResult[count];
            for (var i = 0; i < count; i++)
            {
                // A slot is still null when the item never met its exit predicate within the
                // timeout.
                var eventArgs = itemChangedEventArgsList[i];
                // The caller's State from the item arguments is carried into the timeout result,
                // so callers can match failed entries back to their inputs.
                var state = argumentsAndExitPredicateList[i].Arguments.State;
                // Results keep the order of the input list. Items that timed out get a
                // TimeoutException result rather than an exception being thrown, so completed
                // items are still returned. For example, with a 500 ms timeout and 2 items, the
                // message names 500 milliseconds and 2 items, with the total count given even if
                // only one item timed out.
                result[i] = eventArgs ??
                    new DAVtqResult(state, new TimeoutException(string.Format(
                    "Timeout waiting {0} milliseconds for {1} OPC-DA item(s).", TimeoutUtilities.TimeoutToString(millisecondsTimeout), count)));
            }

            return result;
        }

        #endregion

        #endregion
    }
}
