namespace BriviNex.Office.Excel
{
    using System;
    using System.Runtime.InteropServices;

    using Microsoft.Office.Interop.Excel;

    /// <summary>
    /// A <see cref="IRTDUpdateEvent"/> implementation that does nothing.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class DummyRTDUpdateEvent : IRTDUpdateEvent
    {
        /// <summary>
        /// Notifies the server that data is available.
        /// </summary>
        public void UpdateNotify()
        {
        }

        /// <summary>
        /// Notifies the server that it is disconnected from the client.
        /// </summary>
        public void Disconnect()
        {
        }

        /// <summary>
        /// Gets or sets the delay in seconds for sending heartbeat messages to the server.
        /// </summary>
        public int HeartbeatInterval
        {
            // Stores what is assigned and returns it. It starts at zero, and nothing in this class
            // reads it.
            get; set;
        }
    }
}
