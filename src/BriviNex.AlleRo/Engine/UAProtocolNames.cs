using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Engine;

#region Static Class UAProtocolNames
/// <summary>
/// Contains available protocol names.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[System.ComponentModel.Description("Contains available protocol names.")]
public static class UAProtocolNames
{
    #region Public Constants
    /// <summary>
    /// HTTP protocol.
    /// </summary>
    public const string Http = "HTTP";

    /// <summary>
    /// HTTPS protocol.
    /// </summary>
    public const string Https = "HTTPS";

    /// <summary>
    /// TCP protocol.
    /// </summary>
    public const string Tcp = "TCP";
    #endregion
}
#endregion
