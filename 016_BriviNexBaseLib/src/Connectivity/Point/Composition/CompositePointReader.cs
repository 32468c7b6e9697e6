namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
	#region Using directives
	using System;
	using System.Runtime.InteropServices;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Diagnostics;
	using BriviNex.BaseLib.Licensing;
	using BriviNex.BaseLib.Testing;
	#endregion

	/// -summary-
	/// A point reader that delegates its operations to point readers corresponding to other read point services, using a point service compositor.
	/// -summary-
	[CLSCompliant(true), ComVisible(false)]
	[InheritTesters(false)]
	public class CompositePointReader : CompositePointActor<IReadPointService, IPointReader>, IPointReader
	{
		/// -summary-
		/// Initializes a new instance of the <see cref="CompositePointReader" /> class.
		/// -summary-
		/// <param name="serviceCompositor">The service compositor.</param>
		public CompositePointReader([ElementsNotNull] [NotNull] ReadPointServiceCompositor serviceCompositor)
			: base(Always.PassThroughAllNonNull(serviceCompositor, nameof(serviceCompositor))) { }

		/// -summary-
		/// Reads an arguments instance associated with a point.
		/// -summary-
		/// <param name="point">The point.</param>
		/// <param name="parameters">The read parameters.</param>
		/// <param name="arguments">The read arguments.</param>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(LicensingException))]
		[Throws(typeof(NotSupportedException))]
		public void Read(object point, object parameters, object arguments)
		{
			// All three are checked before lookup, so null input never reaches a service.
			Always.RequiresNotNull(point, nameof(point));
			Always.RequiresNotNull(parameters, nameof(parameters));
			Always.RequiresNotNull(arguments, nameof(arguments));

			// Get the reader to use and read with it
			GetPointActorFunc(point.GetType())().Read(point, parameters, arguments);
		}

		/// -summary-
		/// Creates an actor corresponding to the specified service.
		/// -summary-
		/// <param name="operatePointService">The operate point service.</param>
		/// -returns-The newly created point actor.
		protected override IPointReader CreateActor(IReadPointService operatePointService)
		{
			Always.RequiresNotNull(operatePointService, nameof(operatePointService));

			// Each service supplies its own reader; the composite only routes to it.
			return operatePointService.CreateReader();
		}
	}
}
