/*
 * Declares integer event ids for trace and event-log entries from the UA client, grouped in blocks
 * of a hundred by subject. The class holds only compile-time constants and no state, so nothing
 * needs initializing or calling in any order.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Diagnostics
{
    /// <summary>
    /// New in version 2.28: Contains EventIDs for System.Diagnostics.Trace and EventLog.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The format of the EventIDs is: AAABBBB, where AAA = area (component of OPC Contracts) and BBBB is the event.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public static class EasyUAClientEventIds
    {
        /// <summary>
        /// Callback errors take the 100s block. Read as seven digits AAABBBB, 101 is area 000 and
        /// event 0101; every id here is below 10000, so all of them fall in area 000.
        /// </summary>
        public const int CallbackError = 101;
        public const int SendCallbackError = 102;

        /// <summary>
        /// Overflow ids come in pairs. Each odd value names an overflow and the even value after it
        /// names the matching Clearing event, for example 1101 and 1102 for data change
        /// notifications.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing",
            Justification = "This is not something that can be 'spell-checked' correctly, as it is a dynamically composite name")]
        public const int EnqueuingDataChangeNotificationOverflow = 1101;
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing",
            Justification = "This is not something that can be 'spell-checked' correctly, as it is a dynamically composite name")]
        public const int EnqueuingDataChangeNotificationOverflowClearing = 1102;
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing",
            Justification = "This is not something that can be 'spell-checked' correctly, as it is a dynamically composite name")]
        public const int EnqueuingEventNotificationOverflow = 1103;
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing",
            Justification = "This is not something that can be 'spell-checked' correctly, as it is a dynamically composite name")]
        public const int EnqueuingEventNotificationOverflowClearing = 1104;
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing",
            Justification = "This is not something that can be 'spell-checked' correctly, as it is a dynamically composite name")]
        public const int EnqueuingServerConditionChangedOverflow = 1105;
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing",
            Justification = "This is not something that can be 'spell-checked' correctly, as it is a dynamically composite name")]
        public const int EnqueuingServerConditionChangedOverflowClearing = 1106;

        /// <summary>
        /// Licensing ids take the 1200s block. Because these members are const, callers copy their
        /// values in when they compile, so renumbering any id means rebuilding the assemblies that
        /// use it.
        /// </summary>
        public const int LicensingStarted = 1201;
        public const int LicensingCheckInvalid = 1202;
        public const int LicensingCheckValid = 1203;
    }
}
