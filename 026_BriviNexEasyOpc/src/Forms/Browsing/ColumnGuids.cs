using System;
using BriviNex.BaseLib.Annotations;
// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// Manually maintained GUIDs of OPC known metadatas.
    /// </summary>
    [GeneratedTestCategory("OpcClassic")]
    internal static class ColumnGuids
    {
        #region DA 3.0 known metadatas - Common Properties

        /// <summary>
        /// Each GUID is maintained by hand, so changing one breaks matching against the metadata it
        /// identifies.
        /// </summary>
        public static readonly Guid DataType = new Guid("6C0BAD97-15F7-4FB6-8189-1BDF0E1C6995");

        #endregion // DA 3.0 known metadatas - Common Properties
    }
}
