#region Using Directives

using System.ComponentModel;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

#endregion

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// The type of the publisher Id.
    /// </summary>
    [ComVisible(true)]
    [Guid("1A9A5A7B-767C-4A00-ADFD-19549393E8FA")]
    [Designable]
    [DisplayName2("OPC UA Publisher Id Type")]
    [Description("The type of the publisher Id.")]
    public enum UAPublisherIdType
    {
        /// <summary>
        /// No type (a null publisher Id). Enum value is <c>0</c>.
        /// </summary>
        [DisplayName2("None")]
        [Description("No type (a null publisher Id). Enum value is 0.")]
        None = 0,

        /// <summary>
        /// A publisher Id represented by an 8-bit unsigned integer. Enum value is <c>1</c>.
        /// </summary>
        [DisplayName2("Byte")]
        [Description("A publisher Id represented by an 8-bit unsigned integer. Enum value is 1.")]
        Byte = 1,

        /// <summary>
        /// A publisher Id represented by a 16-bit unsigned integer. Enum value is <c>2</c>.
        /// </summary>
        [DisplayName2("UInt16")]
        [Description("A publisher Id represented by a 16-bit unsigned integer. Enum value is 2.")]
        UInt16 = 2,

        /// <summary>
        /// A publisher Id represented by a 32-bit unsigned integer. Enum value is <c>3</c>.
        /// </summary>
        [DisplayName2("UInt32")]
        [Description("A publisher Id represented by a 32-bit unsigned integer. Enum value is 3.")]
        UInt32 = 3,

        /// <summary>
        /// A publisher Id represented by a 64-bit unsigned integer. Enum value is <c>4</c>.
        /// </summary>
        [DisplayName2("UInt64")]
        [Description("A publisher Id represented by a 64-bit unsigned integer. Enum value is 4.")]
        UInt64 = 4,

        /// <summary>
        /// A publisher Id represented by a string. Enum value is <c>5</c>.
        /// </summary>
        [DisplayName2("String")]
        [Description("A publisher Id represented by a string. Enum value is 5.")]
        String = 5,
    }
}
