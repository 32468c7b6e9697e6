using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Names of all defined SecurityPolicy URI strings.
    /// </summary>
    /// <remarks>
    /// This is implemented as a static class of string constants and not an enumeration in order to allow use
    /// of custom URI strings, e.g. from an OPC server.
    /// </remarks>
    /// <seealso href="http://opcfoundation.org/UA/SecurityPolicy">SecurityPolicy URIs</seealso>
    [ComVisible(false)]
    public static class UASecurityPolicyUriStrings
    {
        /// <summary>
        /// Name of the string corresponding to <c>Basic128Rsa15</c> constant in the OPC UA historical code library.
        /// </summary> 
        public const string Basic128Rsa15 = "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15";

        /// <summary>
        /// Name of the string corresponding to <c>Basic256Sha256</c> constant in the OPC UA historical code library.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="Sha")]
        public const string Basic256Sha256 = "http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256";

        /// <summary>
        /// Name of the string corresponding to <c>Basic256</c> constant in the OPC UA historical code library.
        /// </summary>
        public const string Basic256 = "http://opcfoundation.org/UA/SecurityPolicy#Basic256";

        /// <summary>
        /// Name of the string corresponding to <c>None</c> constant in the OPC UA historical code library.
        /// </summary> 
        public const string None = "http://opcfoundation.org/UA/SecurityPolicy#None";

        /// <summary>
        /// Name of the string corresponding to <c>Https</c> constant in the OPC UA historical code library.
        /// </summary> 
        public const string Https = "http://opcfoundation.org/UA/SecurityPolicy#Https";
    }
}
