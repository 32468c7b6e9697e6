using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    /// <summary>
    ///   One of element types used in OPC-UA browsing, such as an endpoint, a node, etc.
    /// </summary>
    [ComVisible(true)]
    [Description("One of element types used in OPC-UA browsing, such as an endpoint, a node, etc.")]
    [Designable]
    [Editor("BriviNex.EasyOpc.UA.Design.UAElementTypeEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [GeneratedTestCategory("OpcUA")]
    [Guid("D462B6F2-A9A3-4AD4-98EA-28F45003CF9C")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_etc")]
    public enum UAElementType
    {
        /// <summary>
        ///   No element.
        /// </summary>
        [Description("No element.")]
        [DisplayNameEx("None")]
        None = 0,

        /// <summary>
        ///   A host (computer) element.
        /// </summary>
        [Description("A host (computer) element.")]
        [DisplayNameEx("Host")]
        Host = 1,

        /// <summary>
        ///   An OPC-UA (server) endpoint element.
        /// </summary>
        [Description("An OPC-UA (server) endpoint element.")]
        [DisplayNameEx("OPC-UA Endpoint")]
        Endpoint = 2,

        /// <summary>
        ///   An OPC-UA node in an address space.
        /// </summary>
        [Description("An OPC-UA node in an address space.")]
        [DisplayNameEx("OPC-UA Node")]
        Node = 3,

        /// <summary>
        ///   An OPC-UA attribute of a node.
        /// </summary>
        [Description("An OPC-UA attribute of a node.")]
        [DisplayNameEx("OPC-UA Attribute")]
        Attribute = 4,
    };
}
