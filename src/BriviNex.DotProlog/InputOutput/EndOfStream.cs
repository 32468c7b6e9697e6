namespace BriviNex.DotProlog.InputOutput
{
    /// <summary>
    /// Specifies whether the end-of-stream can be at the position just before current position, or whether the stream can be past end-of-stream.
    /// </summary>

    public enum EndOfStream
    {
        /// <summary>
        /// End-of-stream can be at the position just before current position.
        /// </summary>
        At,

        /// <summary>
        /// The stream is past its end.
        /// </summary>

        Past,

        /// <summary>
        /// The end-of-stream is not set.
        /// </summary>

        Not,
    }
}
