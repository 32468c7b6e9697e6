using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.BaseLib.Connectivity.Point
{
	#region Interface IPointSubscriber

	/// <summary>
	/// Interface to point-based Subscriber operation.
	/// </summary>
	/// <remarks>
	/// <para>
	/// An instance of this interface can be obtained using the <see cref="ISubscribePointService.CreateSubscriber"/>
	/// method.
	/// </para>
	/// <para>
	/// Calling methods on an instance of a class that implements this interface
	/// is not thread safe. Thread safety must be provided by the caller where applicable.
	/// </para>
	/// </remarks>
	[CLSCompliant(true), ComVisible(false)]
	public interface IPointSubscriber : IPointActor
	{
		#region Events

		/// <summary>
		/// Occurs when the value and/or status of referenced point changes.
		/// </summary>
		event EventHandler<PointChangedEventArgs> PointChanged;

		#endregion

		#region Methods

		/// <summary>
		/// Initiates subscribing to the subscriber data source. When new data comes, the <see cref="PointChanged"/> event occurs.
		/// </summary>
		/// <param name="state">The custom state, accepted as-is.</param>
		/// <param name="point">The point on which to operate. Must be a subclass of <see cref="SubscribePoint"/>. Cannot be null.</param>
		/// <param name="parameters">
		/// Point options. Type of the <paramref name="parameters"/> variable is dependent on
		/// the point class that is used (see the subclass of <see cref="SubscribePoint"/> for details). Cannot be null.
		/// </param>
		/// <param name="arguments">
		/// Caller-allocated object that accepts the single point read value. Cannot be null.
		/// </param>
		/// <returns>An object that represents this (and only this) subscription.</returns>
		/// <remarks>
		/// <para>
		/// To deactivate the subscription, call the <see cref="Unsubscribe"/> method.
		/// </para>
		/// </remarks>
		[CanBeNull]
		[Throws(typeof(ArgumentNullException)), Throws(typeof(LicensingException)), Throws(typeof(NotSupportedException))]
		object Subscribe([CanBeNull] object state,
			[NotNull] object point, [NotNull] object parameters, [NotNull] object arguments);

		/// <summary>
		/// Terminates the specific subscriber operation.
		/// </summary>
		/// <param name="handle">
		/// Handle to the specific subscriber operation (returned previously by the <see cref="Subscribe"/> operation).
		/// </param>
		[Throws(typeof(LicensingException))]
		void Unsubscribe([CanBeNull] object handle);

		#endregion
	}

	#endregion
}
