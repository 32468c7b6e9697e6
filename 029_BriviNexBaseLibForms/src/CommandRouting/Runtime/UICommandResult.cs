using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
    /// <summary>
    /// Indicates what has happened during processing of the command.
    /// </summary>
    [ComVisible(false)]
    public enum UICommandResult
    {
        /// <summary>
        /// Not processed yet.
        /// </summary>
        None = 0,

        /// <summary>
        /// The routing target did handle the command.
        /// </summary>
        WasProcessed = 1,

        /// <summary>
        /// The routing target did not handle the command.
        /// </summary>
        ContinueRouting = 2,
    }
}
