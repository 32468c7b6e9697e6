using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using System.Runtime.Versioning;
using BriviNex.BaseLib.Annotations;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Security.Principal
{
    /// <summary>
    /// Provides utility methods regarding the <see cref="WindowsIdentity"/> type.
    /// </summary>
    [ComVisible(false)]
    [SupportedOSPlatform("windows")]
    public static class WindowsIdentityUtilities
    {
        /// <summary>
        /// Gets the current <see cref="WindowsIdentity"/>, or a <b>null</b> reference (<b>Nothing</b> in 
        /// Visual Basic) if the identity is not available.
        /// </summary>
        [CanBeNull]
        public static WindowsIdentity SafeGetCurrent()
        {
            // A SecurityException from GetCurrent becomes null, so callers need to handle a
            // missing identity. Other exceptions are not caught.
            try
            {
                return WindowsIdentity.GetCurrent();
            }
            catch (SecurityException)
            {
                return null;
            }
        }
    }
}
