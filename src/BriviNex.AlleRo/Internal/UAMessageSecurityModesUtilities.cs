using System.Runtime.InteropServices;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Internal;

/// <summary>
/// Utilities related to message security modes.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public static class UAMessageSecurityModesUtilities
{
    /// <summary>
    /// Converts <see cref="MessageSecurityMode"/> to <see cref="UAMessageSecurityModes"/>.
    /// </summary>
    /// <param name="sdkMessageSecurityMode">The SDK message security mode to convert.</param>
    /// <returns>The UA message security mode, corresponding to <paramref name="sdkMessageSecurityMode"/>.</returns>
    public static UAMessageSecurityModes FromSdkMessageSecurityMode(MessageSecurityMode sdkMessageSecurityMode)
    {
        // Any mode outside these three, including an unset zero-like value the SDK may define,
        // maps to None (no mode) rather than throwing.
        return sdkMessageSecurityMode switch
        {
            MessageSecurityMode.Sign => UAMessageSecurityModes.SecuritySign,
            MessageSecurityMode.SignAndEncrypt => UAMessageSecurityModes.SecuritySignAndEncrypt,
            MessageSecurityMode.None => UAMessageSecurityModes.SecurityNone,
            _ => UAMessageSecurityModes.None
        };
    }
}
