/*
 * Integer event IDs for EasyAEClient diagnostics: callback errors sit in the 100s and overflow
 * events in the 1100s, and each overflow ID is followed by its Clearing counterpart one higher.
 */
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Diagnostics
{
    /// <summary>
    /// Provides constants for EasyAEClient event IDs.
    /// </summary>
    [ComVisible(false)]
    public static class EasyAEClientEventIds
    {
        public const int CallbackError = 101;

        public const int SendCallbackError = 102;

        public const int CallbackEnqueuerOverflow = 1101;

        public const int CallbackEnqueuerOverflowClearing = 1102;

        public const int EnqueuingNotificationOverflow = 1105;

        public const int EnqueuingNotificationOverflowClearing = 1106;
    }
}
