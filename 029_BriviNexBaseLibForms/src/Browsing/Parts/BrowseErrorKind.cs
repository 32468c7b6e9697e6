namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Represents the kinds of the browse errors.
    /// </summary>
    internal enum BrowseErrorKind
    {
        /// <summary>
        /// Branch and Leaf mirror BrowseNodeKinds. Other covers failures not tied to either node
        /// kind.
        /// </summary>
        Branch,
        Leaf,
        Other
    }
}
