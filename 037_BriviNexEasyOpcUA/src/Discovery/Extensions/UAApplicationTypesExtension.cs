using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Discovery.Extensions
{
    /// <summary>
    ///    Provides extension methods for the <see cref="UAApplicationTypes" /> enumeration.
    /// </summary>
    [ComVisible(false)]
    [PublicAPI]
    public static class UAApplicationTypesExtension
    {
        /// <summary>
        ///    Indicates whether the current value of <see cref="UAApplicationTypes" /> enumeration corresponds
        ///    to a permitted combination of values defined in the enumeration.
        /// </summary>
        /// <returns>
        ///    <c>true</c> if the current value corresponds to a permitted combination,
        ///    otherwise <c>false</c>.
        /// </returns>
        public static bool IsPermittedCombination(this UAApplicationTypes applicationType)
        {
            return IsPermittedCombination(applicationType, true);
        }

        /// <summary>
        ///    Gets whether <see cref="UAApplicationTypes" /> enumeration value
        ///    represents a client application.
        /// </summary>
        /// <returns>
        ///    <c>true</c> if represents a client application, otherwise <c>false</c>.
        /// </returns>
        public static bool IsClient(this UAApplicationTypes applicationType)
        {
            // True whenever the Client bit is set, including within ClientOrServer.
            return (applicationType & UAApplicationTypes.Client) != 0;
        }

        /// <summary>
        ///    Gets whether <see cref="UAApplicationTypes" /> enumeration value
        ///    represents a discovery server application.
        /// </summary>
        /// <returns>
        ///    <c>true</c> if represents a discovery server application, otherwise <c>false</c>.
        /// </returns>
        public static bool IsDiscoveryServer(this UAApplicationTypes applicationType)
        {
            return (applicationType & UAApplicationTypes.DiscoveryServer) != 0;
        }

        /// <summary>
        ///    Gets whether <see cref="UAApplicationTypes" /> enumeration value
        ///    represents a server application.
        /// </summary>
        /// <returns>
        ///    <c>true</c> if represents a server application, otherwise <c>false</c>.
        /// </returns>
        public static bool IsServer(this UAApplicationTypes applicationType)
        {
            return (applicationType & UAApplicationTypes.Server) != 0;
        }

        /// <summary>
        /// Maps any flag value to one of the four values accepted by ToSdkApplicationType, so the
        /// result never reaches its throwing default branch.
        /// </summary>
        internal static UAApplicationTypes SanitizePermittedCombination(
            this UAApplicationTypes applicationType)
        {
            // The combined check must come first; otherwise Client|Server would be reduced to
            // Server alone by the next test.
            if (applicationType.IsServer() && applicationType.IsClient())
                return UAApplicationTypes.ClientOrServer;

            if (applicationType.IsServer())
                return UAApplicationTypes.Server;

            if (applicationType.IsClient())
                return UAApplicationTypes.Client;

            // Discovery server ranks below client and server, so Server|DiscoveryServer becomes
            // Server and the discovery flag is dropped.
            if (applicationType.IsDiscoveryServer())
                return UAApplicationTypes.DiscoveryServer;

            // Zero, or bits matching no known flag, fall back to Server rather than failing.
            return UAApplicationTypes.Server;
        }

        /// <summary>
        /// Accepts only the four exact permitted values; any other combination, including zero,
        /// throws ArgumentException, so callers should sanitize first.
        /// </summary>
        internal static Opc.Ua.ApplicationType ToSdkApplicationType(
            this UAApplicationTypes applicationType)
        {
            switch (applicationType)
            {
                case UAApplicationTypes.Server:
                    return Opc.Ua.ApplicationType.Server;

                case UAApplicationTypes.Client:
                    return Opc.Ua.ApplicationType.Client;

                case UAApplicationTypes.ClientOrServer:
                    return Opc.Ua.ApplicationType.ClientAndServer;

                case UAApplicationTypes.DiscoveryServer:
                    return Opc.Ua.ApplicationType.DiscoveryServer;
                default:
                    throw new ArgumentException(
                        "The specified OPC UA application types do not represent a valid combination.",
                        nameof(applicationType)).SetErrorId("BriviNex.{1607FDD5}");
            }
        }

        /// <summary>
        /// With allowNone, zero counts as permitted, meaning "no type specified"; the public
        /// overload always passes true.
        /// </summary>
        private static bool IsPermittedCombination(this UAApplicationTypes applicationType, bool allowNone)
        {
            if (allowNone && applicationType == 0)
                return true;

            // Exact equality is required, so extra bits or mixes such as Client|DiscoveryServer
            // are rejected even though each flag alone is allowed.
            return applicationType == UAApplicationTypes.Server
                || applicationType == UAApplicationTypes.Client
                || applicationType == UAApplicationTypes.ClientOrServer
                || applicationType == UAApplicationTypes.DiscoveryServer;
        }
    }
}
