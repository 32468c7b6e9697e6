using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.DotProlog.InputOutput;

namespace BriviNex.DotProlog.Parsing
{
    /// <summary>
    /// Defines the interface to a <see cref="Token"/> reader.
    /// </summary>
    /// <seealso cref="Token"/>
    public interface ITokenizer
    {
        /// <summary>
        /// Provides an enumerable of tokens parsed from a stream.
        /// </summary>
        /// <param name="stream">
        /// Input stream where to get the tokens from.
        /// </param>
        /// <returns>
        /// An <see cref="IEnumerable{Token}"/> object.
        /// </returns>
        [NotNull]
        IEnumerable<Token> Tokenize([NotNull] IStream stream);
    }
}
