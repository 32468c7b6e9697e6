using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Indicates a connection state.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Description("Indicates a connection state.")]
    [Designable]
    [DisplayName2("Connection State")]
    [Guid("EE83CD50-87C2-48AF-BA0B-54A5F690C103")]
    public enum ConnectionState
    {
        /// <summary>
        /// Disconnected.
        /// </summary>
        [Description("Disconnected.")]
        Disconnected = 0,
        /// <summary>
        /// Connecting.
        /// </summary>
        [Description("Connecting.")]
        Connecting = 1,
        /// <summary>
        /// Connected.
        /// </summary>
        [Description("Connected.")]
        Connected = 2,
        /// <summary>
        /// Disconnecting.
        /// </summary>
        [Description("Disconnecting.")]
        Disconnecting = 3,
    }
}
