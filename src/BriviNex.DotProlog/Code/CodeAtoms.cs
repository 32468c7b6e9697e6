using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Code
{
    /// <summary>
    /// Atoms commonly used in code.
    /// </summary>
    public static class CodeAtoms
    {
        // Note - these could have just been created in place.
        // When moved to a single place, they could be referred with shorter identifiers elsewhere.

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom True = Atom.Add("true");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom User = Atom.Add("user");

        /// <summary>
        /// Kept internal and hidden from the debugger view; it names the comma functor used for
        /// conjunctions, which Atom.Add registers under the name ",".
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Atom Comma = Atom.Add(",");
    }
}
