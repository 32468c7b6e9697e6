using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// Represents one node class, or a combination of node classes (classes of nodes in OPC Address Space).
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("B4A555F1-E869-4C25-BAB4-4096FF6560CA")]
    [Designable]
    [Description("Represents one node class, or a combination of node classes (classes of nodes in OPC Address Space).")]
    [Flags]
    public enum UANodeClass
    {
        /// <summary>
        /// No node class (unspecified).
        /// </summary>
        [Description("No node class (unspecified).")]
        None = 0x0000,

        /// <summary>
        /// The Object node class.
        /// </summary>
        [Description("The Object node class.")]
        Object = 0x0001,

        /// <summary>
        /// The Variable node class.
        /// </summary>
        [Description("The Variable node class.")]
        Variable = 0x0002,

        /// <summary>
        /// The Method node class.
        /// </summary>
        [Description("The Method node class.")]
        Method = 0x0004,

        /// <summary>
        /// The ObjectType node class.
        /// </summary>
        [Description("The ObjectType node class.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ObjectType")]
        ObjectType = 0x0008,

        /// <summary>
        /// The VariableType node class.
        /// </summary>
        [Description("The VariableType node class.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_VariableType")]
        VariableType = 0x0010,

        /// <summary>
        /// The ReferenceType node class.
        /// </summary>
        [Description("The ReferenceType node class.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ReferenceType")]
        ReferenceType = 0x0020,

        /// <summary>
        /// The DataType node class.
        /// </summary>
        [Description("The DataType node class.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DataType")]
        DataType = 0x0040,

        /// <summary>
        /// The View node class.
        /// </summary>
        [Description("The View node class.")]
        View = 0x0080,

        /// <summary>
        /// All node classes combined.
        /// </summary>
        [Description("All node classes combined.")]
        All = 0x00ff,
    }
}
