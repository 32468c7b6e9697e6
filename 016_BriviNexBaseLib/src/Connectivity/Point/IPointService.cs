using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Connectivity.Point
{
	#region Interface IPointService

	/// <summary>
	/// Basic point service interface.
	/// </summary>
	[CLSCompliant(true), ComVisible(false)]
	public interface IPointService
	{
		#region Methods

		/// <summary>
		/// Returns a value that tells whether a specific point type is supported.
		/// </summary>
		/// <param name="pointType">
		/// The point type, which can be some of the supported types like <see cref="ReadPoint"/>.
		/// Cannot be null.
		/// </param>
		bool Supports([NotNull] Type pointType);

		#endregion
	}

	#endregion
}
