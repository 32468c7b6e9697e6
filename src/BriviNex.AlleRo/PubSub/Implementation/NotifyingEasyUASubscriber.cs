/*
 * Wraps an inner subscriber, inheriting its subscriber behaviour from the delegating base class,
 * and routes each of the four event handler invocations (eventing failure, dataset message,
 * resolver access, subscription resolved) through one shared notifying widget. The overriding
 * properties tell the base class that descriptor transformation cannot fail here and that dataset
 * messages are intercepted.
 */
using System;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.ComponentModel.Internal.Extensions;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation
{
    /// <summary>
    /// An implementation of <see cref="IEasyUASubscriber"/> that has the
    /// default subscriber functionality of the inner subscriber, but adds events.
    /// </summary>
    internal class NotifyingEasyUASubscriber : DelegatingEasyUASubscriber
    {
        /// <summary>
        /// Widget through which every handler invocation in this class is raised; assigned once in
        /// the constructor.
        /// </summary>
        [NotNull] private readonly NotifyingWidget _notifyingWidget;

        /// <summary>
        /// The inner subscriber goes through a non-null check before it reaches the base
        /// constructor.
        /// </summary>
        public NotifyingEasyUASubscriber
        (
            [NotNull] IEasyUASubscriber innerSubscriber,
            [NotNull] NotifyingWidget notifyingWidget)
            : base(Check.PassThroughNonNull(innerSubscriber, "innerSubscriber"))
        {
            _notifyingWidget = notifyingWidget;
        }

        // Property associated with the base class - overriding

        protected override bool DataSetSubscriptionDescriptorTransformationCanFail => false;

        // Property associated with the base class - chaining

        protected override bool DoesInterceptDataSetMessage => true;

        // Methods associated with the base class - overriding

        protected override void InvokeEventingFailureEventHandler
            (FailureEventHandler eventingFailureEventHandler, FailureEventArgs failureEventArgs)
        {
            // The custom delegate type is not an EventHandler<T>, so its Invoke method group is
            // converted to that form; a null handler is passed on as null instead of being
            // dereferenced.
            _notifyingWidget.Raise((eventingFailureEventHandler == null ? (EventHandler<FailureEventArgs>) null : eventingFailureEventHandler.Invoke), failureEventArgs);
        }

        protected override void InvokeDataSetMessageEventHandler
            (EasyUADataSetMessageEventHandler dataSetMessageEventHandler,
            EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
        {
            // Same conversion as for failure events, applied to dataset message handlers.
            _notifyingWidget.Raise((dataSetMessageEventHandler == null ? (EventHandler<EasyUADataSetMessageEventArgs>) null : dataSetMessageEventHandler.Invoke), dataSetMessageEventArgs);
        }

        protected override void InvokeResolverAccessEventHandler
            (EasyUAResolverAccessEventHandler resolverAccessEventHandler,
            EasyUAResolverAccessEventArgs resolverAccessEventArgs)
        {
            // Same conversion, for resolver access handlers.
            _notifyingWidget.Raise((resolverAccessEventHandler == null ? (EventHandler<EasyUAResolverAccessEventArgs>) null : resolverAccessEventHandler.Invoke), resolverAccessEventArgs);
        }

        protected override void InvokeSubscriptionResolvedEventHandler
            (EasyUASubscriptionResolvedEventHandler subscriptionResolvedEventHandler,
            EasyUASubscriptionResolvedEventArgs subscriptionResolvedEventArgs)
        {
            // Same conversion, for subscription resolved handlers.
            _notifyingWidget.Raise((subscriptionResolvedEventHandler == null ? (EventHandler<EasyUASubscriptionResolvedEventArgs>) null : subscriptionResolvedEventHandler.Invoke), subscriptionResolvedEventArgs);
        }

    }

}
