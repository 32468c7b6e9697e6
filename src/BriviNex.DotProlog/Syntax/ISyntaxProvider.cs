using JetBrains.Annotations;
using BriviNex.DotProlog.Formatting;
using BriviNex.DotProlog.Parsing;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Syntax
{
    /// <summary>
    /// Defines the interface for a syntax provider.
    /// </summary>
    public interface ISyntaxProvider
    {
        /// <summary>
        /// Gets the <see cref="IReadTermParser"/> object.
        /// </summary>
        /// <value>
        /// The <see cref="IReadTermParser"/> object.
        /// </value>
        [NotNull]
        IReadTermParser ReadTermParser { get; }


        /// <summary>
        /// Gets the <see cref="ITermFormatter"/> object.
        /// </summary>
        /// <value>
        /// The <see cref="ITermFormatter"/> object.
        /// </value>
        [NotNull]
        ITermFormatter TermFormatter { get; }
    }
}
