namespace BriviNex.BaseLib.Connectivity.Point.Reactive
{
	#region Using directives
	using System;
	using System.Diagnostics;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Diagnostics;
	using BriviNex.BaseLib.Licensing;
	using BriviNex.BaseLib.Reactive;
	#endregion

	/// -summary-
	/// A class that represents an observable that modifies another observable by writing the point before any subscriptions are placed.
	/// -summary-
	[ComVisible(false)]
	public class PointWriteFirstObservable<T> : ForwardingObservable<T>
	{
		/// -summary-
		/// Creates a new instance of the <see cref="PointWriteFirstObservable{T}" /> class.
		/// -summary-
		/// <param name="innerObservable">The inner observable.</param>
		/// <param name="writePointService">A reference to the <see cref="BriviNex.BaseLib.Connectivity.Point.IWritePointService" />.</param>
		/// <param name="point">The subscribed point.</param>
		/// <param name="parameters">The subscription parameters</param>
		/// <param name="arguments">The subscription arguments.</param>
		public PointWriteFirstObservable([NotNull] IObservable<T> innerObservable, [NotNull] IWritePointService writePointService, [NotNull] object point,
				[NotNull] object parameters, [NotNull] object arguments)
		: base(Always.PassThroughNonNull(innerObservable, nameof(innerObservable)))
		{
			// The inner observable is checked in the base constructor call; the remaining
			// arguments are checked here.
			Always.RequiresNotNull(writePointService, nameof(writePointService));
			Always.RequiresNotNull(point, nameof(point));
			Always.RequiresNotNull(parameters, nameof(parameters));
			Always.RequiresNotNull(arguments, nameof(arguments));

			_writePointService = writePointService;
			_point = point;
			_parameters = parameters;
			_arguments = arguments;
		}

		/// -summary-
		/// Gets the Arguments.
		/// -summary-
		[NotNull]
		public object Arguments => _arguments;

		/// -summary-
		/// Gets the Parameters.
		/// -summary-
		[NotNull]
		public object Parameters => _parameters;

		/// -summary-
		/// Gets the associated point.
		/// -summary-
		[NotNull]
		public object Point => _point;

		/// -summary-
		/// Gets the point subscription service used for writing.
		/// -summary-
		[NotNull]
		public IWritePointService WritePointService => _writePointService;

		/// -summary-
		/// Subscribes an observer to the observable sequence.
		/// -summary-
		/// <param name="observer">Observer to notify of changes.</param>
		/// -returns-
		/// Disposable which must be disposed to unsubscribe.
		/// -returns-
		[NotNull]
		public override IDisposable Subscribe([NotNull] IObserver<T> observer)
		{
			// The check comes first so a null observer never causes a write.
			Always.RequiresNotNull(observer, nameof(observer));

			// First write the point
			Write();

			// Do the subscribe
			return base.Subscribe(observer);
		}

		[Throws(typeof(LicensingException))]
		[Throws(typeof(NotSupportedException))]
		protected virtual void Write()
		{
			// A new writer is created for every write.
			_writePointService.CreateWriter().Write(_point, _parameters, _arguments);
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private readonly object _arguments;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private readonly object _parameters;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private readonly object _point;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private readonly IWritePointService _writePointService;
	}
}
