using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Utilities.Internal
{
    /// <summary>
    /// OPC UA-specific Error IDs.
    /// </summary>
    [ComVisible(false)]
    public static class UAErrorIds
    {
        // BriviNex.AlleRoCore

        /// <summary>
        /// Error ID for «The client instance certificate private key is not password-protected.»
        /// </summary>
        public const string CertificatePrivateKeyNotPasswordProtected = "BriviNex.{BCFCE005}";
    }
}
