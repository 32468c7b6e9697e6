/*
 * Pairs each control construct atom with its arity to make shared Functor instances. Reading
 * ControlConstructAtoms fields here makes C# initialize that class first, so every atom passed to
 * Functor is already set.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// A collection of various control construct functors.
    /// </summary>
    public static class ControlConstructFunctors
    {
        /// <summary>
        /// call/1 is the only call arity defined as a control construct. Arities 2 to 8 are
        /// built-ins.
        /// </summary>
        [NotNull]
        public static readonly Functor Call_1 = new Functor(ControlConstructAtoms.Call, 1);

        [NotNull]
        public static readonly Functor Catch_3 = new Functor(ControlConstructAtoms.Catch, 3);

        /// <summary>
        /// Matches the goal (A, B) only: "," with any other arity is a different functor.
        /// </summary>
        [NotNull]
        public static readonly Functor Comma_2 = new Functor(ControlConstructAtoms.Comma, 2);

        /// <summary>
        /// Cut, fail and true take no arguments, so their arity is 0.
        /// </summary>
        [NotNull]
        public static readonly Functor Cut_0 = new Functor(ControlConstructAtoms.Cut, 0);

        [NotNull]
        public static readonly Functor Fail_0 = new Functor(ControlConstructAtoms.Fail, 0);

        [NotNull]
        public static readonly Functor Semicolon_2 = new Functor(ControlConstructAtoms.Semicolon, 2);

        /// <summary>
        /// '-&gt;'/2 is if-then, as in (Cond -&gt; Then).
        /// </summary>
        [NotNull]
        public static readonly Functor RightArrow_2 = new Functor(ControlConstructAtoms.RightArrow, 2);

        [NotNull]
        public static readonly Functor Throw_1 = new Functor(ControlConstructAtoms.Throw, 1);

        [NotNull]
        public static readonly Functor True_0 = new Functor(ControlConstructAtoms.True, 0);
    }
}
