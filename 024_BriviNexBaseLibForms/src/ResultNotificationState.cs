namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Internal.
    /// </summary>
    internal enum ResultNotificationState
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// Waiting
        /// </summary>
        Waiting,

        /// <summary>
        /// Done
        /// </summary>
        Done
    }
}
