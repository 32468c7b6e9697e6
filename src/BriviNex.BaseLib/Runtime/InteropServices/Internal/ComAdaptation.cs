using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.BaseLib.Runtime.InteropServices.Internal
{
	/// <summary>
	///   Contains <see cref="ComInterfaceType" /> values used for interface marshaling.
	/// </summary>
	[ComVisible(false)]
	public static class ComAdaptation
	{
		#region Public Constants

		/// <summary>
		///   The <see cref="ComInterfaceType" /> value used for marshaling of incomiong interfaces.
		/// </summary>
		public const ComInterfaceType IngoingInterfaceType = ComInterfaceType.InterfaceIsIUnknown;

		/// <summary>
		///   The <see cref="ComInterfaceType" /> value used for marshaling of outgoing interfaces.
		/// </summary>
		public const ComInterfaceType OutgoingInterfaceType = ComInterfaceType.InterfaceIsIUnknown;

		#endregion
	}
}
