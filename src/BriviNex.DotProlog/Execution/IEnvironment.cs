using System;
using JetBrains.Annotations;
using BriviNex.DotProlog.InputOutput;
using BriviNex.DotProlog.Processing;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// An environment.
    /// </summary>
    public interface IEnvironment : IDisposable
    {
        /// <summary>
        /// Gets or sets the current input stream.
        /// </summary>
        [NotNull]
        IStream CurrentInputStream { get; set; }

        /// <summary>
        /// Gets or sets the current output stream.
        /// </summary>
        [NotNull]
        IStream CurrentOutputStream { get; set; }

        /// <summary>
        /// Gets the flags.

        /// </summary>
        [NotNull]
        IFlags Flags { get; }

        /// <summary>
        /// Gets the standard input stream.
        /// </summary>
        [NotNull]
        IStream StandardInputStream { get; }

        /// <summary>
        /// Gets the standard output stream.
        /// </summary>
        [NotNull]
        IStream StandardOutputStream { get; }
    }
}
