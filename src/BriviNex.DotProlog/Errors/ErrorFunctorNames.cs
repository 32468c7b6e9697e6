using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Errors
{
    /// <summary>
    /// Prolog functors (atoms) to be used as the error term's functor.
    /// </summary>
    public static class ErrorFunctorNames
    {
        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom DomainError = Atom.Add("domain_error");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom EvaluationError = Atom.Add("evaluation_error");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom ExistenceError = Atom.Add("existence_error");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom PermissionError = Atom.Add("permission_error");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom RepresentationError = Atom.Add("representation_error");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom ResourceError = Atom.Add("resource_error");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom SyntaxError = Atom.Add("syntax_error");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom TypeError = Atom.Add("type_error");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom ClrError = Atom.Add("clr_error");
    }
}
