using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// The type of an application.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("A361C8D4-4D62-4D09-90F1-5DB3E2B4368A")]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Designable()]
    [Flags]
    public enum UAApplicationTypes
    {
        /// <summary>
        /// An application with no type.
        /// </summary>
        [Description("An application with no type.")]
        None = 0,
        
        /// <summary>
        /// An application that is a Server.
        /// </summary>
        [Description("An application that is a Server.")]
        Server = 1,
        
        /// <summary>
        /// An application that is a Client.
        /// </summary>
        [Description("An application that is a Client.")]
        Client = 2,
        
        /// <summary>
        /// An application that is both a Client and a Server, or a mask for an application that is either a Client or a Server.
        /// </summary>
        [Description("An application that is both a Client and a Server, or a mask for an application that is either a Client or a Server.")]
        ClientOrServer = 3,

        /// <summary>
        ///An application that is a Discovery Server.
        /// </summary>
        [Description("An application that is a Discovery Server.")]
        DiscoveryServer = 4,

        /// <summary>
        /// Any type of application.
        /// </summary>
        [Description("Any type of application.")]
        All = Server | Client | DiscoveryServer
    }
}
