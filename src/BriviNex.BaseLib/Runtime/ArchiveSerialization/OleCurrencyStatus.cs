namespace BriviNex.BaseLib.Runtime.ArchiveSerialization
{

/// <summary>
/// Defines constants that specify the state of an OleCurrency object.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public enum OleCurrencyStatus
    {
        /// <summary>
        /// Represents a valid monetary amount.
        /// </summary>
        Valid,
        /// <summary>
        /// Represents an invalid monetary amount.
        /// </summary>
        Invalid,
        /// <summary>
        /// Represents a null monetary value.
        /// </summary>
        Null
    }
}
