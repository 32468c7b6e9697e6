using System;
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

namespace BriviNex.EasyOpc.UA.PubSub;

/// <summary>
/// Contains extension methods for <see cref="IEasyUASubscriber"/>.
/// </summary>
[PublicAPI, ComVisible(false)]
[ExceptionContractVerification(true), ExceptionContractAnnotation(true)]
public static class IEasyUASubscriberExtension
{
    /// <summary>
    /// Changes a subscription to the dataset.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="dataSetHandle">The dataset handle obtained from <see cref="IEasyUASubscriber.SubscribeDataSet(EasyUASubscribeDataSetArguments)"/>.</param>
    /// <param name="subscribeDataSetFilter">The filter to apply when subscribing.</param>
    /// <exception cref="ArgumentException">Invalid <paramref name="dataSetHandle"/>.</exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static void ChangeDataSetSubscription([NotNull] this IEasyUASubscriber subscriber, int dataSetHandle,
        [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));

        // This throws for an unknown handle before anything is changed. The existing arguments are
        // read only to carry their metadata over, so a change replaces the filter but keeps the
        // data set metadata.
        EasyUASubscribeDataSetArguments existingArguments = subscriber.GetSubscribeDataSetArguments(dataSetHandle);
        // The metadata comes from the descriptor of the original subscription. Metadata given at
        // subscribe time therefore survives a filter change.
        var changeArguments = new EasyUADataSetSubscriptionChangeArguments(dataSetHandle, subscribeDataSetFilter,
            existingArguments.DataSetSubscriptionDescriptor.DataSetMetaData);
        subscriber.ChangeDataSetSubscription(changeArguments);
    }

    #region // PullDataSetMessage

    /// <summary>
    /// Retrieves a available data set message from the event source,
    /// waiting until one is available.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="millisecondsTimeout">The time-out, in milliseconds; or -1 (<see cref="Timeout.Infinite"/>) to wait indefinitely.</param>
    /// <returns>Data set object; or null if time-out occurs.</returns>
    /// <remarks>
    /// <para>
    /// It is recommended that the client subscribes to the data set using a very large (or infinite) <i>publishingInterval</i>.
    /// This way, there will be no new notifications generated while the client is processing the current notification.
    /// </para>
    /// <para>
    /// There is no queuing provided for waiting calls; get it wrong, and you may get notifications out of order,
    /// or there just might be some missed.
    /// </para>
    /// </remarks>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static EasyUADataSetMessageEventArgs? PullDataSetMessage([NotNull] this IEasyUASubscriber subscriber,
        [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        // Only -1 or a non-negative number of milliseconds passes; other negative values throw
        // before any wait starts.
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // One item is pulled with the same timeout. A null array means the wait timed out.
        EasyUADataSetMessageEventArgs[]? eventArgs = subscriber.PullMultipleDataSetMessages(1, millisecondsTimeout);
        // A non-null result is taken to hold at least one item. Only the first one is returned,
        // since exactly one was asked for.
        return (eventArgs != null) ? eventArgs[0] : null;
    }

    #endregion

    #region // PullResolverAccess

    /// <summary>
    /// Retrieves a available resolver access from the event source,
    /// waiting until one is available.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="millisecondsTimeout">The time-out, in milliseconds; or -1 (<see cref="Timeout.Infinite"/>) to wait indefinitely.</param>
    /// <returns>Resolver access object; or null if time-out occurs.</returns>
    /// <remarks>
    /// <para>
    /// It is recommended that the client subscribes to the data set using a very large (or infinite) <i>publishingInterval</i>.
    /// This way, there will be no new notifications generated while the client is processing the current notification.
    /// </para>
    /// <para>
    /// There is no queuing provided for waiting calls; get it wrong, and you may get notifications out of order,
    /// or there just might be some missed.
    /// </para>
    /// </remarks>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static EasyUAResolverAccessEventArgs? PullResolverAccess([NotNull] this IEasyUASubscriber subscriber,
        [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        // Same timeout rule as PullDataSetMessage: -1 waits without limit, other negatives throw.
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // A null array signals a timeout, which this method passes on as a null return.
        EasyUAResolverAccessEventArgs[]? eventArgs = subscriber.PullMultipleResolverAccesses(1, millisecondsTimeout);
        // A non-null array is taken to hold the one requested item.
        return eventArgs is not null ? eventArgs[0] : null;
    }

    #endregion

    #region // PullSubscriptionResolved

    /// <summary>
    /// Retrieves a available subscription resolved from the event source,
    /// waiting until one is available.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="millisecondsTimeout">The time-out, in milliseconds; or -1 (<see cref="Timeout.Infinite"/>) to wait indefinitely.</param>
    /// <returns>Subscription resolved object; or null if time-out occurs.</returns>
    /// <remarks>
    /// <para>
    /// It is recommended that the client subscribes to the data set using a very large (or infinite) <i>publishingInterval</i>.
    /// This way, there will be no new notifications generated while the client is processing the current notification.
    /// </para>
    /// <para>
    /// There is no queuing provided for waiting calls; get it wrong, and you may get notifications out of order,
    /// or there just might be some missed.
    /// </para>
    /// </remarks>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static EasyUASubscriptionResolvedEventArgs? PullSubscriptionResolved([NotNull] this IEasyUASubscriber subscriber,
        [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        // Same timeout rule as the other pull helpers.
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
            nameof(millisecondsTimeout));

        // One notification is requested; a null array means none arrived within the timeout.
        EasyUASubscriptionResolvedEventArgs[]? eventArgs =
            subscriber.PullMultipleSubscriptionResolvedNotifications(1, millisecondsTimeout);
        // A non-null array is taken to hold the one requested notification.
        return eventArgs is not null ? eventArgs[0] : null;
    }

    #endregion

    #region // DataSetFieldSubscription methods

    /// <summary>
    /// Changes a subscription to the dataset field.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="dataSetSubscriptionChangeArguments">The arguments for changing the subscription.</param>
    /// <exception cref="ArgumentException">Invalid valud in the <paramref name="dataSetSubscriptionChangeArguments"/>.</exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static void ChangeDataSetFieldSubscription([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(dataSetSubscriptionChangeArguments, nameof(dataSetSubscriptionChangeArguments));

        // A field subscription is changed exactly like the data set subscription it is built on;
        // no field-specific work is done.
        subscriber.ChangeDataSetSubscription(dataSetSubscriptionChangeArguments);
    }

    /// <summary>
    /// Changes a subscription to the dataset field.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="fieldHandle">The field handle obtained from <see cref="SubscribeDataSetField(IEasyUASubscriber,EasyUASubscribeDataSetFieldArguments)"/>.</param>
    /// <param name="subscribeDataSetFilter">The filter to apply when subscribing.</param>
    /// <exception cref="ArgumentException">Invalid <paramref name="fieldHandle"/>.</exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static void ChangeDataSetFieldSubscription([NotNull] this IEasyUASubscriber subscriber, int fieldHandle,
        [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));

        // A field handle is a data set handle whose State holds the field arguments, so an unknown
        // handle or a plain data set handle fails here before any change is made.
        EasyUASubscribeDataSetFieldArguments existingFieldArguments = subscriber.GetSubscribeDataSetFieldArguments(fieldHandle);
        // Like the data set variant, only the filter is replaced; the metadata is taken from the
        // field's original subscription descriptor.
        var changeArguments = new EasyUADataSetSubscriptionChangeArguments(fieldHandle, subscribeDataSetFilter,
            existingFieldArguments.DataSetSubscriptionDescriptor.DataSetMetaData);
        // This goes through the arguments overload, which passes straight to the subscriber's
        // ChangeDataSetSubscription. It is the same operation as a data set change.
        subscriber.ChangeDataSetFieldSubscription(changeArguments);
    }

    /// <summary>
    /// Gets the arguments that were passed for subscribing to dataset field,
    /// identified by its handle.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="fieldHandle">The dataset field handle to get the arguments of.</param>
    /// <returns>The arguments.</returns>
    /// <exception cref="ArgumentException">Invalid handle.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="subscriber"/> is a null reference.</exception>
    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static EasyUASubscribeDataSetFieldArguments GetSubscribeDataSetFieldArguments([NotNull] this IEasyUASubscriber subscriber,
        int fieldHandle)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));

        // Only handles from SubscribeDataSetField hold field arguments in State. For a handle from
        // a plain data set subscription with some other State object, the cast throws
        // InvalidCastException. With a null State the cast yields null despite the non-null
        // annotation.
        return (EasyUASubscribeDataSetFieldArguments) subscriber.GetSubscribeDataSetArguments(fieldHandle).State!;
    }

    /// <summary>
    /// Subscribes to a dataset field.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="subscribeDataSetFieldArguments">Arguments for subscribing to the data set field.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    /// <remarks>
    /// Use <see cref="EasyUASubscribeDataSetFieldArguments"/> for the <paramref name="subscribeDataSetFieldArguments"/> parameter.
    /// Preferrably, use the methods available directly on the class to initialize the argument class;
    /// they are the only way to specify a descriptor string instead of
    /// the structured <see cref="UADataSetFieldDescriptor"/> object.
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSetField([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] EasyUASubscribeDataSetFieldArguments subscribeDataSetFieldArguments)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(subscribeDataSetFieldArguments, nameof(subscribeDataSetFieldArguments));

        // The field subscription is a data set subscription whose callback picks one field out of
        // each message. The field arguments go in as the state so
        // GetSubscribeDataSetFieldArguments can recover them from the handle, and the field's own
        // subscription descriptor picks which data set is subscribed.
        var subscribeDataSetArguments = new EasyUASubscribeDataSetArguments((sender, dataSetMessageEventArgs) =>
                {
                    // The event args are built before the lookup so the field callback runs for
                    // every data set message. When the message carries no data set data, both
                    // FieldData and Exception stay unset.
                    var fieldMessageEventArgs = new EasyUADataSetFieldMessageEventArgs(dataSetMessageEventArgs, subscribeDataSetFieldArguments, null);

                    UADataSetData dataSetData = dataSetMessageEventArgs.DataSetData!;
                    if (dataSetData is not null)
                    {
                        UADataSetFieldDescriptor dataSetFieldDescriptor = subscribeDataSetFieldArguments.DataSetFieldDescriptor;
                        // Lookup by Id is used only when the descriptor has an Id and the data
                        // carries an Id-keyed dictionary. In every other case, including an Id
                        // with no Id dictionary, the field is looked up by name.
                        if (dataSetFieldDescriptor.HasDataSetFieldId && dataSetData.FieldDataDictionaryById != null)
                        {
                            var dataSetFieldId = dataSetFieldDescriptor.DataSetFieldId;
                            if (dataSetData.FieldDataDictionaryById.TryGetValue(dataSetFieldId, out UADataSetFieldData fieldData))
                            {
                                fieldMessageEventArgs.FieldData = fieldData;
                            }
                            else
                            {
                                // A missing field is reported through the event args, not thrown,
                                // so the callback still runs and a message without the field does
                                // not end the subscription.
                                fieldMessageEventArgs.Exception = new CustomException(
                                        $"Dataset field Id '{dataSetFieldId}' not found in the dataset data - {dataSetData}.")
                                    .SetErrorId("BriviNex.{E95F9D49}");
                            }
                        }
                        else
                        {
                            // The name is assumed non-null on this path; a descriptor with neither
                            // a usable Id nor a name reaches the dictionary lookup with a null
                            // key.
                            string dataSetFieldName = dataSetFieldDescriptor.Name!;
                            if (dataSetData.FieldDataDictionary.TryGetValue(dataSetFieldName, out UADataSetFieldData fieldData))
                            {
                                fieldMessageEventArgs.FieldData = fieldData;
                            }
                            else
                            {
                                // Same as the Id case: a name not in the data is reported to the
                                // callback, and the data set data is put into the text to show
                                // which fields were present.
                                fieldMessageEventArgs.Exception = new CustomException(
                                        $"Dataset field name \"{dataSetFieldName}\" not found in the dataset data - {dataSetData}.")
                                    .SetErrorId("BriviNex.{BE89AE12}");
                            }
                        }
                    }
                    
                    // Runs once per received data set message, whether the field was found,
                    // missing, or there was no data at all. A callback must check Exception before
                    // reading FieldData.
                    subscribeDataSetFieldArguments.Callback.Invoke(sender, fieldMessageEventArgs);
                },
            subscribeDataSetFieldArguments, subscribeDataSetFieldArguments.DataSetSubscriptionDescriptor);
        // The handle returned is a data set handle. Field handles and data set handles share one
        // space, which is why the field methods below pass a field handle straight to the data set
        // methods.
        return subscriber.SubscribeDataSet(subscribeDataSetArguments);
    }

    /// <overloads>
    /// <summary>
    /// Subscribes to a dataset field.
    /// </summary>
    /// </overloads>
    /// <summary>
    /// Subscribes to a dataset field on the specified PubSub connection.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="pubSubConnectionDescriptor">The PubSub connection descriptor.</param>
    /// <param name="subscribeDataSetFilter">The filter to apply when subscribing.</param>
    /// <param name="dataSetFieldDescriptor">The dataset field descriptor.</param>
    /// <param name="callback">The callback to register.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    /// <exception cref="ArgumentNullException"><b>pubSubConnectionDescriptor</b> is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSetField([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor,
        [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter, [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor,
        [NotNull] EasyUADataSetFieldMessageEventHandler callback)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
        Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));
        Always.RequiresNotNull(dataSetFieldDescriptor, nameof(dataSetFieldDescriptor));
        Always.RequiresNotNull(callback, nameof(callback));

        // The plain connection and filter are wrapped into UASubscribeDataSetArguments, so every
        // field overload ends in the same arguments-based overload.
        var subscribeDataSetFieldArguments = new EasyUASubscribeDataSetFieldArguments(callback,
            new UASubscribeDataSetArguments(pubSubConnectionDescriptor, subscribeDataSetFilter),
            dataSetFieldDescriptor);
        // Forwarding here keeps all field lookup and error reporting in one place.
        return SubscribeDataSetField(subscriber, subscribeDataSetFieldArguments);
    }

    /// <summary>
    /// Subscribes to a dataset field on the specified PubSub publisher via PubSub resolver.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="pubSubResolverDescriptor">The PubSub resolver descriptor.</param>
    /// <param name="pubSubConnectionDescriptor">The PubSub connection descriptor.</param>
    /// <param name="subscribeDataSetFilter">The filter to apply when subscribing.</param>
    /// <param name="dataSetFieldDescriptor">The dataset field descriptor.</param>
    /// <param name="callback">The callback to register.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    /// <exception cref="ArgumentNullException"><b>pubSubResolverDescriptor</b> or <b>pubSubConnectionDescriptor</b> is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSetField([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UAPubSubResolverDescriptor pubSubResolverDescriptor,
        [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor,
        [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter, [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor,
        [NotNull] EasyUADataSetFieldMessageEventHandler callback)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(pubSubResolverDescriptor, nameof(pubSubResolverDescriptor));
        Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
        Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));
        Always.RequiresNotNull(dataSetFieldDescriptor, nameof(dataSetFieldDescriptor));
        Always.RequiresNotNull(callback, nameof(callback));

        // This is the same as the connection-only overload, but the resolver descriptor also goes
        // into the data set arguments.
        var subscribeDataSetFieldArguments = new EasyUASubscribeDataSetFieldArguments(callback,
            new UASubscribeDataSetArguments(pubSubResolverDescriptor, pubSubConnectionDescriptor, subscribeDataSetFilter),
            dataSetFieldDescriptor);
        return SubscribeDataSetField(subscriber, subscribeDataSetFieldArguments);
    }

    /// <summary>
    /// Subscribes to a dataset field.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="subscribeDataSetArguments">The standard arguments for subscription, including connection and filter.</param>
    /// <param name="dataSetFieldDescriptor">The dataset field descriptor.</param>
    /// <param name="callback">The callback to register.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSetField([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments,
        [NotNull] UADataSetFieldDescriptor dataSetFieldDescriptor, [NotNull] EasyUADataSetFieldMessageEventHandler callback)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));
        Always.RequiresNotNull(dataSetFieldDescriptor, nameof(dataSetFieldDescriptor));
        Always.RequiresNotNull(callback, nameof(callback));

        // The caller's data set arguments are used as given for the field subscription; only the
        // callback and the field descriptor are added.
        return SubscribeDataSetField(subscriber,
            new EasyUASubscribeDataSetFieldArguments(callback, subscribeDataSetArguments, dataSetFieldDescriptor));
    }

    /// <summary>
    /// Unsubscribes from a dataset field.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="fieldHandle">The handle of the dataset field subscription.</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static void UnsubscribeDataSetField([NotNull] this IEasyUASubscriber subscriber, int fieldHandle)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));

        // A field handle is the handle of the underlying data set subscription, so unsubscribing
        // the data set ends the field subscription and stops its callback.
        subscriber.UnsubscribeDataSet(fieldHandle);
    }

    #endregion

    #region // DataSet methods

    /// <summary>
    /// Subscribes to a data set on the specified PubSub connection.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="pubSubConnectionDescriptor">The PubSub connection descriptor.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    /// <exception cref="ArgumentNullException"><b>pubSubConnectionDescriptor</b> is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));

        // The cast to the handler type makes this call resolve to the callback overload instead of
        // the one taking a filter.
        return SubscribeDataSet(subscriber, pubSubConnectionDescriptor, (EasyUADataSetMessageEventHandler?)null);
    }

    /// <summary>
    /// Subscribes to a data set on the specified PubSub connection.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="pubSubConnectionDescriptor">The PubSub connection descriptor.</param>
    /// <param name="callback">The callback to register, or null if no callback should be registered.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor, [CanBeNull] EasyUADataSetMessageEventHandler callback)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));

        // Without a filter, UASubscribeDataSetFilter.Default is used. A null callback leaves the
        // subscription without one.
        return SubscribeDataSet(subscriber, pubSubConnectionDescriptor, UASubscribeDataSetFilter.Default, callback);
    }

    /// <summary>
    /// Subscribes to a dataset on the specified PubSub connection.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="pubSubConnectionDescriptor">The PubSub connection descriptor.</param>
    /// <param name="subscribeDataSetFilter">The filter to apply when subscribing.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    /// <exception cref="ArgumentNullException"><b>pubSubConnectionDescriptor</b> or <b>subscribeDataSetFilter</b>
    /// is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor, [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
        Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));

        // The cast resolves the call to the callback overload and not the metadata overload; both
        // take four arguments with a null in last place.
        return SubscribeDataSet(subscriber, pubSubConnectionDescriptor, subscribeDataSetFilter, (EasyUADataSetMessageEventHandler?)null);
    }

    /// <summary>
    /// Subscribes to a data set on the specified PubSub connection.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="pubSubConnectionDescriptor">The PubSub connection descriptor.</param>
    /// <param name="subscribeDataSetFilter">The filter to apply when subscribing.</param>
    /// <param name="callback">The callback to register, or null if no callback should be registered.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    /// <exception cref="ArgumentNullException"><b>pubSubConnectionDescriptor</b> or <b>subscribeDataSetFilter</b>
    /// is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor, [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter,
        [CanBeNull] EasyUADataSetMessageEventHandler callback)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
        Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));

        // Callback may be null here, which subscribes without a callback.
        var arguments = new EasyUASubscribeDataSetArguments(pubSubConnectionDescriptor, subscribeDataSetFilter) { Callback = callback };
        return subscriber.SubscribeDataSet(arguments);
    }

    /// <summary>
    /// Subscribes to a data set on the specified PubSub connection.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="pubSubConnectionDescriptor">The PubSub connection descriptor.</param>
    /// <param name="subscribeDataSetFilter">The filter to apply when subscribing.</param>
    /// <param name="dataSetMetaData">The meta-data of the dataset.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    /// <exception cref="ArgumentNullException"><b>pubSubConnectionDescriptor</b>, <b>subscribeDataSetFilter</b> or
    /// <b>dataSetMetaData</b> is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor, [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter,
        [NotNull] UADataSetMetaData dataSetMetaData)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
        Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));
        Always.RequiresNotNull(dataSetMetaData, nameof(dataSetMetaData));

        // With a null callback the metadata is still kept, because it is part of the arguments
        // built by the callback overload.
        return SubscribeDataSet(subscriber, pubSubConnectionDescriptor, subscribeDataSetFilter, dataSetMetaData, null);
    }

    /// <summary>
    /// Subscribes to a data set on the specified PubSub connection.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="pubSubConnectionDescriptor">The PubSub connection descriptor.</param>
    /// <param name="subscribeDataSetFilter">The filter to apply when subscribing.</param>
    /// <param name="dataSetMetaData">The meta-data of the dataset.</param>
    /// <param name="callback">The callback to register, or null if no callback should be registered.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    /// <exception cref="ArgumentNullException"><b>pubSubConnectionDescriptor</b>, <b>subscribeDataSetFilter</b> or
    /// <b>dataSetMetaData</b> is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor, [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter,
        [NotNull] UADataSetMetaData dataSetMetaData, [CanBeNull] EasyUADataSetMessageEventHandler callback)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
        Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));
        Always.RequiresNotNull(dataSetMetaData, nameof(dataSetMetaData));

        // Metadata given here is kept in the subscription descriptor, and
        // ChangeDataSetSubscription reuses it later.
        var arguments = new EasyUASubscribeDataSetArguments(pubSubConnectionDescriptor, subscribeDataSetFilter, dataSetMetaData)
            { Callback = callback };
        return subscriber.SubscribeDataSet(arguments);
    }

    /// <summary>
    /// Subscribes to a data set on the specified PubSub publisher via PubSub resolver.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="pubSubResolverDescriptor">The PubSub resolver descriptor.</param>
    /// <param name="pubSubConnectionDescriptor">The PubSub connection descriptor.</param>
    /// <param name="subscribeDataSetFilter">The filter to apply when subscribing.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    /// <exception cref="ArgumentNullException"><b>pubSubResolverDescriptor</b>, <b>pubSubConnectionDescriptor</b> or
    /// <b>subscribeDataSetFilter</b> is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UAPubSubResolverDescriptor pubSubResolverDescriptor, [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor,
        [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(pubSubResolverDescriptor, nameof(pubSubResolverDescriptor));
        Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
        Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));

        // A null callback leaves the resolver subscription without one.
        return SubscribeDataSet(subscriber, pubSubResolverDescriptor, pubSubConnectionDescriptor, subscribeDataSetFilter, null);
    }

    /// <summary>
    /// Subscribes to a data set on the specified PubSub publisher via PubSub resolver.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="pubSubResolverDescriptor">The PubSub resolver descriptor.</param>
    /// <param name="pubSubConnectionDescriptor">The PubSub connection descriptor.</param>
    /// <param name="subscribeDataSetFilter">The filter to apply when subscribing.</param>
    /// <param name="callback">The callback to register, or null if no callback should be registered.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    /// <exception cref="ArgumentNullException"><b>pubSubResolverDescriptor</b>, <b>pubSubConnectionDescriptor</b> or
    /// <b>subscribeDataSetFilter</b> is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UAPubSubResolverDescriptor pubSubResolverDescriptor, [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor,
        [NotNull] UASubscribeDataSetFilter subscribeDataSetFilter, [CanBeNull] EasyUADataSetMessageEventHandler callback)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(pubSubResolverDescriptor, nameof(pubSubResolverDescriptor));
        Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));
        Always.RequiresNotNull(subscribeDataSetFilter, nameof(subscribeDataSetFilter));

        var arguments = new EasyUASubscribeDataSetArguments(pubSubResolverDescriptor, pubSubConnectionDescriptor,
            subscribeDataSetFilter) { Callback = callback };
        return subscriber.SubscribeDataSet(arguments);
    }

    /// <summary>
    /// Subscribes to a data set.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="dataSetSubscriptionDescriptor">The subscription descriptor.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor));

        // A null callback subscribes the descriptor as it is, without registering a callback.
        return SubscribeDataSet(subscriber, dataSetSubscriptionDescriptor, null);
    }

    /// <summary>
    /// Subscribes to a data set.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="dataSetSubscriptionDescriptor">The subscription descriptor.</param>
    /// <param name="callback">The callback to register, or null if no callback should be registered.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UADataSetSubscriptionDescriptor dataSetSubscriptionDescriptor, [CanBeNull] EasyUADataSetMessageEventHandler callback)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(dataSetSubscriptionDescriptor, nameof(dataSetSubscriptionDescriptor));

        // The descriptor is used directly, with no separate connection or filter.
        return subscriber.SubscribeDataSet(new EasyUASubscribeDataSetArguments(dataSetSubscriptionDescriptor)
            { Callback = callback });
    }

    /// <summary>
    /// Subscribes to a data set on a publisher identified by published dataset name.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="pubSubResolverDescriptor">The PubSub resolver descriptor.</param>
    /// <param name="publishedDataSetName">The published dataset name.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    /// <exception cref="ArgumentNullException"><b>pubSubResolverDescriptor</b> or <b>publishedDataSetName</b>
    /// is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UAPubSubResolverDescriptor pubSubResolverDescriptor, [NotNull] string publishedDataSetName)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(pubSubResolverDescriptor, nameof(pubSubResolverDescriptor));
        Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

        return SubscribeDataSet(subscriber, pubSubResolverDescriptor, publishedDataSetName, (EasyUADataSetMessageEventHandler?)null);
    }

    /// <summary>
    /// Subscribes to a data set on a publisher identified by published dataset name.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="pubSubResolverDescriptor">The PubSub resolver descriptor.</param>
    /// <param name="publishedDataSetName">The published dataset name.</param>
    /// <param name="callback">The callback to register, or null if no callback should be registered.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    /// <exception cref="ArgumentNullException"><b>pubSubResolverDescriptor</b> or <b>publishedDataSetName</b>
    /// is a null reference.</exception>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UAPubSubResolverDescriptor pubSubResolverDescriptor, [NotNull] string publishedDataSetName,
        [CanBeNull] EasyUADataSetMessageEventHandler callback)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(pubSubResolverDescriptor, nameof(pubSubResolverDescriptor));
        Always.RequiresNotNull(publishedDataSetName, nameof(publishedDataSetName));

        return subscriber.SubscribeDataSet(
            new EasyUASubscribeDataSetArguments((object?)null, new UADataSetSubscriptionDescriptor(publishedDataSetName)
            {
                ResolverDescriptor = pubSubResolverDescriptor
            }) { Callback = callback });
    }

    /// <summary>
    /// Subscribes to a data set.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="subscribeDataSetArguments">The subscription arguments.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    /// <exception cref="ArgumentNullException"><b>subscribeDataSetArguments</b> is null.</exception>
    /// <remarks><para>The event sources are activated (if necessary) as a result of this call.</para></remarks>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));

        // A null callback subscribes without registering one.
        return SubscribeDataSet(subscriber, subscribeDataSetArguments, null);
    }

    /// <summary>
    /// Subscribes to a data set.
    /// </summary>
    /// <param name="subscriber">The subscriber object instance this method works on.</param>
    /// <param name="subscribeDataSetArguments">The subscription arguments.</param>
    /// <param name="callback">The callback to register, or null if no callback should be registered.</param>
    /// <returns>An integer value that can be used as the handle in subsequent operations.</returns>
    /// <exception cref="ArgumentNullException"><b>subscribeDataSetArguments</b> is null.</exception>
    /// <remarks><para>The event sources are activated (if necessary) as a result of this call.</para></remarks>
    [Throws(typeof(ArgumentNullException))]
    public static int SubscribeDataSet([NotNull] this IEasyUASubscriber subscriber,
        [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments, [CanBeNull] EasyUADataSetMessageEventHandler callback)
    {
        Always.RequiresNotNull(subscriber, nameof(subscriber));
        Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));

        // The given arguments are wrapped together with the callback; the caller's arguments
        // object is passed in and not altered here.
        return subscriber.SubscribeDataSet(new EasyUASubscribeDataSetArguments(callback, subscribeDataSetArguments));
    }

    #endregion
}
