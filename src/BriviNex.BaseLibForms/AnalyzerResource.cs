namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Texts for the justifications of suppressed code analysis messages.
    /// </summary>
    internal static class AnalyzerResource
    {
        /// <summary>
        /// The justification of a message that has been reviewed and found not to apply.
        /// </summary>
        public const string SuppressMessageJustificationReviewed = "Reviewed; the rule does not apply here.";
    }
}
