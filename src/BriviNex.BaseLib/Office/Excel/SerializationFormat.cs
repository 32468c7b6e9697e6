using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Office.Excel
{
    /// <summary>
    /// Formatting the data `object` when transferring in connection with the Excel Binding.
    /// </summary>
    [ComVisible(false)]
    public enum SerializationFormat
    {
        /// <summary>
        /// No formatting.
        /// </summary>
        None = 0,

        /// <summary>
        /// Friendly formatting.
        /// </summary>
        Friendly,

        /// <summary>
        /// XML formatting.
        /// </summary>
        Xml,
    }
}
