using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Extensions
{
    ////**
    ////* This is the second part of extension class IEasyUASubscriberExtension.
    ////**
    /// <summary>
    /// Contains extension methods for the <see cref="IEasyUASubscriber"/> interface,
    /// part 2.
    /// </summary>
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    [ComVisible(false)]
    public static class IEasyUASubscriberExtension2
    {
        /// <summary>
        /// Tests the connection, by both resolving the PubSub connection and establishing actual
        /// communications.
        /// </summary>
        /// <param name="subscriber">
        /// Subscriber instance.
        /// </param>
        /// <param name="pubSubConnectionDescriptor">
        /// PubSub connection descriptor.
        /// </param>
        /// <param name="waitMilliseconds">
        /// Time to wait for data (in milliseconds).
        /// </param>
        /// <seealso cref="BriviNex.EasyOpc.UA.PubSub.Extensions.IEasyUASubscriberExtension2.TestConnectionAsync(IEasyUASubscriber,UAPubSubConnectionDescriptor,int)"/>
        /// <exception cref="UAException">An AlleRo Client operation has failed.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(TaskCanceledException))]
        [Throws(typeof(UAException))]
        public static void TestConnection([NotNull] this IEasyUASubscriber subscriber,
            [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor, [ValueLimits(0)] int waitMilliseconds)
        {
            // Contract
            Always.RequiresNotNull(subscriber, "subscriber");
            // The arguments are validated here, before the asynchronous overload runs, so argument
            // errors come out directly and not wrapped in an AggregateException.
            Always.RequiresNotNull(pubSubConnectionDescriptor, "pubSubConnectionDescriptor");
            // Zero is allowed and means no waiting: the wait returns at once and the subscription
            // is removed straight away.
            Always.Requires<ArgumentOutOfRangeException>(waitMilliseconds >= 0, "waitMilliseconds");

            try
            {
                // Blocking on the task makes failures arrive wrapped in an AggregateException,
                // which the catch below unwraps.
                TestConnectionAsync(subscriber, pubSubConnectionDescriptor, waitMilliseconds).Wait();
            }
            catch (AggregateException exception)
            {
                // Rethrowing the inner exception gives callers the UAException or
                // TaskCanceledException itself; its original stack trace is lost by this throw.
                throw exception.InnerException;
            }
        }

        /// <summary>
        /// Tests the connection, by both resolving the PubSub connection and establishing actual
        /// communications.
        /// </summary>
        /// <param name="subscriber">
        /// Subscriber instance.
        /// </param>
        /// <param name="subscribeDataSetArguments">
        /// Subscribe variable data set arguments.
        /// </param>
        /// <param name="waitMilliseconds">
        /// Time to wait for data (in milliseconds).
        /// </param>
        /// <seealso cref="BriviNex.EasyOpc.UA.PubSub.Extensions.IEasyUASubscriberExtension2.TestConnectionAsync(IEasyUASubscriber,UAPubSubConnectionDescriptor,int)"/>
        /// <exception cref="UAException">An AlleRo Client operation has failed.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(TaskCanceledException))]
        [Throws(typeof(UAException))]
        public static void TestConnection([NotNull] this IEasyUASubscriber subscriber,
            [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments, [ValueLimits(0)] int waitMilliseconds)
        {
            // Contract
            Always.RequiresNotNull(subscriber, "subscriber");
            Always.RequiresNotNull(subscribeDataSetArguments, "subscribeDataSetArguments");
            Always.Requires<ArgumentOutOfRangeException>(waitMilliseconds >= 0, "waitMilliseconds");

            try
            {
                // Same blocking wrapper as the descriptor overload, delegating to the
                // arguments-based asynchronous test.
                TestConnectionAsync(subscriber, subscribeDataSetArguments, waitMilliseconds).Wait();
            }
            catch (AggregateException exception)
            {
                // Unwrapped so the synchronous API throws the same exception types that the
                // asynchronous one faults with.
                throw exception.InnerException;
            }
        }

        /// <summary>
        /// Asynchronously tests the connection, by both resolving the PubSub connection and establishing actual
        /// communications.
        /// </summary>
        /// <param name="subscriber">
        /// Subscriber instance.
        /// </param>
        /// <param name="pubSubConnectionDescriptor">
        /// PubSub connection descriptor.
        /// </param>
        /// <param name="waitMilliseconds">
        /// Time to wait for data (in milliseconds).
        /// </param>
        /// <seealso cref="BriviNex.EasyOpc.UA.PubSub.Extensions.IEasyUASubscriberExtension2.TestConnection(IEasyUASubscriber,UAPubSubConnectionDescriptor,int)"/>
        /// <exception cref="UAException">An AlleRo Client operation has failed.</exception>
        [AsyncThrows(typeof(UAException))]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static Task TestConnectionAsync([NotNull] this IEasyUASubscriber subscriber,
            [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor, [ValueLimits(0)] int waitMilliseconds)
        {
            // Contract
            Always.RequiresNotNull(subscriber, "subscriber");
            Always.RequiresNotNull(pubSubConnectionDescriptor, "pubSubConnectionDescriptor");
            Always.Requires<ArgumentOutOfRangeException>(waitMilliseconds >= 0, "waitMilliseconds");

            // Create subscribe data set arguments from super-legacy arguments
            var dataSetSubscriptionDescriptor = new UADataSetSubscriptionDescriptor(pubSubConnectionDescriptor);
            // A descriptor alone is turned into full subscribe arguments, so both overloads share
            // one test path.
            return TestConnectionAsync(subscriber, new UASubscribeDataSetArguments(dataSetSubscriptionDescriptor), waitMilliseconds);
        }

        /// <summary>
        /// Asynchronously tests the connection, by both resolving the PubSub connection and establishing actual
        /// communications.
        /// </summary>
        /// <param name="subscriber">
        /// Subscriber instance.
        /// </param>
        /// <param name="subscribeDataSetArguments">
        /// Subscribe data set arguments.
        /// </param>
        /// <param name="waitMilliseconds">
        /// Time to wait for data (in milliseconds).
        /// </param>
        /// <seealso cref="BriviNex.EasyOpc.UA.PubSub.Extensions.IEasyUASubscriberExtension2.TestConnection(IEasyUASubscriber,UAPubSubConnectionDescriptor,int)"/>
        /// <exception cref="UAException">An AlleRo Client operation has failed.</exception>
        [AsyncThrows(typeof(UAException))]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static Task TestConnectionAsync([NotNull] this IEasyUASubscriber subscriber,
            [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments, [ValueLimits(0)] int waitMilliseconds)
        {
            // Contract
            Always.RequiresNotNull(subscriber, "subscriber");
            Always.RequiresNotNull(subscribeDataSetArguments, "subscribeDataSetArguments");
            // Negative waits are rejected here because the later WaitOne would treat -1 as an
            // infinite wait.
            Always.Requires<ArgumentOutOfRangeException>(waitMilliseconds >= 0, "waitMilliseconds");

            ////**
            ////* We are about to change these arguments - for our purposes - copy them first, and use the copy
            ////* instead.
            ////**
            var copiedSubscribeDataSetArguments = new UASubscribeDataSetArguments(subscribeDataSetArguments);

            ////**
            ////* Make sure the subscriber has broker transport parameters with a queue name. However, do not change an
            ////* existing queue name - we could be referring to an existing queue.
            ////**
            var subscriberCommunicationParameters = copiedSubscribeDataSetArguments.DataSetSubscriptionDescriptor.CommunicationParameters;
            // The caller's arguments were copied above, so filling in missing transport parameters
            // here never changes the object that was passed in.
            if (subscriberCommunicationParameters.BrokerDataSetReaderTransportParameters == null)
                subscriberCommunicationParameters.BrokerDataSetReaderTransportParameters = new UABrokerDataSetReaderTransportParameters();
            // A default queue name is only set when none is given; an existing name is kept
            // because it may refer to a queue that already exists.
            if (string.IsNullOrEmpty(subscriberCommunicationParameters.BrokerDataSetReaderTransportParameters.QueueName))
                subscriberCommunicationParameters.BrokerDataSetReaderTransportParameters.QueueName = "5E8C9FEC-370F-4B34-B196-CFD1821DB324";

            // Establish case -specific pre-conditions and initialization

            // initialize the only thing that will allow us to wait for the result
            var notificationWaitEvent = new ManualResetEvent(false);

            // Set up subscription
            Exception resultException = null;
            // The callback runs on the subscriber's notification thread; it records only the first
            // kind of outcome needed and wakes the waiting task.
            int dataSetHandle = subscriber.SubscribeDataSet(copiedSubscribeDataSetArguments,
                (_, args) =>
                    {
                        // Any notification, data or error, ends the wait; only an error is kept to
                        // be thrown later.
                        if (args.Exception != null)
                            resultException = args.Exception;
                        // Setting the event on every notification is harmless because a
                        // ManualResetEvent stays set once signalled.
                        notificationWaitEvent.Set();
                    });

            // Waiting happens inside Task.Run so the asynchronous method returns at once instead
            // of blocking the caller.
            return Task.Run(() =>
                {
                    // The return value is ignored: a timeout with no notification ends normally
                    // without an exception, so silence counts as success.
                    notificationWaitEvent.WaitOne(waitMilliseconds);

                    // Stop subscription
                    subscriber.UnsubscribeDataSet(dataSetHandle);

                    // Throw exception if any
                    // (The stack trace in the InnerException will most likely be cut somewhere in the middle of the event
                    // notification callback, but that should not be a problem because there is lots of information about
                    // the real origin, such as the SourceUri and NominalSourceUri in the exception itself.)
                    if (resultException != null)
                        throw UAException.Create(resultException);
                });
        }

        /// <summary>
        /// Tests the subscription and returns data.
        /// </summary>
        /// <param name="subscriber">
        /// Subscriber instance.
        /// </param>
        /// <param name="subscribeDataSetArguments">
        /// Subscribe data set arguments.
        /// </param>
        /// <param name="millisecondsTimeout">
        /// The number of milliseconds to wait.
        /// </param>
        /// <returns>
        /// Data read.
        /// </returns>
        /// <seealso cref="BriviNex.EasyOpc.UA.PubSub.Extensions.IEasyUASubscriberExtension2.TestSubscriptionAsync(IEasyUASubscriber,UASubscribeDataSetArguments,int)"/>
        /// <exception cref="UAException">An AlleRo Client operation has failed.</exception>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(TaskCanceledException))]
        [Throws(typeof(UAException))]
        public static UADataSetData TestSubscription([NotNull] this IEasyUASubscriber subscriber,
            [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments, [ValueLimits(0)] int millisecondsTimeout)
        {
            // Contract
            Always.RequiresNotNull(subscriber, "subscriber");
            // Checked here so a null argument throws directly and is not wrapped inside the task.
            Always.RequiresNotNull(subscribeDataSetArguments, "subscribeDataSetArguments");
            Always.Requires<ArgumentOutOfRangeException>(millisecondsTimeout >= 0, "millisecondsTimeout");

            try
            {
                // Reading Result blocks until the wait ends; a null result means the timeout
                // elapsed with no data and no error.
                return TestSubscriptionAsync(subscriber, subscribeDataSetArguments, millisecondsTimeout).Result;
            }
            catch (AggregateException exception)
            {
                // Unwraps the task's AggregateException so callers see the UAException directly.
                throw exception.InnerException;
            }
        }

        /// <summary>
        /// Asynchronously tests the subscription and returns data read.
        /// </summary>
        /// <param name="subscriber">
        /// Subscriber instance.
        /// </param>
        /// <param name="subscribeDataSetArguments">
        /// Subscribe data set arguments.
        /// </param>
        /// <param name="millisecondsTimeout">
        /// The number of milliseconds to wait.
        /// </param>
        /// <returns>
        /// Data.
        /// </returns>
        /// <seealso cref="BriviNex.EasyOpc.UA.PubSub.Extensions.IEasyUASubscriberExtension2.TestSubscription(IEasyUASubscriber,UASubscribeDataSetArguments,int)"/>
        /// <exception cref="UAException">An AlleRo Client operation has failed.</exception>
        [AsyncThrows(typeof(UAException))]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static Task<UADataSetData> TestSubscriptionAsync([NotNull] this IEasyUASubscriber subscriber,
            [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments, [ValueLimits(0)] int millisecondsTimeout)
        {
            // Contract
            Always.RequiresNotNull(subscriber, "subscriber");
            // The arguments are used as given, not copied, so no queue name is filled in for this
            // test.
            Always.RequiresNotNull(subscribeDataSetArguments, "subscribeDataSetArguments");
            Always.Requires<ArgumentOutOfRangeException>(millisecondsTimeout >= 0, "millisecondsTimeout");

            // Establish case -specific pre-conditions and initialization.
            Exception exception = null;
            // Signalled once by whichever comes first: data, a subscription error or a resolver
            // error.
            var doneWaitEvent = new ManualResetEvent(false);
            // Stays null when the wait times out, which the method returns as its result.
            UADataSetData dataSetData = null;

            // Local function rather than a lambda so the exact same delegate can be removed from
            // the event afterwards.
            void ResolverAccessHandler(object sender, EasyUAResolverAccessEventArgs args)
            {
                // Reference equality on the resolver descriptor filters out resolver accesses made
                // for other subscriptions on the same subscriber.
                if (args.ResolverDescriptor == subscribeDataSetArguments.DataSetSubscriptionDescriptor.ResolverDescriptor)
                {
                    // Successful resolver accesses are ignored; only failures end the test early.
                    if (args.Exception != null)
                    {
                        // The note is added to the innermost exception, so it appears where the
                        // root cause is reported.
                        args.Exception.GetBaseException().AddDetail("This error originated in the PubSub resolver.");

                        // Remember the exception...
                        exception = args.Exception;

                        // ... and signal done
                        doneWaitEvent.Set();
                    }
                }
            }

            // Set up an observer/handler for the resolver access event, so that we can get information about problems
            // in the resolver that may be needed for troubleshooting.
            subscriber.ResolverAccess += ResolverAccessHandler;

            // Set up subscription with event-handler.
            int dataSetHandle = subscriber.SubscribeDataSet(subscribeDataSetArguments, (_, args) =>
            {
                // Notifications with neither an exception nor data are ignored and the wait
                // continues.
                if (args.Exception == null)
                {
                    // Only the first data set is relevant, but a later notification before
                    // unsubscribing can overwrite it.
                    if (args.DataSetData != null)
                    {
                        // Remember the result...
                        dataSetData = args.DataSetData;
                        // ... and signal done
                        doneWaitEvent.Set();
                    }
                }
                else
                {
                    // Remember the exception...
                    exception = args.Exception;
                    // ... and signal done
                    doneWaitEvent.Set();
                }
            });

            // Cleanup runs after the wait whether it ended by signal or by timeout, so the handle
            // and handler are always released.
            return Task.Run(() =>
            {
                // With both an error and data possible, the error wins below even if data was also
                // recorded.
                doneWaitEvent.WaitOne(millisecondsTimeout);

                // Stop subscription
                subscriber.UnsubscribeDataSet(dataSetHandle);

                // Unregister resolver access event handler
                subscriber.ResolverAccess -= ResolverAccessHandler;

                // Throw exception if any
                // (The stack trace in the InnerException will most likely be cut somewhere in the middle of the event
                // notification callback, but that should not be a problem because there is lots of information about
                // the real origin, such as the SourceUri and NominalSourceUri in the exception itself.)
                if (exception != null)
                    throw UAException.Create(exception);

                // Null here means the timeout elapsed without any data or error arriving.
                return dataSetData;
            });
        }
    }
}
