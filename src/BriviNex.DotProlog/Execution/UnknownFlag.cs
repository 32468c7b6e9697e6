namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// The value of the "unknown" database flag.
    /// </summary>

    public enum UnknownFlag
    {
        /// <summary>
        /// Throw an existence error.
        /// </summary>

        Error,  // "Error"

        /// <summary>
        /// Print a warning.
        /// </summary>

        Warning,  // "Warning"

        /// <summary>
        /// Fail.
        /// </summary>

        Fail,  // "Fail"
    }
}
