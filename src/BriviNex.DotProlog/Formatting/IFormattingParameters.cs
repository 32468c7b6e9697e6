using JetBrains.Annotations;
using BriviNex.DotProlog.Syntax;

namespace BriviNex.DotProlog.Formatting
{
    /// <summary>
    /// Parameters to be used when formatting a term.
    /// </summary>

    public interface IFormattingParameters
    {
        /// <summary>
        /// Gets a value indicating whether to ignore ops.
        /// </summary>

        bool IgnoreOps { get; }

        /// <summary>
        /// Gets a value indicating whether to numbervars.
        /// </summary>

        bool Numbervars { get; }

        /// <summary>
        /// Gets the operator table.
        /// </summary>

        [NotNull]
        IOperatorTable OperatorTable { get; }

        /// <summary>
        /// Gets a value indicating whether to write quoted.
        /// </summary>

        bool Quoted { get; }
    }
}
