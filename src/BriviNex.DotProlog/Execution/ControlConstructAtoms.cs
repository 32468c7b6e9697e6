/*
 * Creates the atoms that name the Prolog control constructs once, when the class is first used.
 * Each one comes from Atom.Add and is kept in a static readonly field for other code to reuse.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Execution
{
    public static class ControlConstructAtoms
    {
        [NotNull]
        public static readonly Atom Call = Atom.Add("call");

        [NotNull]
        public static readonly Atom Catch = Atom.Add("catch");

        /// <summary>
        /// The atom "," is the name of conjunction; ControlConstructFunctors pairs it with arity 2.
        /// </summary>
        [NotNull]
        public static readonly Atom Comma = Atom.Add(",");

        [NotNull]
        public static readonly Atom Cut = Atom.Add("!");

        [NotNull]
        public static readonly Atom Fail = Atom.Add("fail");

        [NotNull]
        public static readonly Atom RightArrow = Atom.Add("->");

        /// <summary>
        /// The atom ";" is the name of disjunction.
        /// </summary>
        [NotNull]
        public static readonly Atom Semicolon = Atom.Add(";");

        [NotNull]
        public static readonly Atom Throw = Atom.Add("throw");

        [NotNull]
        public static readonly Atom True = Atom.Add("true");
    }
}
