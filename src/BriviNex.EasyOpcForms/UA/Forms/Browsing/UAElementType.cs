using System;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.EasyOpc.UA.Forms.Design;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    /// <summary>
    /// One of element types used in OPC-UA browsing, such as an endpoint, a node, etc.
    /// </summary>
    [ComVisible(true)]
    [Description("One of element types used in OPC-UA browsing, such as an endpoint, a node, etc.")]
    [DisplayName2("OPC-UA Element Type")]
    [Guid("D462B6F2-A9A3-4AD4-98EA-28F45003CF9C")]
    [Editor(typeof(UAElementTypeEditor), typeof(UITypeEditor))]
    [BriviNex.BaseLib.Annotations.DesignableAttribute]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategoryAttribute("OpcUA")]
    public enum UAElementType
    {
        /// <summary>
        /// No element.
        /// </summary>
        [Description("No element.")]
        [DisplayName2("None")]
        None,
        /// <summary>
        /// A host (computer) element.
        /// </summary>
        [Description("A host (computer) element.")]
        [DisplayName2("Host")]
        Host,
        /// <summary>
        /// An OPC-UA (server) endpoint element.
        /// </summary>
        [Description("An OPC-UA (server) endpoint element.")]
        [DisplayName2("OPC-UA Endpoint")]
        Endpoint,
        /// <summary>
        /// An OPC-UA node in an address space.
        /// </summary>
        [Description("An OPC-UA node in an address space.")]
        [DisplayName2("OPC-UA Node")]
        Node,
        /// <summary>
        /// An OPC-UA attribute of a node.
        /// </summary>
        [Description("An OPC-UA attribute of a node.")]
        [DisplayName2("OPC-UA Attribute")]
        Attribute,
    }
}
