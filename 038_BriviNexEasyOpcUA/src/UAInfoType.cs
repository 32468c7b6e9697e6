using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// The type of information contained in the info bits of status code.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(true)]
    [Guid("86D98DB6-E0C8-4C3C-959D-686B301877BF")]
    [Designable]
    [Description("The type of information contained in the info bits of status code.")]
    public enum UAInfoType
    {
        /// <summary>
        /// The info bits are not used.
        /// </summary>
        [Description("The info bits are not used.")]
        NotUsed = 0x0,

        /// <summary>
        /// The StatusCode and its info bits are associated with a data value returned from the Server.
        /// </summary>
        [Description("The StatusCode and its info bits are associated with a data value returned from the Server.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_StatusCode")]
        DataValue = 0x1,
    }
}
