using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.SecurityKeyService.Extensions
{
    /// <summary>
    /// The type of node in PubSub security key service (SKS) tree.
    /// </summary>
    [ComVisible(false)]
    [Description("The type of node in PubSub security key service (SKS) tree.")]
    [DisplayName2("OPC-UA PubSub Security Key Service Tree Node Types")]
    [Designable(true)]
    [Flags]
    public enum UAPubSubSecurityKeyServiceTreeNodeTypes
    {
        /// <summary>
        /// Security key service node.
        /// </summary>
        SecurityKeyService = 0x0001,

        /// <summary>
        /// Security group folder node.
        /// </summary>
        SecurityGroupFolder = 0x0002,

        /// <summary>
        /// Security group node.
        /// </summary>
        SecurityGroup = 0x0004,

        /// <summary>
        /// None node types.
        /// </summary>
        None = 0x0000,

        /// <summary>
        /// All node types.
        /// </summary>
        All = SecurityKeyService | SecurityGroupFolder | SecurityGroup,
    }
}
