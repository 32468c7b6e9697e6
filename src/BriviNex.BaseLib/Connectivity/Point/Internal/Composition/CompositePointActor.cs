/*
 * Wraps one point actor per service from a point service compositor and routes each call to the
 * actor of the service chosen for the point's type. Freezing the composite does not freeze the
 * actors at once: OnFreeze only counts a pending freeze per service. The delegate from
 * GetPointActorFunc replays those pending freezes on the actor when it is next fetched. OnThaw
 * first cancels a pending freeze and thaws an actor only when none is pending, so an actor not
 * fetched during a freeze is neither frozen nor thawed. Subclasses supply the actors through
 * CreateActor, which the constructor calls once per service.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point.Internal.Composition
{
    /// <summary>
    /// A composite that takes several point service instances and creates several point actor instances
    /// that can then be used like a single instance.
    /// It also implements <see cref="IPointActor.Freeze"/> and <see cref="IPointActor.Thaw"/>
    /// by delegating to all point actors, effectively "freezing" all the point actors simultaneously.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [InheritTesters(false)]
    public abstract class CompositePointActor<
        TOperatePointService, 
        TPointActor> : PointActor

        where TOperatePointService: IOperatePointService
        where TPointActor: IPointActor
    {
        /// <summary>
        /// Maps a point type to the service that handles it; its Interfaces supply the keys of both
        /// dictionaries.
        /// </summary>
        [NotNull, ItemNotNull]
        protected PointServiceCompositor<TOperatePointService> ServiceCompositor { get; }

        /// <summary>
        /// Per service, the number of composite freezes not yet applied to that service's actor; it
        /// starts at 0 and drops back to 0 when the actor is fetched.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Dictionary<TOperatePointService, int> _delayedFreezeCountDictionary =
            new Dictionary<TOperatePointService, int>(ReferenceEqualityComparer<TOperatePointService>.Default);
        /// <summary>
        /// One actor per service, built once in the constructor; its keys are the same as those of
        /// the count dictionary.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ElementsNotNull]
        private readonly Dictionary<TOperatePointService, TPointActor> _pointActorDictionary =
            new Dictionary<TOperatePointService, TPointActor>(ReferenceEqualityComparer<TOperatePointService>.Default);

        /// <summary>
        /// CreateActor is called during base construction, so a subclass override runs before the
        /// subclass constructor body and must not depend on subclass state.
        /// </summary>
        protected CompositePointActor([NotNull, ItemNotNull] PointServiceCompositor<TOperatePointService> serviceCompositor)
        {
            Always.RequiresAllNotNull(serviceCompositor);

            ServiceCompositor = serviceCompositor;

            foreach (var pointService in ServiceCompositor.Interfaces)
            {
                var operatePointActor = CreateActor(pointService);
                _pointActorDictionary.AddNew(pointService, operatePointActor);
                _delayedFreezeCountDictionary.AddNew(pointService, 0);
            }
        }

        [NotNull]
        protected IEnumerable<TPointActor> PointActors
        {
            get => _pointActorDictionary.Values;
        }

        [NotNull]
        protected Func<TPointActor> GetPointActorFunc([NotNull] Type pointType)
        {
            Always.RequiresNotNull(pointType);

            // Indexing throws KeyNotFoundException if the returned service has no actor in the
            // dictionary.
            var interface_ = ServiceCompositor.GetInterface(pointType);
            var pointActor = _pointActorDictionary[interface_];
            // The delegate, not this method, applies pending freezes, so they land when the actor
            // is actually used; e.g. after two Freeze calls the first invocation calls
            // pointActor.Freeze twice and resets the count to 0, and a second invocation adds
            // nothing.
            return () =>
            {
                var delayedFreezeCount = _delayedFreezeCountDictionary[interface_];
                if (delayedFreezeCount != 0)
                {
                    for (var i = 0; i < delayedFreezeCount; i++)
                        pointActor.Freeze();
                    _delayedFreezeCountDictionary[interface_] = 0;
                }
                return pointActor;
            };
        }

        /// <summary>
        /// Each composite freeze adds one pending freeze to every service instead of freezing its
        /// actor.
        /// </summary>
        protected override void OnFreeze()
        {
            base.OnFreeze();

            foreach (var pointService in _pointActorDictionary.Keys)
                _delayedFreezeCountDictionary[pointService]++;
        }

        /// <summary>
        /// Example: two Freeze calls leave services A and B at count 2; if A's actor was then
        /// fetched, A is at 0 and frozen twice. One Thaw thaws A's actor once and drops B to 1,
        /// which keeps freezes and thaws balanced per actor.
        /// </summary>
        protected override void OnThaw()
        {
            base.OnThaw();

            foreach (var keyValuePair in _pointActorDictionary)
            {
                var pointService = keyValuePair.Key;
                var delayedFreezeCount = _delayedFreezeCountDictionary[pointService];
                if (delayedFreezeCount != 0)
                    _delayedFreezeCountDictionary[pointService]--;
                else
                    keyValuePair.Value.Thaw();
            }
        }

        /// <summary>
        /// Builds the actor for one service; the constructor calls it once per service.
        /// </summary>
        [NotNull]
        protected abstract TPointActor CreateActor([NotNull] TOperatePointService operatePointService);

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
