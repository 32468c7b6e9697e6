namespace BriviNex.DotProlog.InputOutput
{
    /// <summary>
    /// An action to be taken when end of stream is reached.
    /// </summary>

    public enum EofAction
    {
        /// <summary>
        /// Generate an error.
        /// </summary>

        Error,

        /// <summary>
        /// Generate some implementation-defined end-of-stream code.
        /// </summary>
        EofCode,

        /// <summary>
        /// Reset the stream in such way that further reads can continue.
        /// </summary>

        Reset,
    }
}
