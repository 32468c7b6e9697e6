/*
 * Combines point subscribers from several subscribe services behind a single subscriber. Subscribe
 * picks the actor for the point's type and subscribes on it. It stores the actor delegate with the
 * underlying handle in a handle manager and returns the manager's handle. Unsubscribe looks that
 * pair up and undoes the subscription on the same actor. PointChanged events from every inner
 * subscriber are forwarded through OnPointChanged with this composite as the sender.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point.Internal.Composition
{
    /// <summary>
    /// A composite that takes several subscribe point service instances and creates several point subscriber instances
    /// that can then be used like a single subscriber.
    /// It also implements <see cref="IPointActor.Freeze"/> and <see cref="IPointActor.Thaw"/>
    /// by delegating to all point actors, effectively "freezing" all the point actors simultaneously.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [InheritTesters(false)]
    public class CompositePointSubscriber : CompositePointActor<ISubscribePointService, IPointSubscriber>, IPointSubscriber
    {
        public CompositePointSubscriber(
            [NotNull, ItemNotNull] SubscribePointServiceCompositor serviceCompositor)
            : base(Always.PassThroughAllNonNull(serviceCompositor))
        {
            // The handlers are hooked here because PointActors is filled by the base constructor,
            // which runs first.
            PointActors.ForAll(subscriber => subscriber.PointChanged += SubscriberPointChanged);
        }

        ~CompositePointSubscriber()
        {
            PointActors.ForAll(subscriber => subscriber.PointChanged -= SubscriberPointChanged);
        }

        public object Subscribe(object state, object point, object parameters, object arguments)
        {
            Always.RequiresNotNull(point);
            Always.RequiresNotNull(parameters);
            Always.RequiresNotNull(arguments);

            var pointActorFunc = GetPointActorFunc(point.GetType());
            // Invoking the delegate applies any freezes pending for that service before
            // subscribing.
            var underlyingHandle = pointActorFunc().Subscribe(state, point, parameters, arguments);
            // The delegate is stored rather than the actor, so Unsubscribe also applies pending
            // freezes first.
            var handleValue = new KeyValuePair<Func<IPointSubscriber>, object>(pointActorFunc, underlyingHandle);
            return _handleManager.AllocateHandle(handleValue);
        }

        public void Unsubscribe(object handle)
        {
            // The cast only accepts a boxed int; any other object throws InvalidCastException, and
            // null throws NullReferenceException.
            var handleInt = (int)handle;
            var handleValue = _handleManager.GetObject(handleInt);
            var pointActor = handleValue.Key();
            var underlyingHandle = handleValue.Value;
            pointActor.Unsubscribe(underlyingHandle);
            // The handle is freed only after the inner Unsubscribe returns, so if that call
            // throws, the handle stays allocated.
            _handleManager.FreeExistingHandle(handleInt);
        }

        [field: NonSerialized]
        public event EventHandler<PointChangedEventArgs>? PointChanged;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly HandleManager<KeyValuePair<Func<IPointSubscriber>, object>> _handleManager =
            new HandleManager<KeyValuePair<Func<IPointSubscriber>, object>>();

        protected override IPointSubscriber CreateActor(ISubscribePointService operatePointService)
        {
            Always.RequiresNotNull(operatePointService);

            return operatePointService.CreateSubscriber();
        }

        /// <summary>
        /// Overridable hook; the event is raised with this composite as the sender, not the inner
        /// subscriber.
        /// </summary>
        protected virtual void OnPointChanged([NotNull] PointChangedEventArgs e)
        {
            Always.RequiresNotNull(e);

            PointChanged?.Invoke(this, e);
        }

        private void SubscriberPointChanged([NotNull] object sender,
            [NotNull] PointChangedEventArgs pointChangedEventArgs)
        {
            OnPointChanged(pointChangedEventArgs);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
