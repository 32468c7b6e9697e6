using JetBrains.Annotations;
using BriviNex.DotProlog.Syntax;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Parsing
{
    /// <summary>
    /// Defines the interface to parsing parameters.
    /// </summary>
    public interface IParsingParameters
    {
        /// <summary>
        /// Gets the flag for representation of a string enclosed in <b>"</b>…<b>"</b>s.
        /// </summary>
        DoubleQuotesFlag DoubleQuotesFlag { get; }

        /// <summary>
        /// Gets the operator table to use for parsing an <see cref="Operator"/> atom as an operator.
        /// </summary>
        /// <value>An <see cref="IOperatorTable"/> object.</value>
        [NotNull]
        IOperatorTable OperatorTable { get; }
    }
}
