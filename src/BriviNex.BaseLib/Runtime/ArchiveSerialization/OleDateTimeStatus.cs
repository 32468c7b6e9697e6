namespace BriviNex.BaseLib.Runtime.ArchiveSerialization
{

/// <summary>
/// Defines constants that specify the state of an OleDateTime object.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public enum OleDateTimeStatus
    {
        /// <summary>
        /// Represents a valid date/time value.
        /// </summary>
        Valid,
        /// <summary>
        /// Represents an invalid date/time value.
        /// </summary>
        Invalid,
        /// <summary>
        /// Represents a null date/time value.
        /// </summary>
        Null
    }
}
