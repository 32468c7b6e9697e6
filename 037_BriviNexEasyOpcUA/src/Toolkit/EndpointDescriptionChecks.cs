using System;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Endpoint description checks.
    /// </summary>
    [Flags]
    internal enum EndpointDescriptionChecks
    {
        /// <summary>
        /// With no flags set, the endpoint description is not checked at all.
        /// </summary>
        None = 0,

        // URL
        EndpointUrl = 0x00000001,

        // Server application.
        ServerApplication = 0x00000002,

        // Server certificate.
        ServerCertificate = 0x00000004,

        // Message security mode.
        SecurityMode = 0x00000008,


        /// <summary>
        /// Checks the security policy URI of the endpoint.
        /// </summary>
        SecurityPolicyUri = 0x00000010,

        // User identity tokens.
        UserIdentityTokens = 0x00000020,

        /// <summary>
        /// Used to verify that the Transport Profile is compatible with the Server.
        /// </summary>
        TransportProfileUri = 0x00000040,

        // Certificate Host Match.
        HostMatchCertificate = 0x00000100,

        // Valid Discovery URL's.
        ValidDiscoveryUrls = 0x00000200,

        /// <summary>
        /// Use strict matching of endpoint URLs.
        /// In strict mode the match returns FALSE if the URL's do not match exactly.
        /// In soft mode the match only compares the host.
        /// </summary>
        StrictUrlMatch = 0x00010000,

        // All checks
        All = EndpointUrl | ServerApplication | ServerCertificate | SecurityMode | SecurityPolicyUri | UserIdentityTokens | TransportProfileUri | HostMatchCertificate | ValidDiscoveryUrls | StrictUrlMatch
    }
}
