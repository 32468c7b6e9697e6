using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// Selects the type of the node Id.
    /// </summary>
    [ComVisible(true)]
    [Guid("BC71CD53-B301-410A-921A-A570144AEB89")]
    [Designable]
    [Description("Selects the type of the node Id.")]
    public enum UANodeIdType
    {
        /// <summary>
        /// No type.
        /// </summary>
        [Description("No type.")]
        None = 0x00,

        /// <summary>
        /// Numeric value.
        /// </summary>
        [Description("Numeric value.")]
        Numeric = 0x01,

        /// <summary>
        /// String value.
        /// </summary>
        [Description("String value.")]
        String = 0x02,

        /// <summary>
        /// Globally Unique Identifier.
        /// </summary>
        [Description("Globally Unique Identifier.")]
        Guid = 0x03,

        /// <summary>
        /// Namespace specific format.
        /// </summary>
        [Description("Namespace specific format.")]
        Opaque = 0x04,
    }
}
