using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Parsing
{
    /// <summary>
    /// Represents a scanner.
    /// </summary>
    /// <typeparam name="TToken">
    /// The type of tokens.
    /// </typeparam>
    /// <remarks>
    /// This interface is similar to <see cref="IEnumerator{T}" /> in .NET Framework.
    /// </remarks>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface IScanner<out TToken>
    {
        /// <summary>
        /// After the first <see cref="Advance" /> method call, this property is <c>true</c> if the scanner has reached
        /// the end of source and there is nothing more to read,
        /// </summary>
        /// <remarks>
        /// Before the first <see cref="Advance" /> method call, the returned value is always <c>false</c> independently of the
        /// state of the source.
        /// </remarks>
        bool AtEnd { [Pure] get; }

        /// <summary>
        /// After the first <see cref="Advance" /> method call, this property returns the token.
        /// In case there are no more tokens available, <c>null</c> is returned.
        /// Before the fist <see cref="Advance" /> method call, the returned value is always <c>null</c>.
        /// </summary>
        [CanBeNull]
        TToken Current { [Pure] get; }

        /// <summary>
        /// Advances to the next position so that <see cref="Current" /> contains the next available token.
        /// </summary>
        void Advance();
    }
}
