using System.Runtime.InteropServices;
namespace BriviNex.EasyOpc.UA.Discovery.Extensions
{
    /// <summary>
    /// Extension class providing extension methods for <see cref="UAApplicationTypes"/> structure.
    /// </summary>
    [ComVisible(false)]
    public static class UAApplicationTypesExtension
    {
        /// <summary>
        /// Returns whether the instance represents a permitted combination.
        /// </summary>
        /// <param name="applicationType">The application type instance.</param>
        /// <returns>
        /// <c>True</c> if the instance represents a permitted combination, <c>False</c> if it does not.
        /// </returns>
        public static bool IsPermittedCombination(this UAApplicationTypes applicationType)
        {
            // The public overload treats the default (no flags) value as permitted.
            return IsPermittedCombination(applicationType, allowNone: true);
        }

        /// <summary>
        /// Returns whether this instance represents a client.
        /// </summary>
        /// <param name="applicationType">The application type instance.</param>
        /// <returns>
        /// <c>True</c> if this instance represents a client, <c>False</c> if it does not.
        /// </returns>
        public static bool IsClient(this UAApplicationTypes applicationType)
        {
            // True whenever the Client bit is set, including in combined values such as
            // ClientOrServer.
            return (applicationType & UAApplicationTypes.Client) != 0;
        }

        /// <summary>
        /// Returns whether this instance represents a discovery server.
        /// </summary>
        /// <param name="applicationType">The application type instance.</param>
        /// <returns>
        /// <c>True</c> if this instance represents a discovery server, <c>False</c> if it does not.
        /// </returns>
        public static bool IsDiscoveryServer(this UAApplicationTypes applicationType)
        {
            return (applicationType & UAApplicationTypes.DiscoveryServer) != 0;
        }

        /// <summary>
        /// Returns whether this instance represents a server.
        /// </summary>
        /// <param name="applicationType">The application type instance.</param>
        /// <returns>
        /// <c>True</c> if this instance represents a server, <c>False</c> if it does not.
        /// </returns>
        public static bool IsServer(this UAApplicationTypes applicationType)
        {
            return (applicationType & UAApplicationTypes.Server) != 0;
        }

        /// <summary>
        /// Turns this owner value to the most permitted combination which is no more permitting that this one.
        /// </summary>
        /// <param name="applicationType">The application type instance.</param>
        public static UAApplicationTypes SanitizePermittedCombination(this UAApplicationTypes applicationType)
        {
            // Server and Client are checked before DiscoveryServer, so a value combining
            // DiscoveryServer with either of them loses the DiscoveryServer bit.
            if (applicationType.IsServer() && applicationType.IsClient())
                return UAApplicationTypes.ClientOrServer;
            if (applicationType.IsServer())
                return UAApplicationTypes.Server;
            if (applicationType.IsClient())
                return UAApplicationTypes.Client;
            if (applicationType.IsDiscoveryServer())
                return UAApplicationTypes.DiscoveryServer;
            // With no recognised bit set, including zero, the result falls back to Server. The
            // result is therefore never the default value.
            return UAApplicationTypes.Server;
        }

        #region Private methods
        //=== Private methods ==================================================

        private static bool IsPermittedCombination(this UAApplicationTypes applicationType, bool allowNone)
        {
            // Zero is accepted only when allowNone is set. Any other value must equal one of the
            // four permitted values exactly; supersets are rejected.
            if (allowNone && applicationType == default)
                return true;
            if (applicationType == UAApplicationTypes.Server)
                return true;
            if (applicationType == UAApplicationTypes.Client)
                return true;
            if (applicationType == UAApplicationTypes.ClientOrServer)
                return true;
            if (applicationType == UAApplicationTypes.DiscoveryServer)
                return true;
            return false;
        }

        //======================================================================
        #endregion // Private methods
    }
}
