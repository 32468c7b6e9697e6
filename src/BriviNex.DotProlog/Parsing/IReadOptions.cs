using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Parsing
{
    /// <summary>
    /// Defines the interface for parsing options for the Prolog <c>read_term/2</c> directive.
    /// </summary>
    public interface IReadOptions
    {
        /// <summary>
        /// Gets the optional argument to unify with the list of singleton variables, or
        /// <see langword="null"/>.
        /// </summary>
        /// <value>
        /// The <see cref="Term"/> object representing the argument, or <see langword="null"/>.
        /// </value>
        [CanBeNull]
        Term Singletons { get; }

        /// <summary>
        /// Gets the optional argument whose unified list is to correspond to the list of variables
        /// as described in the term read, or <see langword="null"/>.
        /// </summary>
        /// <value>
        /// The <see cref="Term"/> object representing the argument, or <see langword="null"/>.
        /// </value>
        [CanBeNull]
        Term VariableNames { get; }

        /// <summary>
        /// Gets the optional argument whose unified list is to correspond to the list of distinct
        /// unbound variables in the term read, or <see langword="null"/>.
        /// </summary>
        /// <value>
        /// The <see cref="Term"/> object representing the argument, or <see langword="null"/>.
        /// </value>
        [CanBeNull]
        Term Variables { get; }
    }
}
