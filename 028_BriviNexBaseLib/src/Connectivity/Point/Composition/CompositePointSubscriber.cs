using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
	/// <summary>
	/// Encapsulates other subscribers.
	/// </summary>
	[CLSCompliant(true)]
	// ReSharper disable once RedundantNameQualifier
	[System.Runtime.InteropServices.ComVisible(false)]
	[BriviNex.BaseLib.Testing.InheritTesters(false)]
	public class CompositePointSubscriber : CompositePointActor<ISubscribePointService, IPointSubscriber>, IPointSubscriber
	{
		#region Fields

		[NotNull]
		private readonly HandleManager<KeyValuePair<Func<IPointSubscriber>, object>> _handleManager =
			new HandleManager<KeyValuePair<Func<IPointSubscriber>, object>>();

		#endregion

		#region Construction and Destruction

		/// <summary>
		/// Constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public CompositePointSubscriber([NotNull] SubscribePointServiceCompositor serviceCompositor)
			: base(serviceCompositor)
		{
			// Code Contracts
			ContractUtils.RequiresNotNull(serviceCompositor, "serviceCompositor");
		}

		/// <summary>
		/// Destructor.
		/// </summary>
		~CompositePointSubscriber()
		{
			// Unsubscribe all the subscribers
			PointActors.ForEach(subscriber => subscriber.PointChanged -= SubscriberPointChanged);
		}

		#endregion

		#region Invariant

#if CONTRACTS_FULL

		/// <summary>
		/// Object invariant method required by Code Contracts.
		/// </summary>
		[ContractInvariantMethod, UsedImplicitly]
		private void ObjectInvariant()
		{
			// Code Contracts
			Contract.Invariant(_handleManager != null);
		}

#endif

		#endregion

		#region IPointSubscriber Members

		/// <summary>
		/// Event being triggered when a change to a point value occurs.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<PointChangedEventArgs> PointChanged;

		#endregion

		/// <summary>
		/// Creates a subscriber object.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override IPointSubscriber CreateActor(ISubscribePointService operatePointService)
		{
			return operatePointService.CreateSubscriber();
		}

		/// <summary>
		/// This method is called when the <see cref="PointChanged"/> event occurs.
		/// </summary>
		/// <param name="e">Event data related to the event</param>
		protected virtual void OnPointChanged([NotNull] PointChangedEventArgs e)
		{
			// Code Contracts
			ContractUtils.RequiresNotNull(e, "e");
		}

		// ReSharper disable UnusedParameter.Local

		private void SubscriberPointChanged([NotNull] object sender, [NotNull] PointChangedEventArgs pointChangedEventArgs)
		{
			// Code Contracts
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(pointChangedEventArgs, "pointChangedEventArgs");
		}

		// ReSharper restore UnusedParameter.Local
	}
}
