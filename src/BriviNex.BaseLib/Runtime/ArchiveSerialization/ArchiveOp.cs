namespace BriviNex.BaseLib.Runtime.ArchiveSerialization
{

/// <summary>
/// Defines constants that determine to operation done on Archive.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public enum ArchiveOp
    {
        /// <summary>
        /// Load (read) operation.
        /// </summary>
        Load,
        /// <summary>
        /// Store (write) operation.
        /// </summary>
        Store
    }
}
