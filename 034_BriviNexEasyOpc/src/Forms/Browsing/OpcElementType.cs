using System;
using System.ComponentModel;
using BriviNex.BaseLib.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// Type of a OPC browsing element.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_etc")]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("AF618CD5-0B41-4BAD-801E-FE1773F2FD9E")]
    [Designable]
    [Description("One of element types used in OPC browsing, such as a computer, server, Data Access node, etc.")]
#if !COD_REMOVEDESIGN
    [Editor("BriviNex.EasyOpc.Design.OpcElementTypeEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
#endif
    public enum OpcElementType
    {
        /// <summary>
        /// No element.
        /// </summary>
        [Description("No element.")]
        [DisplayNameEx("None")]
        None,
        /// <summary>
        /// A computer element.
        /// </summary>
        [Description("A computer element.")]
        [DisplayNameEx("Computer")]
        Computer,
        /// <summary>
        /// An OPC server element.
        /// </summary>
        [Description("An OPC server element.")]
        [DisplayNameEx("OPC Server")]
        Server,
        /// <summary>
        /// An OPC Data Access node, i.e. a branch or leaf (item).
        /// </summary>
        [Description("An OPC Data Access node, i.e. a branch or leaf (item).")]
        [DisplayNameEx("OPC-DA Node")]
        DANode,
        /// <summary>
        /// An OPC Data Access (item) property.
        /// </summary>
        [Description("An OPC Data Access (item) property.")]
        [DisplayNameEx("OPC-DA Property")]
        DAProperty,
        /// <summary>
        /// An OPC Data Access (OPC-DA) access path.
        /// </summary>
        [Description("An OPC Data Access (OPC-DA) access path.")]
        [DisplayNameEx("OPC-DA Access Path")]
        DAAccessPath,
        /// <summary>
        /// An OPC Alarms&amp;Events event category.
        /// </summary>
        [Description("An OPC Alarms&Events event category.")]
        [DisplayNameEx("OPC-A&E Category")]
        AECategory,
        /// <summary>
        /// An OPC Alarms&amp;Events event attribute.
        /// </summary>
        [Description("An OPC Alarms&Events event attribute.")]
        [DisplayNameEx("OPC-A&E Attribute")]
        AEAttribute,
        /// <summary>
        /// An OPC Alarms&amp;Events event condition (available on specific event category).
        /// </summary>
        [Description("An OPC Alarms&Events event condition (available on specific event category).")]
        [DisplayNameEx("OPC-A&E Condition (on Event Category)")]
        AECategoryCondition,
        /// <summary>
        /// An OPC Alarms&amp;Events event subcondition (available on specific event category).
        /// </summary>
        [Description("An OPC Alarms&Events event subcondition (available on specific event category).")]
        [DisplayNameEx("OPC-A&E Subcondition (on Event Category)")]
        AECategorySubcondition,
        /// <summary>
        /// An OPC Alarms&amp;Events event condition (available on specific event source).
        /// </summary>
        [Description("An OPC Alarms&Events event condition (available on specific event source).")]
        [DisplayNameEx("OPC-A&E Condition (on Event Source)")]
        AESourceCondition,
        /// <summary>
        /// An OPC Alarms&amp;Events event subcondition (available on specific event source).
        /// </summary>
        [Description("An OPC Alarms&Events event subcondition (available on specific event source).")]
        [DisplayNameEx("OPC-A&E Subcondition (on Event Source)")]
        AESourceSubcondition,
        /// <summary>
        /// An OPC Alarms&amp;Events node, i.e. an area or an event source.
        /// </summary>
        [Description("An OPC Alarms&Events node, i.e. an area or an event source.")]
        [DisplayNameEx("OPC-A&E Node")]
        AENode,
    }
}
