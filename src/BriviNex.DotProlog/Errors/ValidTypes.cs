using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Errors
{
    /// <summary>
    /// Valid type atoms.
    /// </summary>
    public static class ValidTypes
    {
        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Atom = Atom.Add("atom");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Atomic = Atom.Add("atomic");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Byte = Atom.Add("byte");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Callable = Atom.Add("callable");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Character = Atom.Add("character");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Compound = Atom.Add("compound");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Evaluable = Atom.Add("evaluable");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom InByte = Atom.Add("in_byte");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom InCharacter = Atom.Add("in_character");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Integer = Atom.Add("integer");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom List = Atom.Add("list");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Number = Atom.Add("number");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom PredicateIndicator = Atom.Add("predicate_indicator");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Variable = Atom.Add("variable");

        // Added

        /// <summary>
        /// CLR object.
        /// </summary>
        [NotNull]
        public static readonly Atom ClrObject = Atom.Add("clr_object");

        /// <summary>
        /// CLR string (as String).
        /// </summary>
        [NotNull]
        public static readonly Atom String = Atom.Add("string");
    }
}
