using System.Diagnostics.CodeAnalysis;
using System.Security;

using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// Extensions to <see cref="MessageSecurityMode"/>.
    /// </summary>
    [SecurityCritical]
    internal static class MessageSecurityModeExtension
    {
        #region Extension Methods

        /// <summary>
        /// Returns a value indicating whether the <see cref="MessageSecurityMode"/> uses security.
        /// </summary>
        public static bool UsesSecurity(this MessageSecurityMode messageSecurityMode)
        {
            // Only Sign and SignAndEncrypt count as secured; None, Invalid and any undefined value
            // give false.
            return (messageSecurityMode == MessageSecurityMode.Sign) ||
                (messageSecurityMode == MessageSecurityMode.SignAndEncrypt);
        }

        #endregion
    }
}
