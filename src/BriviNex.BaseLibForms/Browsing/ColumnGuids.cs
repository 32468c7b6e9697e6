using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Contains definitions of <see cref="Guid">GUIDs</see> that identify well-known columns.
    /// </summary>
    /// <seealso cref="IBrowsePresentation.GetColumnsForType"/>
    /// <seealso cref="IBrowsePresentation.GetTypeColumns"/>
    /// <seealso cref="IBrowsePresentation.GetColumnParameters"/>
    /// <note type="implementers">
    /// Your column determining methods should recognize at least those of the predefined guids, where you
    /// need to provide meaningful values.
    /// </note>
    /// <note type="implementers">
    /// Some tool-tip consuming objects check for existence of these predefined guids,
    /// because it is the intended way tool-tips should be presented.
    /// </note>
    /// <preliminary/>
    [ComVisible(false)]
    public static class ColumnGuids
    {
        /// <summary>
        /// Guid for the column providing tooltip content.
        /// </summary>
        public static readonly Guid Tooltip = new Guid(0xDC7CF0A9, 0x742B, 0x4A92, 0x9E, 0x12, 0x46, 0x88, 0x85, 0x53, 0x67, 0xAF);
    }
}
