using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="MessageSecurityMode"/> type.
/// </summary>
internal static class MessageSecurityModeExtension
{
    #region Public Extension Methods

    /// <summary>
    /// Determines whether this MessageSecurityMode level uses a secure way of transport.
    /// </summary>
    /// <param name="messageSecurityMode">The MessageSecurityMode.</param>
    /// <returns><b>True</b> if the MessageSecurityMode uses a secure way of transport; otherwise, <b>False</b>.</returns>
    /// <remarks>
    /// Returns a <b>true</b> if the MessageSecurityMode is <see cref="MessageSecurityMode.Sign"/>
    /// or <see cref="MessageSecurityMode.SignAndEncrypt"/>.
    /// </remarks>
    public static bool UsesSecurity(this MessageSecurityMode messageSecurityMode)
    {
        // None, Invalid and any other value count as not secure.
        return messageSecurityMode is MessageSecurityMode.Sign or MessageSecurityMode.SignAndEncrypt;
    }

    #endregion
}
