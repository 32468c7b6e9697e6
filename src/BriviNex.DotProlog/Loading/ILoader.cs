using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.DotProlog.Code;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.InputOutput;
using BriviNex.DotProlog.Parsing;

namespace BriviNex.DotProlog.Loading
{
    /// <summary>
    /// Defines the interface for a "consulter" of Prolog source code.
    /// </summary>
    /// <remarks>
    /// Serves as a facade to simplify operations, hide implementation details, and align with
    /// components of other languages and platforms. Implemented by class <see cref="Loader"/>.
    /// </remarks>
    /// <seealso cref="Loader"/>
    public interface ILoader
    {
        /// <summary>
        /// Gets the object that represents a Prolog database where to load new code.
        /// </summary>
        /// <value>
        /// The <see cref="IDatabase"/> object.
        /// </value>
        [NotNull]
        IDatabase Database { get; }

        /// <summary>
        /// Gets the object that reads character data and provides a single term.
        /// </summary>
        /// <value>
        /// The <see cref="IReadTermParser"/> object.
        /// </value>
        [NotNull]
        IReadTermParser ReadTermParser { get; }

        /// <summary>
        /// Performs consultation by using character data from a stream.
        /// </summary>
        /// <param name="stream">
        /// Stream with character content.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="stream"/> is <see langword="null"/>.</para>
        /// </exception>
        /// <exception cref="PrologException">
        /// Prolog error was encountered.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(PrologException))]
        void Consult([NotNull] IStream stream);
    }
}
