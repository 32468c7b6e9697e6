namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
	#region Using directives
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Collections.Generic;
	using BriviNex.BaseLib.Collections.Generic.Extensions;
	using BriviNex.BaseLib.Diagnostics;
	using BriviNex.BaseLib.Testing;
	#endregion

	/// -summary-
	/// A base class for point actors that delegate their operations to point actors associated with other services using a point service compositor.
	/// -summary-
	[CLSCompliant(true), ComVisible(false)]
	[InheritTesters(false)]
	public abstract class CompositePointActor<TOperatePointService, TPointActor> : PointActor where TOperatePointService :IOperatePointService where TPointActor : IPointActor
	{
		/// -summary-
		/// Creates an actor corresponding to the specified service.
		/// -summary-
		/// <param name="operatePointService">The operate point service.</param>
		/// -returns-The newly created point actor.
		// ReSharper disable once UnusedMemberInSuper.Global
		[NotNull]
		protected abstract TPointActor CreateActor([NotNull] TOperatePointService operatePointService);

		/// -summary-
		/// Initializes a new instance of the <see cref="CompositePointActor{TOperatePointService,TPointActor}" /> class.
		/// -summary-
		/// <param name="serviceCompositor">The service compositor.</param>
		protected CompositePointActor([NotNull] [ElementsNotNull] PointServiceCompositor<TOperatePointService> serviceCompositor)
		{
			// The compositor and each of its services must be non-null, since services become
			// dictionary keys.
			Always.RequiresAllNotNull(serviceCompositor, nameof(serviceCompositor));

			ServiceCompositor = serviceCompositor;

			// Generate point actors for underlying services
			foreach (TOperatePointService service in ServiceCompositor.Interfaces)
			{
				// One actor per service, created up front; every pending freeze count starts at
				// zero.
				_pointActorDictionary.AddNew(service, CreateActor(service));
				_delayedFreezeCountDictionary.AddNew(service, 0);
			}
		}

		/// -summary-
		/// Gets the service compositor.
		/// -summary-
		[ElementsNotNull]
		[NotNull]
		protected PointServiceCompositor<TOperatePointService> ServiceCompositor { get; }

		/// -summary-
		/// Gets the set of point actors corresponding to the underlying services.
		/// -summary-
		[NotNull]
		protected IEnumerable<TPointActor> PointActors => _pointActorDictionary.Values;

		[NotNull]
		protected Func<TPointActor> GetPointActorFunc([NotNull] Type pointType)
		{
			Always.RequiresNotNull(pointType, nameof(pointType));

			// Find the assigned service
			TOperatePointService pointService = ServiceCompositor.GetInterface(pointType);

			// Get the associated point actor
			TPointActor pointActor = _pointActorDictionary[pointService];

			// Return the function, taking care of pending delayed freezes
			return () =>
			{
				// Handle delayed freeze
				int delayedFreezeCount = _delayedFreezeCountDictionary[pointService];
				// Freezes that were postponed are applied just before the actor is first used, so
				// only actors actually used pay for freezing.
				if (delayedFreezeCount != 0)
				{
					// Make all requested freezes
					for (int i = 0; i < delayedFreezeCount; i++)
					{
						// One real Freeze per postponed freeze; a nesting depth of 3 gives three
						// calls, matched later by three Thaw calls.
						pointActor.Freeze();
					}

					// Set to zero
					_delayedFreezeCountDictionary[pointService] = 0;
				}

				// Done
				return pointActor;
			};
		}

		protected override void OnFreeze()
		{
			base.OnFreeze();

			// Since freezing is expensive, simply increase the delayed request count
			foreach (TOperatePointService pointService in _pointActorDictionary.Keys)
			{
				// Each freeze only increments a count; no underlying actor is touched yet.
				_delayedFreezeCountDictionary[pointService] = _delayedFreezeCountDictionary[pointService] + 1;
			}
		}

		protected override void OnThaw()
		{
			base.OnThaw();

			// Pass on to all underlying actors, while taking care of pending delayed freezes
			foreach (KeyValuePair<TOperatePointService, TPointActor> keyValue in _pointActorDictionary)
			{
				TOperatePointService servicePoint = keyValue.Key;
				int delayedFreezeCount = _delayedFreezeCountDictionary[servicePoint];
				// A pending count means that actor was never really frozen for this level, so the
				// count is decremented and no Thaw is sent.
				if (delayedFreezeCount != 0)
				{
					// Remove one
					_delayedFreezeCountDictionary[servicePoint] = delayedFreezeCount - 1;
				}
				else
				{
					// Count at zero means the actor was really frozen, so it must be thawed.
					keyValue.Value.Thaw();
				}
			}
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// Keyed by reference, like the actor dictionary, so both share exactly the same keys.
		/// </summary>
		[NotNull]
		private readonly Dictionary<TOperatePointService, int> _delayedFreezeCountDictionary = new Dictionary<TOperatePointService, int>(ReferenceEqualityComparer<TOperatePointService>.Default);
		[ElementsNotNull]
		[NotNull]
		private readonly Dictionary<TOperatePointService, TPointActor> _pointActorDictionary = new Dictionary<TOperatePointService, TPointActor>(ReferenceEqualityComparer<TOperatePointService>.Default);
	}
}
