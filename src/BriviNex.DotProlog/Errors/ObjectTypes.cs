using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Errors
{
    /// <summary>
    /// Object types.
    /// </summary>
    public static class ObjectTypes
    {
        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Procedure = Atom.Add("procedure");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom SourceSink = Atom.Add("source_sink");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Stream = Atom.Add("stream");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom Argument = Atom.Add("argument");
    }
}
