using JetBrains.Annotations;
using BriviNex.DotProlog.InputOutput;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Formatting
{
    /// <summary>
    /// An object that can format a Prolog term to a string.
    /// </summary>

    public interface ITermFormatter
    {
        /// <summary>
        /// Formats the specified term.
        /// </summary>
        /// <param name="stream">The stream to which the formatted term is to be written.</param>
        /// <param name="formattingParameters">The formatting parameters.</param>
        /// <param name="term">The term.</param>

        void Format([NotNull] IStream stream, [NotNull] IFormattingParameters formattingParameters, [NotNull] Term term);

        /// <summary>
        /// Formats a term that contains a number.
        /// </summary>
        /// <param name="formattingParameters">The formatting parameters.</param>
        /// <param name="number">The term.</param>
        /// <returns>
        /// A formatted string.
        /// </returns>
        /// <exception cref="InstantiationErrorPrologException">
        /// term is an unbound variable.
        /// </exception>
        /// <exception cref="TypeErrorPrologException">
        /// term argument is neither a variable nor a number.
        /// </exception>

        [NotNull]
        string FormatNumber([NotNull] IFormattingParameters formattingParameters, [NotNull] Term number);
    }
}
