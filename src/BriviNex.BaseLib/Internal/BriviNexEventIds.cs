namespace BriviNex.BaseLib.Internal
{
    /// <summary>
    /// Event IDs for events reported from external sources.
    /// </summary>
    internal static class BriviNexEventIds
    {
        /// <summary>
        /// These values are consecutive, from 11 to 15. Keep them stable, because logged event
        /// identifiers are matched against them.
        /// </summary>
        public const int ExternalError = 11;
        public const int ExternalWarning = 12;
        public const int ExternalInformation = 13;
        public const int ExternalSuccessAudit = 14;
        public const int ExternalFailureAudit = 15;
    }
}
