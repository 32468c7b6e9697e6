using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// <b>UAEventNotifiers</b> class is a class of constants.
    /// </summary>
	/// <remarks>
	/// <para><b>UAEventNotifiers</b> class represents a set of bit flags used to specify if a client can subscribe to events on an object or if the Server supports reading or writing historical events for the object.</para>
	/// </remarks>
	[ComVisible(false)]
	public static class UAEventNotifiers
	{
		/// <summary>
		/// The object does not generate events.
		/// </summary>
		public const byte None = 0;

		/// <summary>
		/// The object can be subscribed to for events.
		/// </summary>
		public const byte SubscribeToEvents = 1 << 0;

		/// <summary>
		/// The Server is capable of reading historical events of the object.
		/// </summary>
		public const byte HistoryRead = 1 << 2;

		/// <summary>
		/// The Server is capable of updating historical events of the object.
		/// </summary>
		public const byte HistoryWrite = 1 << 3;
	}
}
