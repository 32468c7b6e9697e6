using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Communication;

namespace BriviNex.BaseLib.Extensions.Internal
{
	/// <summary>
	/// Extension methods for the <see cref="CommunicationConnectionState"/> enumeration.
	/// </summary>
	[ComVisible(false)]
	public static class ConnectionStateExtension
	{
		/// <summary>
		/// Combines two connection states into one.
		/// </summary>
		public static CommunicationConnectionState And(this CommunicationConnectionState connectionState, CommunicationConnectionState other)
		{
			// Disconnected dominates: if either side is fully down, the combined state is
			// Disconnected whatever the other is doing.
			if (connectionState == CommunicationConnectionState.Disconnected ||
			 other == CommunicationConnectionState.Disconnected)
			{
				return CommunicationConnectionState.Disconnected;
			}

			// Connected is neutral, so the combined state follows the other side; both Connected
			// gives Connected.
			if (connectionState == CommunicationConnectionState.Connected)
				return other;
			if (other == CommunicationConnectionState.Connected)
				return connectionState;
			if (connectionState == CommunicationConnectionState.Connecting &&
			 other == CommunicationConnectionState.Connecting)
			{
				return CommunicationConnectionState.Connecting;
			}

			// Remaining pairs mix Connecting with Disconnecting, or are both Disconnecting, and
			// yield Disconnecting, so it outranks Connecting.
			return CommunicationConnectionState.Disconnecting;
		}

		/// <summary>
		/// Returns <c>true</c> if the connection state is one of "steady" states, which means that it will stay in the same state
		/// until there is some active operation.
		/// </summary>
		public static bool IsSteady(this CommunicationConnectionState connectionState)
		{
			// Connecting and Disconnecting are transitional and return false.
			return connectionState == CommunicationConnectionState.Disconnected ||
			 connectionState == CommunicationConnectionState.Connected;
		}
	}
}
