using System;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// Extension methods for the impure PubSub interface, <see cref="IEasyUASubscriber"/> (part PubSub).
    /// </summary>
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    public static class IEasyUASubscriberExtension
    {
        /// <summary>
        /// Changes an existing DataSet subscription that was created via <c>SubscribeDataSet</c> or <c>SubscribeDataSetField</c> methods.
        /// </summary>
        /// <param name="subscriber"></param>
        /// <param name="dataSetHandle">Dataset subscription handle previously returned by <c>SubscribeDataSet</c> or <c>SubscribeDataSetField</c> methods.</param>
        /// <param name="subscribeDataSetFilter">New subscribe filter.</param>
        /// <exception cref="ArgumentException">Invalid handle.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void ChangeDataSetSubscription(
            [NotNull] this IEasyUASubscriber subscriber, int dataSetHandle, [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));
            var readArguments = subscriber.GetSubscribeDataSetArguments(dataSetHandle);
            var dataSetSubscriptionChangeArguments = new EasyUADataSetSubscriptionChangeArguments(
                dataSetHandle, subscribeDataSetFilter, readArguments.DataSetSubscriptionDescriptor.DataSetMetaData);
            subscriber.ChangeDataSetSubscription(dataSetSubscriptionChangeArguments);
        }

        /// <summary>
        /// Either waits for a DataSet message to be received, or till timeout occurs.
        /// </summary>
        /// <param name="subscriber"></param>
        /// <param name="millisecondsTimeout">Maximum time to wait, in milliseconds, or -1 for infinite wait.</param>
        /// <remarks>
        /// Please see comments at <see cref="IEasyUASubscriber.PullDataSetMessage"/> for a complete description of usage.
        /// </remarks>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static EasyUADataSetMessageEventArgs PullDataSetMessage(
            [NotNull] this IEasyUASubscriber subscriber,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.Requires<ArgumentOutOfRangeException>(
                TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            var dataSetMessageEventArgss = subscriber.PullMultipleDataSetMessages(1, millisecondsTimeout);
            return dataSetMessageEventArgss?[0];
        }

        /// <summary>
        /// Either waits for a Resolver access to be received, or till timeout occurs.
        /// </summary>
        /// <param name="subscriber"></param>
        /// <param name="millisecondsTimeout">Maximum time to wait, in milliseconds, or -1 for infinite wait.</param>
        /// <remarks>
        /// Please see comments at <see cref="IEasyUASubscriber.PullResolverAccess"/> for a complete description of usage.
        /// </remarks>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static EasyUAResolverAccessEventArgs PullResolverAccess(
            [NotNull] this IEasyUASubscriber subscriber,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.Requires<ArgumentOutOfRangeException>(
                TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            var resolverAccessEventArgss = subscriber.PullMultipleResolverAccesses(1, millisecondsTimeout);
            return resolverAccessEventArgss?[0];
        }

        /// <summary>
        /// Either waits for a Subscription Resolved notification to be received, or till timeout occurs.
        /// </summary>
        /// <param name="subscriber"></param>
        /// <param name="millisecondsTimeout">Maximum time to wait, in milliseconds, or -1 for infinite wait.</param>
        /// <remarks>
        /// Please see comments at <see cref="IEasyUASubscriber.PullSubscriptionResolved"/> for a complete description of usage.
        /// </remarks>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static EasyUASubscriptionResolvedEventArgs PullSubscriptionResolved(
            [NotNull] this IEasyUASubscriber subscriber,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.Requires<ArgumentOutOfRangeException>(
                TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            var subscriptionResolvedEventArgss = subscriber.PullMultipleSubscriptionResolvedNotifications(1, millisecondsTimeout);
            return subscriptionResolvedEventArgss?[0];
        }

        /// <summary>
        /// Changes an existing DataSetField subscription that was created via <c>SubscribeDataSet</c> or <c>SubscribeDataSetField</c> methods.
        /// </summary>
        /// <param name="subscriber"></param>
        /// <param name="dataSetSubscriptionChangeArguments">Arguments for the change.</param>
        /// <exception cref="ArgumentException">Invalid handle.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void ChangeDataSetFieldSubscription(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(dataSetSubscriptionChangeArguments, nameof(dataSetSubscriptionChangeArguments));

            subscriber.ChangeDataSetSubscription(dataSetSubscriptionChangeArguments);
        }

        /// <summary>
        /// Changes an existing DataSetField subscription that was created via <c>SubscribeDataSet</c> or <c>SubscribeDataSetField</c> methods.
        /// </summary>
        /// <param name="subscriber"></param>
        /// <param name="fieldHandle">Dataset field subscription handle previously returned by <c>SubscribeDataSet</c> or <c>SubscribeDataSetField</c> methods.</param>
        /// <param name="subscribeDataSetFilter">New subscribe filter.</param>
        /// <exception cref="ArgumentException">Invalid handle.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void ChangeDataSetFieldSubscription(
            [NotNull] this IEasyUASubscriber subscriber, int fieldHandle, [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));

            var readArguments = subscriber.GetSubscribeDataSetFieldArguments(fieldHandle);
            var dataSetSubscriptionChangeArguments = new EasyUADataSetSubscriptionChangeArguments(
                fieldHandle, subscribeDataSetFilter, readArguments.DataSetSubscriptionDescriptor.DataSetMetaData);
            ChangeDataSetFieldSubscription(subscriber, dataSetSubscriptionChangeArguments);
        }

        /// <summary>
        /// Retrieves arguments for a field subscription previously created via <c>SubscribeDataSetField</c>.
        /// </summary>
        /// <param name="subscriber"></param>
        /// <param name="fieldHandle">Dataset field subscription handle previously returned by <c>SubscribeDataSetField</c>.</param>
        [NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static EasyUASubscribeDataSetFieldArguments GetSubscribeDataSetFieldArguments(
            [NotNull] this IEasyUASubscriber subscriber, int fieldHandle)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));

            return (EasyUASubscribeDataSetFieldArguments)subscriber.GetSubscribeDataSetArguments(fieldHandle).State;
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet field values.
        /// </summary>
        /// <returns>Dataset field subscription handle.</returns>
        /// <param name="subscriber"></param>
        /// <param name="subscribeDataSetFieldArguments">Parameters for the function.</param>
        /// <remarks>
        /// This method is used to subscribe to a DataSetField item, using filtering criteria
        /// specified in the function arguments. The filtering criteria are applied by the subscriber
        /// impure interface, but the underlying OPC UA PubSub calls may be optimized to apply some of
        /// the matching conditions on the OPC UA server.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSetField(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] EasyUASubscribeDataSetFieldArguments subscribeDataSetFieldArguments)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(subscribeDataSetFieldArguments, nameof(subscribeDataSetFieldArguments));

            var dataSetArguments = new EasyUASubscribeDataSetArguments(
                (sender, dataSetMessageEventArgs) =>
                {
                    var fieldMessageEventArgs = new EasyUADataSetFieldMessageEventArgs(
                        dataSetMessageEventArgs, subscribeDataSetFieldArguments, null);

                    var dataSetData = dataSetMessageEventArgs.DataSetData;
                    if (dataSetData is not null)
                    {
                        var dataSetFieldDescriptor = subscribeDataSetFieldArguments.DataSetFieldDescriptor;
                        if (dataSetFieldDescriptor.HasDataSetFieldId && dataSetData.FieldDataDictionaryById is not null)
                        {
                            var dataSetFieldId = dataSetFieldDescriptor.DataSetFieldId;
                            if (dataSetData.FieldDataDictionaryById.TryGetValue(dataSetFieldId, out var fieldData))
                                fieldMessageEventArgs.FieldData = fieldData;
                            else
                                fieldMessageEventArgs.Exception = new CustomException(
                                    $"Dataset field Id '{dataSetFieldId}' not found in the dataset data - {dataSetData}.")
                                        .SetErrorId("BriviNex.{E95F9D49}");
                        }
                        else
                        {
                            var dataSetFieldName = dataSetFieldDescriptor.Name;
                            if (dataSetData.FieldDataDictionary.TryGetValue(dataSetFieldName, out var fieldData))
                                fieldMessageEventArgs.FieldData = fieldData;
                            else
                                fieldMessageEventArgs.Exception = new CustomException(
                                    $"Dataset field name \"{dataSetFieldName}\" not found in the dataset data - {dataSetData}.")
                                        .SetErrorId("BriviNex.{BE89AE12}");
                        }

                    }

                    subscribeDataSetFieldArguments.Callback(sender, fieldMessageEventArgs);

                }, subscribeDataSetFieldArguments, subscribeDataSetFieldArguments.DataSetSubscriptionDescriptor);

            var result = subscriber.SubscribeDataSet(dataSetArguments);
            return result;
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet field values.
        /// </summary>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="subscriber"></param>
        /// <param name="pubSubConnectionDescriptor">Name description of the PubSub connection from where to get the OPC UA dataset data.</param>
        /// <param name="subscribeDataSetFilter">Filter to be used when looking for messages.</param>
        /// <param name="dataSetFieldDescriptor">Definition of the DataSet field.</param>
        /// <param name="callback">A callback function.</param>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSetField(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor,
            [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter,
            [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor, [NotNull] EasyUADataSetFieldMessageEventHandler callback)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
            Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));
            Always.RequiresNotNull(dataSetFieldDescriptor, nameof(dataSetFieldDescriptor));
            Always.RequiresNotNull(callback, nameof(callback));

            var subscribeDataSetArguments = new EasyUASubscribeDataSetFieldArguments(
                callback, new UASubscribeDataSetArguments(pubSubConnectionDescriptor, subscribeDataSetFilter), dataSetFieldDescriptor);
            var result = SubscribeDataSetField(subscriber, subscribeDataSetArguments);
            return result;
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet field values.
        /// </summary>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="subscriber"></param>
        /// <param name="pubSubResolverDescriptor"></param>
        /// <param name="pubSubConnectionDescriptor">Name description of the PubSub connection from where to get the OPC UA dataset data.</param>
        /// <param name="subscribeDataSetFilter">Filter to be used when looking for messages.</param>
        /// <param name="dataSetFieldDescriptor">Definition of the DataSet field.</param>
        /// <param name="callback">A callback function.</param>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSetField(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UAPubSubResolverDescriptor pubSubResolverDescriptor,
            [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor,
            [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter,
            [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor, [NotNull] EasyUADataSetFieldMessageEventHandler callback)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(pubSubResolverDescriptor, nameof(pubSubResolverDescriptor));
            Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
            Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));
            Always.RequiresNotNull(dataSetFieldDescriptor, nameof(dataSetFieldDescriptor));
            Always.RequiresNotNull(callback, nameof(callback));

            var subscribeDataSetArguments = new EasyUASubscribeDataSetFieldArguments(
                callback, new UASubscribeDataSetArguments(pubSubResolverDescriptor, pubSubConnectionDescriptor, subscribeDataSetFilter), dataSetFieldDescriptor);
            var result = SubscribeDataSetField(subscriber, subscribeDataSetArguments);
            return result;
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet field values.
        /// </summary>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="subscriber"></param>
        /// <param name="subscribeDataSetArguments">Dataset subscription arguments.</param>
        /// <param name="dataSetFieldDescriptor">Definition of the DataSet field.</param>
        /// <param name="callback">A callback function.</param>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSetField(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments,
            [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor, [NotNull] EasyUADataSetFieldMessageEventHandler callback)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));
            Always.RequiresNotNull(dataSetFieldDescriptor, nameof(dataSetFieldDescriptor));
            Always.RequiresNotNull(callback, nameof(callback));

            var subscribeDataSetFieldArguments = new EasyUASubscribeDataSetFieldArguments(
                callback, subscribeDataSetArguments, dataSetFieldDescriptor);
            var result = SubscribeDataSetField(subscriber, subscribeDataSetFieldArguments);
            return result;
        }

        /// <summary>
        /// Cancels a field subscription previously created via <c>SubscribeDataSetField</c>.
        /// </summary>
        /// <param name="subscriber"></param>
        /// <param name="fieldHandle">Dataset field subscription handle previously returned by <c>SubscribeDataSetField</c>.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void UnsubscribeDataSetField([NotNull] this IEasyUASubscriber subscriber, int fieldHandle)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));

            subscriber.UnsubscribeDataSet(fieldHandle);
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet messages.
        /// </summary>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="subscriber"></param>
        /// <param name="pubSubConnectionDescriptor">Name description of the PubSub connection from where to get the OPC UA dataset data.</param>
        /// <remarks>
        /// This method is used to subscribe to DataSets, in a way defined by <paramref name="pubSubConnectionDescriptor"/>. It uses filtering criteria
        /// specified in the function arguments. The filtering criteria are applied by the subscriber
        /// impure interface, but the underlying OPC UA PubSub calls may be optimized to apply some of
        /// the matching conditions on the OPC UA server.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSet(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));

            return subscriber.SubscribeDataSet(pubSubConnectionDescriptor, callback: null);
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet messages.
        /// </summary>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="subscriber"></param>
        /// <param name="pubSubConnectionDescriptor">Name description of the PubSub connection from where to get the OPC UA dataset data.</param>
        /// <param name="callback">A callback function.</param>
        /// <remarks>
        /// This method is used to subscribe to DataSets, in a way defined by <paramref name="pubSubConnectionDescriptor"/>. It uses filtering criteria
        /// specified in the function arguments. The filtering criteria are applied by the subscriber
        /// impure interface, but the underlying OPC UA PubSub calls may be optimized to apply some of
        /// the matching conditions on the OPC UA server.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSet(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor,
            [CanBeNull] EasyUADataSetMessageEventHandler callback)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));

            return subscriber.SubscribeDataSet(pubSubConnectionDescriptor, UASubscribeDataSetFilter.Default, callback);
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet messages.
        /// </summary>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="subscriber"></param>
        /// <param name="pubSubConnectionDescriptor">Name description of the PubSub connection from where to get the OPC UA dataset data.</param>
        /// <param name="subscribeDataSetFilter">Filter to be used when looking for messages.</param>
        /// <remarks>
        /// This method is used to subscribe to DataSets, in a way defined by <paramref name="pubSubConnectionDescriptor"/>. It uses filtering criteria
        /// specified in the function arguments. The filtering criteria are applied by the subscriber
        /// impure interface, but the underlying OPC UA PubSub calls may be optimized to apply some of
        /// the matching conditions on the OPC UA server.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSet(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor,
            [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
            Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));

            return subscriber.SubscribeDataSet(pubSubConnectionDescriptor, subscribeDataSetFilter, callback: null);
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet messages.
        /// </summary>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="subscriber"></param>
        /// <param name="pubSubConnectionDescriptor">Name description of the PubSub connection from where to get the OPC UA dataset data.</param>
        /// <param name="subscribeDataSetFilter">Filter to be used when looking for messages.</param>
        /// <param name="callback">A callback function.</param>
        /// <remarks>
        /// This method is used to subscribe to DataSets, in a way defined by <paramref name="pubSubConnectionDescriptor"/>. It uses filtering criteria
        /// specified in the function arguments. The filtering criteria are applied by the subscriber
        /// impure interface, but the underlying OPC UA PubSub calls may be optimized to apply some of
        /// the matching conditions on the OPC UA server.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSet(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor,
            [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter,
            [CanBeNull] EasyUADataSetMessageEventHandler callback)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
            Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));

            var subscribeDataSetArguments = new EasyUASubscribeDataSetArguments(
                pubSubConnectionDescriptor, subscribeDataSetFilter) { Callback = callback };
            var result = subscriber.SubscribeDataSet(subscribeDataSetArguments);
            return result;
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet messages.
        /// </summary>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="subscriber"></param>
        /// <param name="pubSubConnectionDescriptor">Name description of the PubSub connection from where to get the OPC UA dataset data.</param>
        /// <param name="subscribeDataSetFilter">Filter to be used when looking for messages.</param>
        /// <param name="dataSetMetaData">Dataset metadata to used during subscription. This needs to be provided when subscribing to queues, which do not
        /// include the metadata in the messages themselves.</param>
        /// <remarks>
        /// This method is used to subscribe to DataSets, in a way defined by <paramref name="pubSubConnectionDescriptor"/>. It uses filtering criteria
        /// specified in the function arguments. The filtering criteria are applied by the subscriber
        /// impure interface, but the underlying OPC UA PubSub calls may be optimized to apply some of
        /// the matching conditions on the OPC UA server.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSet(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor,
            [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter,
            [NotNull] UADataSetMetaData dataSetMetaData)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
            Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));
            Always.RequiresNotNull(dataSetMetaData, nameof(dataSetMetaData));

            return subscriber.SubscribeDataSet(pubSubConnectionDescriptor, subscribeDataSetFilter, dataSetMetaData, callback: null);
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet messages.
        /// </summary>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="subscriber"></param>
        /// <param name="pubSubConnectionDescriptor">Name description of the PubSub connection from where to get the OPC UA dataset data.</param>
        /// <param name="subscribeDataSetFilter">Filter to be used when looking for messages.</param>
        /// <param name="dataSetMetaData">Dataset metadata to used during subscription. This needs to be provided when subscribing to queues, which do not
        /// include the metadata in the messages themselves.</param>
        /// <param name="callback">A callback function.</param>
        /// <remarks>
        /// This method is used to subscribe to DataSets, in a way defined by <paramref name="pubSubConnectionDescriptor"/>. It uses filtering criteria
        /// specified in the function arguments. The filtering criteria are applied by the subscriber
        /// impure interface, but the underlying OPC UA PubSub calls may be optimized to apply some of
        /// the matching conditions on the OPC UA server.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSet(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor,
            [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter,
            [NotNull] UADataSetMetaData dataSetMetaData,
            [CanBeNull] EasyUADataSetMessageEventHandler callback)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
            Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));
            Always.RequiresNotNull(dataSetMetaData, nameof(dataSetMetaData));

            var subscribeDataSetArguments = new EasyUASubscribeDataSetArguments(
                pubSubConnectionDescriptor, subscribeDataSetFilter, dataSetMetaData) { Callback = callback };
            var result = subscriber.SubscribeDataSet(subscribeDataSetArguments);
            return result;
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet messages.
        /// </summary>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="subscriber"></param>
        /// <param name="pubSubResolverDescriptor"></param>
        /// <param name="pubSubConnectionDescriptor">Name description of the PubSub connection from where to get the OPC UA dataset data.</param>
        /// <param name="subscribeDataSetFilter">Filter to be used when looking for messages.</param>
        /// <remarks>
        /// This method is used to subscribe to DataSets, in a way defined by <paramref name="pubSubConnectionDescriptor"/>. It uses filtering criteria
        /// specified in the function arguments. The filtering criteria are applied by the subscriber
        /// impure interface, but the underlying OPC UA PubSub calls may be optimized to apply some of
        /// the matching conditions on the OPC UA server.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSet(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UAPubSubResolverDescriptor pubSubResolverDescriptor,
            [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor,
            [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(pubSubResolverDescriptor, nameof(pubSubResolverDescriptor));
            Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
            Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));

            return subscriber.SubscribeDataSet(pubSubResolverDescriptor, pubSubConnectionDescriptor, subscribeDataSetFilter, callback: null);
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet messages.
        /// </summary>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="subscriber"></param>
        /// <param name="pubSubResolverDescriptor"></param>
        /// <param name="pubSubConnectionDescriptor">Name description of the PubSub connection from where to get the OPC UA dataset data.</param>
        /// <param name="subscribeDataSetFilter">Filter to be used when looking for messages.</param>
        /// <param name="callback">A callback function.</param>
        /// <remarks>
        /// This method is used to subscribe to DataSets, in a way defined by <paramref name="pubSubConnectionDescriptor"/>. It uses filtering criteria
        /// specified in the function arguments. The filtering criteria are applied by the subscriber
        /// impure interface, but the underlying OPC UA PubSub calls may be optimized to apply some of
        /// the matching conditions on the OPC UA server.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSet(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UAPubSubResolverDescriptor pubSubResolverDescriptor,
            [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor,
            [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter,
            [CanBeNull] EasyUADataSetMessageEventHandler callback)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(pubSubResolverDescriptor, nameof(pubSubResolverDescriptor));
            Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
            Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));

            var subscribeDataSetArguments = new EasyUASubscribeDataSetArguments(
                pubSubResolverDescriptor, pubSubConnectionDescriptor, subscribeDataSetFilter) { Callback = callback };
            var result = subscriber.SubscribeDataSet(subscribeDataSetArguments);
            return result;
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet messages (the simple contract first overload).
        /// </summary>
        /// <param name="subscriber"></param>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="dataSetSubscriptionDescriptor">Definition of the DataSet to subscribe to.</param>
        /// <remarks>
        /// This method is used to subscribe to a DataSet, in a way defined by <paramref name="dataSetSubscriptionDescriptor"/>.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSet(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor));

            return subscriber.SubscribeDataSet(dataSetSubscriptionDescriptor, callback: null);
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet messages (the simple contract first overload).
        /// </summary>
        /// <param name="subscriber"></param>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="dataSetSubscriptionDescriptor">Definition of the DataSet to subscribe to.</param>
        /// <param name="callback">A callback function.</param>
        /// <remarks>
        /// This method is used to subscribe to a DataSet, in a way defined by <paramref name="dataSetSubscriptionDescriptor"/>.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSet(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor,
            [CanBeNull] EasyUADataSetMessageEventHandler callback)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor));

            var subscribeDataSetArguments = new EasyUASubscribeDataSetArguments(dataSetSubscriptionDescriptor) { Callback = callback };
            var result = subscriber.SubscribeDataSet(subscribeDataSetArguments);
            return result;
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet messages (the simple contract first overload).
        /// </summary>
        /// <param name="subscriber"></param>
        /// <returns>Dataset subscription handle.</returns>
        /// <remarks>
        /// This method is used to subscribe to a DataSet, in a way defined by <paramref name="pubSubResolverDescriptor"/> and <paramref name="publishedDataSetName"/>.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSet(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UAPubSubResolverDescriptor pubSubResolverDescriptor, [NotNull] string publishedDataSetName)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(pubSubResolverDescriptor, nameof(pubSubResolverDescriptor));
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

            return subscriber.SubscribeDataSet(pubSubResolverDescriptor, publishedDataSetName, callback: null);
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet messages.
        /// </summary>
        /// <param name="subscriber"></param>
        /// <param name="pubSubResolverDescriptor"></param>
        /// <param name="publishedDataSetName">Published dataset name to subscribe to</param>
        /// <returns>Dataset subscription handle.</returns>
        /// <remarks>
        /// This method is used to subscribe to a DataSet, in a way defined by <paramref name="pubSubResolverDescriptor"/> and <paramref name="publishedDataSetName"/>.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber, [NotNull] UAPubSubResolverDescriptor pubSubResolverDescriptor,
            [NotNull] string publishedDataSetName, [CanBeNull] EasyUADataSetMessageEventHandler callback)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(pubSubResolverDescriptor, nameof(pubSubResolverDescriptor));
            Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

            var subscribeDataSetArguments = new EasyUASubscribeDataSetArguments(
                new UADataSetSubscriptionDescriptor(publishedDataSetName) { ResolverDescriptor = pubSubResolverDescriptor }) { Callback = callback };
            var result = subscriber.SubscribeDataSet(subscribeDataSetArguments);
            return result;
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet messages (the most complex contract).
        /// </summary>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="subscriber"></param>
        /// <param name="subscribeDataSetArguments">Dataset arguments.</param>
        /// <remarks>
        /// This method is used to subscribe to a DataSet, in a way defined by <paramref name="subscribeDataSetArguments"/>. Note that
        /// depending upon subscription arguments such as subscription offset
        /// it may not be possible or useful to use a callback, and in such scenario you need to use polling using <see cref="IEasyUASubscriber.PullDataSetMessage"/>.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSet(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));

            return subscriber.SubscribeDataSet(subscribeDataSetArguments, callback: null);
        }

        /// <summary>
        /// Subscribes to receive notifications about DataSet messages (the most complex contract).
        /// </summary>
        /// <returns>Dataset subscription handle.</returns>
        /// <param name="subscriber"></param>
        /// <param name="subscribeDataSetArguments">Dataset arguments.</param>
        /// <param name="callback">A callback function.</param>
        /// <remarks>
        /// This method is used to subscribe to a DataSet, in a way defined by <paramref name="subscribeDataSetArguments"/>.
        /// The notifications are asynchronous, i.e. they cause the <c>Notification</c>
        /// event to be fired.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeDataSet(
            [NotNull] this IEasyUASubscriber subscriber, [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments,
            [CanBeNull] EasyUADataSetMessageEventHandler callback)
        {
            Always.RequiresNotNull(subscriber, nameof(subscriber));
            Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));

            var subscribeDataSetArgumentsEx = new EasyUASubscribeDataSetArguments(callback, subscribeDataSetArguments);
            var result = subscriber.SubscribeDataSet(subscribeDataSetArgumentsEx);
            return result;
        }
    }
}
