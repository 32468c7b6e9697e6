namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Represents the levels of browse errors.
    /// </summary>
    internal enum BrowseErrorLevel
    {
        /// <summary>
        /// The values are explicit and ordered from 0 to 3, so code that compares levels
        /// numerically depends on this order.
        /// </summary>
        CodeContractViolation = 0,
        BrowsingException = 1,
        SemanticsDataError = 2,
        PresentationDataError = 3
    }
}
