/*
 * Event IDs for licensing: start, then an invalid or a valid check, numbered 1201 to 1203.
 */
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Event IDs for common licensing
    /// </summary>
    [ComVisible(false)]
    public static class CommonLicensingEventIds
    {
        public const int LicensingStarted = 1201;
        public const int LicensingCheckInvalid = 1202;
        public const int LicensingCheckValid = 1203;
    }
}
