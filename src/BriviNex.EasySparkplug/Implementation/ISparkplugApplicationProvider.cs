using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.EasySparkplug.OperationModel;
using BriviNex.EasySparkplug.ValueDomains;

namespace BriviNex.EasySparkplug.Implementation
{
    /// <summary>
    /// Core provider of the Sparkplug host application.
    /// </summary>
    [ExceptionContractAnnotation(true)]
    internal interface ISparkplugApplicationProvider : ISparkplugComponentProvider, IReadOnlyStartable
    {
        /// <summary>
        /// Sparkplug host ID of the Sparkplug host application.
        /// </summary>
        [NotNull]
        [Description("Sparkplug host ID of the Sparkplug host application.")]
        [ValueDomain(typeof(SparkplugHostIdValueDomain))]
        [ThrowsNothing]
        string HostId { get; }

        /// <summary>
        /// Determines whether this Sparkplug host application announces itself in the Sparkplug system.
        /// </summary>
        [Description("Determines whether this Sparkplug host application announces itself in the Sparkplug system.")]
        [ThrowsNothing]
        bool IsAnnounced { get; set; }

        /// <summary>
        /// Determines how long the Sparkplug host application waits after issuing a rebirth request
        /// before a new automatic rebirth request can be issued. In milliseconds.
        /// </summary>
        [Description("Determines how long the Sparkplug host application waits after issuing a rebirth request before a new automatic rebirth request can be issued. In milliseconds.")]
        [UnitOfMeasure("ms")]
        [ValueLimits(-1, Int32.MaxValue)]
        int RebirthRequestTimeout
        {
            // The getter is declared never to throw, so callers may read the timeout freely while
            // the component is running.
            [ThrowsNothing]
            get;
            // Values below -1 are rejected with ArgumentOutOfRangeException, matching the declared
            // limits of -1 to Int32.MaxValue; -1 is the only negative value accepted.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// Determines whether the application requests a rebirth when it receives data without a birth message first.
        /// </summary>
        /// <remarks>
        /// This method should always be set to <c>true</c> in the Sparkplug applications that are supposed to maintain the status
        /// (up-to-date data) of their connections (data subscription).
        /// The re-birth requests and any re-subscriptions will occur just after the change of value of this property, taking care of
        /// potentially synthesized births as well.
        /// </remarks>
        [Description("Determines whether the application requests a rebirth when it receives data without a birth message first.")]
        [ThrowsNothing]
        bool RequestRebirthOnDataWithoutBirth { get; set; }

        /// <summary>
        /// Returns a flag instead of throwing, so callers branch on the result; each successful
        /// lock is expected to be matched by a later UnlockStart call.
        /// </summary>
        [ThrowsNothing]
        bool LockStart();

        // ==========

        /// <summary>
        /// Publishes the specified payload to the Sparkplug system.
        /// </summary>
        [CanBeNull]
        [Description("Publishes the specified payload to the Sparkplug system.")]
        [Throws(typeof(ArgumentNullException))]
        Exception PublishPayload([NotNull] SparkplugPayloadPublicationArguments payloadPublicationArguments);

        // ==========

        [ThrowsNothing]
        void SubscribeMetric([NotNull] ISparkplugApplicationMetricCallbacks applicationMetricCallbacks,
            [NotNull] SparkplugMetricSubscriptionArguments metricSubscriptionArguments);

        /// <summary>
        /// Payload subscriptions are kept apart from metric subscriptions, so a payload callbacks
        /// object is removed only through UnsubscribePayload.
        /// </summary>
        [ThrowsNothing]
        void SubscribePayload([NotNull] ISparkplugApplicationPayloadCallbacks applicationPayloadCallbacks,
            [NotNull] SparkplugPayloadSubscriptionArguments payloadSubscriptionArguments);

        /// <summary>
        /// Releases the lock taken by LockStart and, like it, reports its outcome as a flag and
        /// never throws.
        /// </summary>
        [ThrowsNothing]
        bool UnlockStart();

        /// <summary>
        /// The callbacks instance given to SubscribeMetric identifies the subscription here, so the
        /// same object must be passed to remove it.
        /// </summary>
        [ThrowsNothing]
        void UnsubscribeMetric([NotNull] ISparkplugApplicationMetricCallbacks applicationMetricCallbacks);

        /// <summary>
        /// Declared never to throw, so this can be called during teardown without a guard.
        /// </summary>
        [ThrowsNothing]
        void UnsubscribePayload([NotNull] ISparkplugApplicationPayloadCallbacks applicationPayloadCallbacks);
    }
}
