using System.Runtime.InteropServices;
using BriviNex.BaseLib.Communication;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the <see cref="CommunicationConnectionState"/> enumeration.
/// </summary>
[ComVisible(false)]
public static class CommunicationConnectionStateExtension
{
    /// <summary>
    /// And-operation of two communication connection states.
    /// </summary>
    /// <param name="connectionState">
    /// A <see cref="CommunicationConnectionState"/> enumeration value.
    /// </param>
    /// <param name="other">
    /// Another <see cref="CommunicationConnectionState"/> enumeration value.
    /// </param>
    /// <returns>
    /// The resulting <see cref="CommunicationConnectionState"/> value.
    /// </returns>
    public static CommunicationConnectionState And(this CommunicationConnectionState connectionState, CommunicationConnectionState other)
    {
        // Disconnected dominates: if either side is disconnected the combination is disconnected,
        // whatever the other state.
        if (connectionState == CommunicationConnectionState.Disconnected || other == CommunicationConnectionState.Disconnected)
        {
            return CommunicationConnectionState.Disconnected;
        }
        if (connectionState == CommunicationConnectionState.Connected)
        {
            // Connected is the neutral element, so the combination takes the other state
            // unchanged, including Connected and Connected.
            return other;
        }
        if (other == CommunicationConnectionState.Connected)
        {
            return connectionState;
        }
        // Both sides must be Connecting to stay Connecting; any mix of Connecting and
        // Disconnecting, or two Disconnecting states, falls through to Disconnecting.
        if (connectionState == CommunicationConnectionState.Connecting && other == CommunicationConnectionState.Connecting)
        {
            return CommunicationConnectionState.Connecting;
        }
        return CommunicationConnectionState.Disconnecting;
    }

    /// <summary>
    /// Determines whether this object represents a steady state, i.e. the corresponding communication object (like
    /// a client) is either in Disconnected or Connected state.
    /// </summary>
    /// <returns>
    /// true if it is steady; otherwise, false.
    /// </returns>
    public static bool IsSteady(this CommunicationConnectionState connectionState)
    {
        // Connecting and Disconnecting, and any other value, count as transitional.
        return connectionState == CommunicationConnectionState.Connected || connectionState == CommunicationConnectionState.Disconnected;
    }
}
