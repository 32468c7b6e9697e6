using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.InputOutput
{
    /// <summary>
    /// Options on how to close a stream.
    /// </summary>

    public interface ICloseOptions
    {
        /// <summary>
        /// Gets a value indicating whether the stream is to be closed forcefully (
        /// even if terms remain to be read).
        /// </summary>

        bool Force { get; }
    }
}
