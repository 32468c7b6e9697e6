using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Event Notifiers (a bitfield).
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Notifiers")]
    public static class UAEventNotifiers
    {
        /// <summary>
        /// No node can be used to subscribe to events.
        /// </summary>
        public const byte None = 0;

        /// <summary>
        /// A node can be used to subscribe to events.
        /// </summary>
        public const byte SubscribeToEvents = 1<<0;

        /// <summary>
        /// A node can be used to read historical events.
        /// </summary>
        /// <remarks>
        /// A node supports the reading of Historical Events if HistoryRead is set.
        /// </remarks>
        public const byte HistoryRead = 1<<2;

        /// <summary>
        /// A node can be used to write historical events.
        /// </summary>
        /// <remarks>
        /// A node supports the updating of Historical Events if HistoryWrite is set.
        /// </remarks>
        public const byte HistoryWrite = 1<<3;
    }
}
