using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Connectivity.Point
{
	#region Interface IPointActor

	/// <summary>
	/// Basic interface to a point-based actor that supports freeze/thaw operations.
	/// </summary>
	/// <remarks>
	/// <para>
	/// See the individual methods and properties for details about their threading characteristics.
	/// </para>
	/// </remarks>
	[CLSCompliant(true), ComVisible(false)]
	public interface IPointActor
	{
		/// <summary>
		/// Gets a value that tells whether the actor is frozen.
		/// </summary>
		bool IsFrozen { get; }

		/// <summary>
		/// Freezes all the operations (if not already frozen), so no new accepted
		/// instances of operation actors are allowed.
		/// </summary>
		/// <seealso cref="Thaw"/>
		void Freeze();

		/// <summary>
		/// Releases freeze from all the operations (if earlier frozen), so new accepted
		/// instances of operation actors are allowed again.
		/// </summary>
		/// <seealso cref="Freeze"/>
		void Thaw();
	}

	#endregion
}
