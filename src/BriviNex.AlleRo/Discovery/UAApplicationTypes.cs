using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// The type of application.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Description("The type of application.")]
    [DisplayName2("OPC-UA Application Types")]
    [Designable]
    [Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), Flags]
    [Guid("A361C8D4-4D62-4D09-90F1-5DB3E2B4368A")]
    public enum UAApplicationTypes
    {
        /// <summary>
        /// An application with no type.
        /// </summary>
        [Description("An application with no type.")]
        [DisplayName2("None")]
        None = 0,
        /// <summary>
        /// An application that is a Server.
        /// </summary>
        [Description("An application that is a Server.")]
        [DisplayName2("Server")]
        Server = 1 << 0,
        /// <summary>
        /// An application that is a Client.
        /// </summary>
        [Description("An application that is a Client.")]
        [DisplayName2("Client")]
        Client = 1 << 1,
        /// <summary>
        /// An application that is both a Client and a Server, or a mask for an application that is either a Client or a Server.
        /// </summary>
        [Description("An application that is both a Client and a Server, or a mask for an application that is either a Client or a Server.")]
        [DisplayName2("Client Or Server")]
        ClientOrServer = Client | Server,
        /// <summary>
        /// An application that is a Discovery Server.
        /// </summary>
        [Description("An application that is a Discovery Server.")]
        [DisplayName2("Discovery Server")]
        DiscoveryServer = 1 << 2,
        /// <summary>
        /// Any type of application.
        /// </summary>
        [Description("Any type of application.")]
        [DisplayName2("All")]
        All = ClientOrServer | DiscoveryServer
    }
}
