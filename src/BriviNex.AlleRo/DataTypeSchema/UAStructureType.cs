using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
#region VarTypeFromAttribute

    /// <summary>
    /// An enumeration that specifies the type of structure defined by the OPC UA data type.
    /// </summary>
    [Designable, DisplayName2("OPC UA Structure Type")]
    [Description("An enumeration that specifies the type of structure defined by the OPC UA data type.")]
    [Guid("D9EEFC1C-A021-4F26-859E-368F4C39FFCA")]
    [ComVisible(true)]
    public enum UAStructureType
    {
        /// <summary>
        /// A structure without optional fields.
        /// </summary>
        [DisplayName2("Structure")]
        [Description("A structure without optional fields.")]
        Structure = 0,
        /// <summary>
        /// A structure with optional fields.
        /// </summary>
        [DisplayName2("Structure With Optional Fields")]
        [Description("A structure with optional fields.")]
        StructureWithOptionalFields = 1,
        /// <summary>
        /// A union data type.
        /// </summary>
        [DisplayName2("Union")]
        [Description("A union data type.")]
        Union = 2,
        /// <summary>
        /// A structure without optional fields where one or more of the fields allow subtyping.
        /// </summary>
        [DisplayName2("Structure With Subtyped Values")]
        [Description("A structure without optional fields where one or more of the fields allow subtyping.")]
        StructureWithSubtypedValues = 3,
        /// <summary>
        /// A union data type where one or more of the fields allow subtyping.
        /// </summary>
        [DisplayName2("Union With Subtyped Values")]
        [Description("A union data type where one or more of the fields allow subtyping.")]
        UnionWithSubtypedValues = 4,
    }

#endregion
}
