using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Errors
{
    /// <summary>
    /// Valid domain atoms.
    /// </summary>
    public static class ValidDomains
    {
        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom CharacterCodeList = Atom.Add("character_code_list");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom CloseOption = Atom.Add("close_option");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom FlagValue = Atom.Add("flag_value");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom IOMode = Atom.Add("io_mode");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom NonEmptyList = Atom.Add("non_empty_list");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom NotLessThanZero = Atom.Add("not_less_than_zero");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom OperatorPriority = Atom.Add("operator_priority");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom OperatorSpecifier = Atom.Add("operator_specifier");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom PrologFlag = Atom.Add("prolog_flag");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom ReadOption = Atom.Add("read_option");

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
        public static readonly Atom StreamOption = Atom.Add("stream_option");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom StreamOrAlias = Atom.Add("stream_or_alias");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom StreamPosition = Atom.Add("stream_position");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom StreamProperty = Atom.Add("stream_property");

        /// <summary>
        /// &lt;atom&gt;.
        /// </summary>
        [NotNull]
        public static readonly Atom WriteOption = Atom.Add("write_option");
    }
}
