using System;

using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// Utility class that provides conversion(s) between some types relevant to OPC UA SDK
    /// and their respective EasyOPC data types.
    /// </summary>
    [CLSCompliant(false)]
    public static class UAMessageSecurityModesUtilities
    {
        /// <summary>
        /// Maps the stack's security level to the library's flags; the library value None means no
        /// mode at all, unlike SecurityNone, which stands for the stack's explicit None level.
        /// </summary>
        public static Engine.UAMessageSecurityModes FromSdkMessageSecurityMode(MessageSecurityMode sdkMessageSecurityMode)
        {
            switch (sdkMessageSecurityMode)
            {
                case MessageSecurityMode.None:
                    return Engine.UAMessageSecurityModes.SecurityNone;
                case MessageSecurityMode.Sign:
                    return Engine.UAMessageSecurityModes.SecuritySign;
                case MessageSecurityMode.SignAndEncrypt:
                    return Engine.UAMessageSecurityModes.SecuritySignAndEncrypt;
                // Invalid and any unlisted stack values fall here and yield no mode rather than an
                // exception.
                default:
                    return Engine.UAMessageSecurityModes.None;
            }
        }
    }
}
