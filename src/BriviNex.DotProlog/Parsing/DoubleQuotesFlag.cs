using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Parsing
{
    /// <summary>
    /// Defines possible representations of a string enclosed in <b>"</b>…<b>"</b>.
    /// </summary>
    public enum DoubleQuotesFlag
    {
        /// <summary>
        /// A string is represented as a list of one-character atoms.
        /// </summary>
        Chars,

        /// <summary>
        /// A string is represented as a list of character codes (integers).
        /// </summary>
        Codes,

        /// <summary>
        /// A string is represented as an atom.
        /// </summary>
        Atom
    }
}
