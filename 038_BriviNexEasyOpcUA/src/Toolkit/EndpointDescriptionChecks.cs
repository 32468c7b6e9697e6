/*
 * Bit flags that name checks on an endpoint description; callers combine them with bitwise OR, and
 * None selects no check.
 */
using System;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [Flags]
    internal enum EndpointDescriptionChecks
    {
        None                    = 0x0000,

        EndpointUrl             = 0x0001,
        ServerApplication       = 0x0002,
        ServerCertificate       = 0x0004,
        SecurityMode            = 0x0008,
        SecurityPolicyUri       = 0x0010,
        UserIdentityTokens      = 0x0020,
        TransportProfileUri     = 0x0040,
        HostMatchCertificate    = 0x0100,
        ValidDiscoveryUrls      = 0x0200,
        StrictUrlMatch          = 0x10000,

        /// <summary>
        /// Every named flag ORed together: 0x7F | 0x100 | 0x200 | 0x10000 = 0x1037F.
        /// </summary>
        All                     = 0x1037F,
    }
}
