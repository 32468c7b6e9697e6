using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Errors
{
    /// <summary>
    /// Operation atoms for use within error and various predicate terms.
    /// </summary>
    public static class Operations
    {
        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Access = Atom.Add("access");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Create = Atom.Add("create");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Input = Atom.Add("input");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Modify = Atom.Add("modify");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Open = Atom.Add("open");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Output = Atom.Add("output");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Reposition = Atom.Add("reposition");
    }
}
