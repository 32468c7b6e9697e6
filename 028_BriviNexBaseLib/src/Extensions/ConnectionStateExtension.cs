using System.Runtime.InteropServices;


namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Extension methods for the <see cref="ConnectionState"/> enumeration.
    /// </summary>
    [ComVisible(false)]
    public static class ConnectionStateExtension
    {
        #region Public
        /// <summary>
        /// Given ourselves (the current connection state) and other connection state (for example that of a server), returns the resulting
        /// connection state of the whole session.
        /// </summary>
        /// <param name="connectionState">The current connection state.</param>
        /// <param name="other">Other connection state.</param>
        /// <returns>Connection state.</returns>
        /// <remarks>
        /// The resulting connection state considers these cases:
        /// * If any of the two states is disconnected, the resulting state is disconnected.
        /// * If any of the two states is connecting and the other connected, the resulting state is connecting.
        /// * If any of the two states is disconnecting and the other connected, the resulting state is disconnecting.
        /// * If any of the two states is disconnecting and the other connecting, the resulting state is disconnecting. 
        /// * Otherwise, the two states are equal and the resulting state is equal as well.
        /// </remarks>
        /// <seealso cref="ConnectionState"/>
        public static ConnectionState And(this ConnectionState connectionState, ConnectionState other)
        {
            // Disconnected wins over every other state, so it is checked first.
            if (connectionState == ConnectionState.Disconnected || other == ConnectionState.Disconnected)
                return ConnectionState.Disconnected;

            // Connected is neutral. For example, Connected And Connecting gives Connecting.
            if (connectionState == ConnectionState.Connected)
                return other;

            if (other == ConnectionState.Connected)
                return connectionState;

            // Here both states are Connecting or Disconnecting. Any Disconnecting in the pair
            // makes the result Disconnecting.
            if (connectionState == ConnectionState.Connecting && other == ConnectionState.Connecting)
                return ConnectionState.Connecting;

            return ConnectionState.Disconnecting;
        }
        #endregion
    }
}
