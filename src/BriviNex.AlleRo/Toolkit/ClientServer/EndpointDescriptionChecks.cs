namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    /// <summary>
    /// Various checks that can be performed when comparing an endpoint description vs. another description.
    /// </summary>
    [System.Flags]
    internal enum EndpointDescriptionChecks
    {
        /// <summary>
        /// Nothing.
        /// </summary>
        None = 0,

        /// <summary>
        /// Endpoint URL.
        /// </summary>
        EndpointUrl = 0x00000001,

        /// <summary>
        /// Server application - any field that is not null or try.
        /// </summary>
        ServerApplication = 0x00000002,

        /// <summary>
        /// ServerCertificate,
        /// </summary>
        ServerCertificate = 0x00000004,

        /// <summary>
        /// Security mode.
        /// </summary>
        SecurityMode = 0x00000008,

        /// <summary>
        /// Security policy URI.
        /// </summary>
        SecurityPolicyUri = 0x00000010,

        /// <summary>
        /// User identity tokens - must contain complete identity tokens.
        /// </summary>
        UserIdentityTokens = 0x00000020,

        /// <summary>
        /// Transport profile URI.
        /// </summary>
        TransportProfileUri = 0x00000040,

        // Higher-level checks

        /// <summary>
        /// Check that the host portion of the EndpointUrl matches the server certificate.
        /// </summary>
        HostMatchCertificate = 0x00000100,

        /// <summary>
        /// Check that at least one of the DiscoveryUrls matches the actual host.
        /// </summary>
        ValidDiscoveryUrls = 0x00000200,

        /// <summary>
        /// Sits in its own bit range above the field checks (0x01–0x40) and the higher-level checks
        /// (0x100, 0x200), leaving room for more flags in either group. All includes it, so All =
        /// 0x7F | 0x300 | 0x10000 = 0x1037F.
        /// </summary>
        StrictUrlMatch = 0x00010000,

        /// <summary>
        /// Everything.
        /// </summary>
        All = EndpointUrl | ServerApplication | ServerCertificate | SecurityMode | SecurityPolicyUri | UserIdentityTokens
            | TransportProfileUri | HostMatchCertificate | ValidDiscoveryUrls | StrictUrlMatch,
    }
}
