/*
 * Lists four connection states with fixed numeric values and description attributes, and exposes
 * them to COM under a fixed GUID with design-time display support.
 */
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Communication
{

[PublicAPI]
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.ComponentModel.Description("Indicates a connection state.")]
[BriviNex.BaseLib.Annotations.Designable(true)]
[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2("Connection State")]
[System.Runtime.InteropServices.Guid("EE83CD50-87C2-48AF-BA0B-54A5F690C103")]
public enum ConnectionState
{
    /// <summary>
    /// Being zero, Disconnected is the value an unassigned field or default(ConnectionState) of
    /// this type holds.
    /// </summary>
    [System.ComponentModel.Description("Disconnected.")]
    Disconnected = 0,
    
    [System.ComponentModel.Description("Connecting.")]
    Connecting = 1,

    [System.ComponentModel.Description("Connected.")]
    Connected = 2,
    
    [System.ComponentModel.Description("Disconnecting.")]
    Disconnecting = 3
}

} // namespace BriviNex.BaseLib.Communication
