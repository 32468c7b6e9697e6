using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.BaseLib.Connectivity.Point
{
	#region Interface IPointReader

	/// <summary>
	/// Interface to point-based Read operation.
	/// </summary>
	/// <remarks>
	/// <para>
	/// An instance of this interface can be obtained using the <see cref="IReadPointService.CreateReader"/>
	/// method.
	/// </para>
	/// <para>
	/// Calling methods on an instance of a class that implements this interface
	/// is not thread safe. Thread safety must be provided by the caller where applicable.
	/// </para>
	/// </remarks>
	[CLSCompliant(true), ComVisible(false)]
	public interface IPointReader : IPointActor
	{
		#region Methods

		/// <summary>
		/// Performs the Read operation.
		/// </summary>
		/// <param name="point">The point on which to operate. Must be a subclass of <see cref="ReadPoint"/>. Cannot be null.</param>
		/// <param name="parameters">
		/// Point parameters. Type of the <paramref name="parameters"/> variable is dependent on
		/// the point class that is used (see that class for details). Cannot be null.
		/// </param>
		/// <param name="arguments">
		/// Caller-allocated object that accepts the single point read value. Type of the <paramref name="arguments"/> variable is dependent on
		/// the point class used (see that class for details). Cannot be null.
		/// </param>
		[Throws(typeof(ArgumentNullException)), Throws(typeof(LicensingException)), Throws(typeof(NotSupportedException))]
		void Read([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments);

		#endregion
	}

	#endregion
}
