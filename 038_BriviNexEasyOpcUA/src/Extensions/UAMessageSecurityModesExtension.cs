/*
 * Adds a helper that tells whether a set of message security mode flags includes any of the Secure
 * bits.
 */
using System.Runtime.InteropServices;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Generic;

namespace BriviNex.EasyOpc.UA.Extensions
{
    /// <summary>
    /// Defines extension methods for <see cref="UAMessageSecurityModes"/>.
    /// </summary>
    [ComVisible(false)]
    public static class UAMessageSecurityModesExtension
    {
        public static bool UsesSecurity(this UAMessageSecurityModes messageSecurityModes)
        {
            // True when at least one bit is shared with the Secure mask; a value sharing no bits
            // with it gives false.
            return (messageSecurityModes & UAMessageSecurityModes.Secure) != 0;
        }
    }
}
