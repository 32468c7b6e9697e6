/*
 * Holds OPC UA port numbers as compile-time constants; Default and OpcTcp share the value 4840, so
 * both resolve to the same port.
 */
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Discovery.Internal;

#region Internal Static Class UAPorts
/// <summary>
/// Contains the port definitions.
/// </summary>
[ComVisible(false)]
public static class UAPorts
{
    #region Public Constants
    public const int Default = 4840;
    public const int Http = 52601;
    public const int Https = 4843;
    public const int OpcTcp = 4840;
    #endregion
}
#endregion
