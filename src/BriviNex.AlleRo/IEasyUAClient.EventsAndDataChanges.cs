using System;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AlarmsAndConditions;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA
{
    /// <content>
    /// Contains methods related to events and data changes.
    /// </content>
    public static partial class IEasyUAClientExtension
    {
        /// <summary>
        /// Subscribes a monitored item for data changes in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeDataChange([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            // The sampling interval is checked here, before anything is built, so an out-of-range
            // value (the limits say -1 to int.MaxValue) throws ArgumentOutOfRangeException up
            // front.
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            // The state argument is named so this call binds to the overload that takes an object
            // state, and not to the one that takes a filter or a callback.
            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval, state: null);
        }

        /// <summary>
        /// Subscribes a monitored item for data changes in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <param name="dataChangeCallback">The data change callback routine.</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeDataChange([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval,
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            // A null state is passed along with the callback.
            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval,
                dataChangeCallback, null);
        }

        /// <summary>
        /// Subscribes a monitored item for data changes in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <param name="dataChangeCallback">The data change callback routine.</param>
        /// <param name="state">An arbitrary object to be associated with the request (for later invocation
        /// when a data change arrives).</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeDataChange([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval,
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback, [CanBeNull] object state)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            // Subscription parameters come from a fresh CreateSubscriptionParameters call; they do
            // not come from the caller.
            var monitoredItemArguments = new EasyUAMonitoredItemArguments(dataChangeCallback, state,
                endpointDescriptor, nodeDescriptor,
                new UAMonitoringParameters(samplingInterval),
                EasyUAClientStaticData.CreateSubscriptionParameters());
            // The handle returned is the one used later for Unsubscribe and Change calls on this
            // item.
            return client.SubscribeMonitoredItem(monitoredItemArguments);
        }

        /// <summary>
        /// Subscribes a monitored item for data changes in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <param name="state">An arbitrary object to be associated with the request (for later invocation
        /// when a data change arrives).</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeDataChange([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval, [CanBeNull] object state)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            // Both arguments are named because a null callback alone would be ambiguous between
            // the callback and filter overloads.
            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval,
                dataChangeCallback: null, state: state);
        }

        /// <summary>
        /// Subscribes a monitored item for data changes in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <param name="dataChangeFilter">The data change filter.</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeDataChange([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            // state is named so that the null binds to object state, and so that dataChangeFilter,
            // which may itself be null, stays in the filter position.
            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval,
                dataChangeFilter, state: null);
        }

        /// <summary>
        /// Subscribes a monitored item for data changes in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <param name="dataChangeFilter">The data change filter.</param>
        /// <param name="dataChangeCallback">The data change callback routine.</param>
        /// <param name="state">An arbitrary object to be associated with the request (for later invocation
        /// when a data change arrives).</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeDataChange([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter,
            [CanBeNull] EasyUADataChangeNotificationEventHandler dataChangeCallback, [CanBeNull] object state)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            // Same as the unfiltered path, except that dataChangeFilter goes into the monitoring
            // parameters; null means no filter.
            var monitoredItemArguments = new EasyUAMonitoredItemArguments(dataChangeCallback, state,
                endpointDescriptor, nodeDescriptor,
                new UAMonitoringParameters(samplingInterval, dataChangeFilter),
                EasyUAClientStaticData.CreateSubscriptionParameters());
            return client.SubscribeMonitoredItem(monitoredItemArguments);
        }

        /// <summary>
        /// Subscribes a monitored item for data changes in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <param name="dataChangeFilter">The data change filter.</param>
        /// <param name="state">An arbitrary object to be associated with the request (for later invocation
        /// when a data change arrives).</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeDataChange([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter,
            [CanBeNull] object state)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            // The positional null here is the callback; the filter and state come from the caller.
            return client.SubscribeDataChange(endpointDescriptor, nodeDescriptor, samplingInterval, dataChangeFilter,
                null, state);
        }

        /// <summary>
        /// Subscribes a monitored item for events in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvent([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            // The null state is named so that this call binds to the callback-and-state overload
            // path.
            return client.SubscribeEvent(endpointDescriptor, nodeDescriptor, samplingInterval, state: null);
        }

        /// <summary>
        /// Subscribes a monitored item for events in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <param name="eventCallback">The event callback routine.</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvent([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval,
            [CanBeNull] EasyUAEventNotificationEventHandler eventCallback)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            return client.SubscribeEvent(endpointDescriptor, nodeDescriptor, samplingInterval, eventCallback, null);
        }

        /// <summary>
        /// Subscribes a monitored item for events in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <param name="eventCallback">The event callback routine.</param>
        /// <param name="state">An arbitrary object to be associated with the request (for later invocation
        /// when an event arrives).</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvent([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval,
            [CanBeNull] EasyUAEventNotificationEventHandler eventCallback, [CanBeNull] object state)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            // When no filter is given, events are subscribed with a filter that selects all base
            // event fields. The explicit cast chooses the filter overload.
            return client.SubscribeEvent(endpointDescriptor, nodeDescriptor, samplingInterval,
                (UAEventFilter)UABaseEventObject.AllFields, eventCallback, state);
        }

        /// <summary>
        /// Subscribes a monitored item for events in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <param name="state">An arbitrary object to be associated with the request (for later invocation
        /// when an event arrives).</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvent([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval, [CanBeNull] object state)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            // Both arguments are named so that the null does not bind to the UAEventFilter
            // overload.
            return client.SubscribeEvent(endpointDescriptor, nodeDescriptor, samplingInterval,
                eventCallback: null, state: state);
        }

        /// <summary>
        /// Subscribes a monitored item for events in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <param name="eventFilter">The event filter.</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvent([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval, [NotNull] UAEventFilter eventFilter)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));
            // The filter is checked after the sampling interval, so if both are bad the interval
            // error comes first.
            Always.RequiresNotNull(eventFilter);

            return client.SubscribeEvent(endpointDescriptor, nodeDescriptor, samplingInterval,
                eventFilter, state: null);
        }

        /// <summary>
        /// Subscribes a monitored item for events in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <param name="eventFilter">The event filter.</param>
        /// <param name="eventCallback">The event callback routine.</param>
        /// <param name="state">An arbitrary object to be associated with the request (for later invocation
        /// when an event arrives).</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvent([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval, [NotNull] UAEventFilter eventFilter,
            [CanBeNull] EasyUAEventNotificationEventHandler eventCallback, [CanBeNull] object state)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));
            Always.RequiresNotNull(eventFilter);

            // Passing true turns on automatic condition refresh by default for the public event
            // overloads.
            return client.SubscribeEvent(endpointDescriptor, nodeDescriptor, samplingInterval, eventFilter,
                true, eventCallback, state);
        }

        /// <summary>
        /// Subscribes a monitored item for events in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <param name="eventFilter">The event filter.</param>
        /// <param name="state">An arbitrary object to be associated with the request (for later invocation
        /// when an event arrives).</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvent([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval, [NotNull] UAEventFilter eventFilter,
            [CanBeNull] object state)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));
            Always.RequiresNotNull(eventFilter);

            // The null here is the event callback.
            return client.SubscribeEvent(endpointDescriptor, nodeDescriptor, samplingInterval, eventFilter,
                null, state);
        }

        /// <summary>
        /// Subscribes a monitored item for events in a UA server at the given endpoint.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor, identifying the server to use.</param>
        /// <param name="nodeDescriptor">Node descriptor, identifying the target node.</param>
        /// <param name="samplingInterval">The sampling interval.</param>
        /// <param name="eventFilter">The event filter.</param>
        /// <param name="autoConditionRefresh">Whether auto-refreshing the conditions is enabled.</param>
        /// <param name="eventCallback">The event callback routine.</param>
        /// <param name="state">An arbitrary object to be associated with the request (for later invocation
        /// when an event arrives).</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />, <paramref name="endpointDescriptor" />
        /// or <paramref name="nodeDescriptor" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="samplingInterval" /> has an invalid value.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static int SubscribeEvent([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval, [NotNull] UAEventFilter eventFilter,
            bool autoConditionRefresh, [CanBeNull] EasyUAEventNotificationEventHandler eventCallback,
            [CanBeNull] object state)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(endpointDescriptor);
            Always.RequiresNotNull(nodeDescriptor);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));
            Always.RequiresNotNull(eventFilter);

            // The false fills the internal weak flag, so subscriptions made through the public
            // overloads are never weak.
            return client.SubscribeEvent(endpointDescriptor, nodeDescriptor, samplingInterval, eventFilter,
                autoConditionRefresh, false, eventCallback, state);
        }

        /// <summary>
        /// Subscribes a monitored item for data changes or events.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="monitoredItemArguments">Monitored item arguments.</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> or
        /// <paramref name="monitoredItemArguments" /> is a null reference.</exception>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeMonitoredItem([NotNull] this IEasyUAClient client,
            [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(monitoredItemArguments);

            // A single item goes through the bulk path; index 0 holds its handle, on the
            // assumption that there is one handle per argument, in order.
            return client.SubscribeMultipleMonitoredItems(new[] {monitoredItemArguments})[0];
        }

        /// <summary>
        /// Subscribes a monitored item for data changes or events.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="monitoredItemArguments">Monitored item arguments.</param>
        /// <param name="dataChangeCallback">The data change callback routine.</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />,
        /// <paramref name="monitoredItemArguments" /> or <paramref name="dataChangeCallback" />
        /// is a null reference.</exception>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeMonitoredItem([NotNull] this IEasyUAClient client,
            [NotNull] UAMonitoredItemArguments monitoredItemArguments,
            [NotNull] EasyUADataChangeNotificationEventHandler dataChangeCallback)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(monitoredItemArguments);
            Always.RequiresNotNull(dataChangeCallback);

            // The plain arguments are wrapped with the callback, so notifications for this item go
            // to it.
            return client.SubscribeMonitoredItem(new EasyUAMonitoredItemArguments(dataChangeCallback, monitoredItemArguments));
        }

        /// <summary>
        /// Subscribes a monitored item for data changes or events.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="monitoredItemArguments">Monitored item arguments.</param>
        /// <param name="eventCallback">The event callback routine.</param>
        /// <returns>The handle of the monitored item.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" />,
        /// <paramref name="monitoredItemArguments" /> or <paramref name="eventCallback" />
        /// is a null reference.</exception>
        [Throws(typeof(ArgumentNullException))]
        public static int SubscribeMonitoredItem([NotNull] this IEasyUAClient client,
            [NotNull] UAMonitoredItemArguments monitoredItemArguments,
            [NotNull] EasyUAEventNotificationEventHandler eventCallback)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(monitoredItemArguments);
            Always.RequiresNotNull(eventCallback);

            // Same wrapping as above, with an event callback in place of a data change callback.
            return client.SubscribeMonitoredItem(new EasyUAMonitoredItemArguments(eventCallback, monitoredItemArguments));
        }

        /// <summary>
        /// Subscribes monitored items for data changes or events.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="monitoredItemArgumentsArray">Array of monitored item arguments.</param>
        /// <returns>Array of handles of the monitored items.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> is a null reference.</exception>
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static int[] SubscribeMultipleDataChanges(
            [NotNull] this IEasyUAClient client, 
            [NotNull] [ItemNotNull] UAMonitoredItemArguments[] monitoredItemArgumentsArray,
            [NotNull] EasyUADataChangeNotificationEventHandler dataChangeCallback)
        {
            Always.RequiresNotNull(client);
            // RequiresAllNotNull also rejects a null element, so no wrapper is ever built around a
            // null argument.
            Always.RequiresAllNotNull(monitoredItemArgumentsArray);
            Always.RequiresNotNull(dataChangeCallback);

            // Every item gets the same callback; the handles come back in the order of the input
            // array.
            return client.SubscribeMultipleMonitoredItems(
                monitoredItemArgumentsArray.Select(arguments =>
                        new EasyUAMonitoredItemArguments(dataChangeCallback, arguments))
                    .ToArray());
        }

        /// <summary>
        /// Subscribes monitored items for data changes or events.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="monitoredItemArgumentsArray">Array of monitored item arguments.</param>
        /// <returns>Array of handles of the monitored items.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> is a null reference.</exception>
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static int[] SubscribeMultipleEvents(
            [NotNull] this IEasyUAClient client,
            [NotNull] [ItemNotNull] UAMonitoredItemArguments[] monitoredItemArgumentsArray,
            [NotNull] EasyUAEventNotificationEventHandler eventCallback)
        {
            Always.RequiresNotNull(client);
            Always.RequiresAllNotNull(monitoredItemArgumentsArray);
            Always.RequiresNotNull(eventCallback);

            // Every item gets the same event callback.
            return client.SubscribeMultipleMonitoredItems(
                monitoredItemArgumentsArray.Select(arguments =>
                        new EasyUAMonitoredItemArguments(eventCallback, arguments))
                    .ToArray());
        }

        /// <summary>
        /// Subscribes monitored items for data changes or events.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="monitoredItemArgumentsArray">Array of monitored item arguments.</param>
        /// <returns>Array of handles of the monitored items.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> is a null reference.</exception>
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        public static int[] SubscribeMultipleMonitoredItems(
            [NotNull] this IEasyUAClient client,
            [NotNull] [ItemNotNull] UAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            Always.RequiresNotNull(client);
            Always.RequiresAllNotNull(monitoredItemArgumentsArray);

            // Wrapped without any callback; notifications for these items can then be pulled from
            // the queue or arrive through client events.
            return client.SubscribeMultipleMonitoredItems(
                monitoredItemArgumentsArray.Select(arguments => new EasyUAMonitoredItemArguments(arguments))
                    .ToArray());
        }

        /// <summary>
        /// Unsubscribes monitored items for data changes or events.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="handle">The handle of the monitored item.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> is a null reference.</exception>
        /// <exception cref="ArgumentException">One of the handles was not returned by the SubscribeMonitoredItem,
        /// SubscribeDataChange or SubscribeEvent methods in the server, or was already unsubscribed.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void UnsubscribeMonitoredItem([NotNull] this IEasyUAClient client, int handle)
        {
            Always.RequiresNotNull(client);

            // Unsubscribes through the bulk call. A handle that is unknown or was already removed
            // gives the ArgumentException documented above.
            client.UnsubscribeMultipleMonitoredItems(new[] {handle});
        }

        /// <summary>
        /// Changes monitored item subscription(s) for data changes with XML-DA compatibility.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="handle">The handle of the monitored item.</param>
        /// <param name="samplingInterval">The new sampling interval.</param>
        /// <param name="absoluteDeadbandValue">The new absolute deadband value.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> is a null reference.</exception>
        /// <exception cref="ArgumentException">One of the handles was not returned by the SubscribeMonitoredItem,
        /// SubscribeDataChange or SubscribeEvent methods in the server,
        /// or was already unsubscribed or of an incorrect type.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Invalid value of sampling interval.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ChangeDataChangeSubscription([NotNull] this IEasyUAClient client,
            int handle, [ValueLimits(-1, int.MaxValue)] int samplingInterval, double absoluteDeadbandValue)
        {
            Always.RequiresNotNull(client);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            client.ChangeMultipleDataChangeSubscriptions(new[] {handle}, samplingInterval, absoluteDeadbandValue);
        }

        /// <summary>
        /// Changes monitored item subscription(s) for data changes with XML-DA compatibility.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="handleArray">Array of handles of the monitored items.</param>
        /// <param name="samplingInterval">The new sampling interval.</param>
        /// <param name="absoluteDeadbandValue">The new absolute deadband value.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> is a null reference.</exception>
        /// <exception cref="ArgumentException">One or more of the handles was not returned by the
        /// SubscribeMonitoredItem, SubscribeDataChange or SubscribeEvent methods in the server,
        /// or was already unsubscribed.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ChangeMultipleDataChangeSubscriptions([NotNull] this IEasyUAClient client,
             [NotNull] int[] handleArray,
           [ValueLimits(-1, int.MaxValue)] int samplingInterval, double absoluteDeadbandValue)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(handleArray);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            // The arguments are built one handle at a time; each one carries forward that item's
            // existing settings.
            var argumentsList = new System.Collections.Generic.List<EasyUASubscriptionChangeArguments>();
            foreach (var handle in handleArray)
            {
                // The current arguments for each handle are looked up first, so the subscription
                // parameters and other monitoring settings stay as they were.
                var monitoredItemArguments = client.GetMonitoredItemArguments(handle);
                // The monitoring parameters are built with the copy constructor and then have only
                // the sampling interval replaced.
                var monitoringParameters = new UAMonitoringParameters(monitoredItemArguments.MonitoringParameters)
                {
                    SamplingInterval = samplingInterval
                };
                // With no filter in place, the deadband number is assigned directly; the trailing
                // note records what that is assumed to mean.
                if (monitoringParameters.DataChangeFilter == null)
                    monitoringParameters.DataChangeFilter = absoluteDeadbandValue; // Assume "Value" trigger, absolute deadband
                else {
                    // An existing filter is changed to an absolute deadband, so a percent deadband
                    // set earlier is replaced.
                    monitoringParameters.DataChangeFilter.DeadbandType = UADeadbandType.Absolute;
                    monitoringParameters.DataChangeFilter.DeadbandValue = absoluteDeadbandValue;
                }
                var subscriptionChangeArguments =
                    new EasyUASubscriptionChangeArguments(
                        handle, monitoringParameters, monitoredItemArguments.SubscriptionParameters);
                argumentsList.Add(subscriptionChangeArguments);
            }
            // All changes go to the client in one call, once every handle has been looked up. A
            // bad handle therefore throws during the lookup, and nothing is sent for any handle.
            client.ChangeMultipleMonitoredItemSubscriptions(argumentsList.ToArray());
        }

        /// <summary>
        /// Changes monitored item subscription.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="handle">The handle of the monitored item.</param>
        /// <param name="samplingInterval">The new sampling interval.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> is a null reference.</exception>
        /// <exception cref="ArgumentException">One of the handles was not returned by the SubscribeMonitoredItem,
        /// SubscribeDataChange or SubscribeEvent methods in the server, or was already unsubscribed.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Invalid value of sampling interval.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ChangeMonitoredItemSubscription([NotNull] this IEasyUAClient client,
            int handle, [ValueLimits(-1, int.MaxValue)] int samplingInterval)
        {
            Always.RequiresNotNull(client);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            // A one-element handle array goes through the bulk sampling-interval overload.
            client.ChangeMultipleMonitoredItemSubscriptions(new[] {handle}, samplingInterval);
        }

        /// <summary>
        /// Changes monitored item subscription.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="handle">The handle of the monitored item.</param>
        /// <param name="monitoringParameters">New monitoring parameters.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> is a null reference.</exception>
        /// <exception cref="ArgumentException">One of the handles was not returned by the SubscribeMonitoredItem,
        /// SubscribeDataChange or SubscribeEvent methods in the server, or was already unsubscribed.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void ChangeMonitoredItemSubscription([NotNull] this IEasyUAClient client,
            int handle, [NotNull] UAMonitoringParameters monitoringParameters)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(monitoringParameters);

            // Each handle gets the caller's monitoring parameters as given.
            client.ChangeMultipleMonitoredItemSubscriptions(new[] {handle}, monitoringParameters);
        }

        /// <summary>
        /// Changes monitored item subscription.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="subscriptionChangeArguments">Arguments for changing the subscription.</param>
        /// <exception cref="ArgumentException">One of the handles was not returned by the SubscribeMonitoredItem,
        /// SubscribeDataChange or SubscribeEvent methods in the server and/or was already unsubscribed.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> is a null reference.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void ChangeMonitoredItemSubscription([NotNull] this IEasyUAClient client,
            [NotNull] EasyUASubscriptionChangeArguments subscriptionChangeArguments)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(subscriptionChangeArguments);

            // A single change goes through the bulk call.
            client.ChangeMultipleMonitoredItemSubscriptions(new[] {subscriptionChangeArguments});
        }

        /// <summary>
        /// Changes monitored item subscriptions.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="handleArray">Array of handles of the monitored items.</param>
        /// <param name="samplingInterval">The new sampling interval.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> is a null reference.</exception>
        /// <exception cref="ArgumentException">One of the handles was not returned by the SubscribeMonitoredItem,
        /// SubscribeDataChange or SubscribeEvent methods in the server, or was already unsubscribed.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Invalid value of sampling interval.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public static void ChangeMultipleMonitoredItemSubscriptions([NotNull] this IEasyUAClient client,
            [NotNull] int[] handleArray, [ValueLimits(-1, int.MaxValue)] int samplingInterval)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(handleArray);
            UAUtilities.ValidateSamplingInterval(samplingInterval, nameof(samplingInterval));

            // Same lookup as the deadband variant: each handle keeps its subscription parameters
            // and other monitoring settings, and only the sampling interval changes.
            var subscriptionChangeArgumentsArray = handleArray
                .Select(handle => new {handle, monitorItemArguments = client.GetMonitoredItemArguments(handle)})
                .Select(a => new
                {
                    a.handle,
                    a.monitorItemArguments,
                    monitoringParameters = new UAMonitoringParameters(a.monitorItemArguments.MonitoringParameters)
                    {
                        SamplingInterval = samplingInterval
                    },
                })
                .Select(a => new EasyUASubscriptionChangeArguments(
                    a.handle, a.monitoringParameters, a.monitorItemArguments.SubscriptionParameters))
                .ToArray();

            // ToArray above forces every lookup to run before this call, so an unknown handle
            // throws before any change is made.
            client.ChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray);
        }

        /// <summary>
        /// Changes monitored item subscriptions.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="handleArray">Array of handles of the monitored items.</param>
        /// <param name="monitoringParameters">New monitoring parameters.</param>
        /// <exception cref="ArgumentNullException"><paramref name="client" /> is a null reference.</exception>
        /// <exception cref="ArgumentException">One of the handles was not returned by the SubscribeMonitoredItem,
        /// SubscribeDataChange or SubscribeEvent methods in the server, or was already unsubscribed.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static void ChangeMultipleMonitoredItemSubscriptions([NotNull] this IEasyUAClient client,
            [NotNull] int[] handleArray, [NotNull] UAMonitoringParameters monitoringParameters)
        {
            Always.RequiresNotNull(client);
            Always.RequiresNotNull(handleArray);
            Always.RequiresNotNull(monitoringParameters);

            // The same monitoringParameters instance goes to every handle here; any setting an
            // item had before is replaced, not merged.
            var subscriptionChangeArgumentsArray = handleArray
                .Select(handle => new {handle, monitorItemArguments = client.GetMonitoredItemArguments(handle)})
                .Select(a => new EasyUASubscriptionChangeArguments(
                    a.handle, monitoringParameters, a.monitorItemArguments.SubscriptionParameters))
                .ToArray();

            client.ChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray);
        }

        /// <summary>
        /// Attempts to pull an OPC data change notification subscribed to by the SubscribeMultipleMonitoredItems
        /// or SubscribeDataChange method.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait, or -1 (Infinite) to wait indefinitely.
        /// </param>
        /// <returns>Returns data change notification from the queue, or null, if the operation timed out.</returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Description("Attempts to pull an OPC data change notification subscribed to by "
                     + "the SubscribeMultipleMonitoredItems or SubscribeDataChange method.")]
        public static EasyUADataChangeNotificationEventArgs PullDataChangeNotification(
            [NotNull] this IEasyUAClient client, [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            Always.RequiresNotNull(client);
            // Timeouts are checked with TimeoutUtilities, so -1 (infinite) is accepted along with
            // values of zero or more.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
                nameof(millisecondsTimeout));

            // Asks for at most one notification; a null array means the wait ran out.
            var notifications = client.PullMultipleDataChangeNotifications(1, millisecondsTimeout);
            // A null array is turned into a null result, as the [CanBeNull] contract says;
            // otherwise the single element is returned.
            return notifications == null ? null : notifications[0];
        }

        /// <summary>
        /// Attempts to pull an OPC event notification subscribed to by 
        /// the SubscribeMultipleMonitoredItems or SubscribeEvent method.
        /// </summary>
        /// <param name="client">IEasyUAClient.</param>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait, or -1 (Infinite)
        /// to wait indefinitely.</param>
        /// <returns>Returns an event notification from the queue, or null, if the operation timed out.</returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Description("Attempts to pull an OPC event notification subscribed to by "
                     + "the SubscribeMultipleMonitoredItems or SubscribeEvent method.")]
        public static EasyUAEventNotificationEventArgs PullEventNotification([NotNull] this IEasyUAClient client,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            Always.RequiresNotNull(client);
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout),
                nameof(millisecondsTimeout));

            // Asks for at most one event notification within the timeout.
            var notifications = client.PullMultipleEventNotifications(1, millisecondsTimeout);
            // Null means the wait timed out without an event.
            return notifications == null ? null : notifications[0];
        }

        #pragma warning disable CA1506

        /// <summary>
        /// Subscribes an event monitored item in a UA server at the given endpoint.
        /// </summary>
        [ThrowsNothing]
        internal static int SubscribeEvent([NotNull] this IEasyUAClient client,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [ValueLimits(-1, int.MaxValue)] int samplingInterval, [NotNull] UAEventFilter eventFilter,
            bool autoConditionRefresh, bool weak,
            [CanBeNull] EasyUAEventNotificationEventHandler eventCallback, [CanBeNull] object state)
        {
            // No argument checks run here; the public overloads check every argument before they
            // call this method.
            var monitoredItemArguments = new EasyUAMonitoredItemArguments(eventCallback, state,
                endpointDescriptor, nodeDescriptor,
                new UAMonitoringParameters(samplingInterval, eventFilter),
                EasyUAClientStaticData.CreateSubscriptionParameters())
            {
                AttributeId = UAAttributeId.EventNotifier,
                AutoConditionRefresh = autoConditionRefresh,
                IsWeak = weak
            };
            // The handle goes back through the single-item bulk path.
            return client.SubscribeMonitoredItem(monitoredItemArguments);
        }

        #pragma warning restore CA1506
    }
}
