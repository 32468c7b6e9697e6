namespace BriviNex.DotProlog.Parsing
{
    /// <summary>
    /// Defines possible types of token.
    /// </summary>
    public enum TokenType
    {
        /// <summary>
        /// An error.
        /// </summary>
        Error,

        /// <summary>
        /// The end token.
        /// </summary>
        End,

        /// <summary>
        /// A name.
        /// </summary>
        Name,

        /// <summary>
        /// A variable.
        /// </summary>
        Variable,

        /// <summary>
        /// An integer number.
        /// </summary>
        Integer,

        /// <summary>
        /// A floating-point number.
        /// </summary>
        FloatNumber,

        /// <summary>
        /// A sequence of characters between two <b>"</b> (U+0022) characters.
        /// </summary>
        DoubleQuotedList,

        /// <summary>
        /// An open parenthesis.
        /// </summary>
        Open,

        /// <summary>
        /// An immediately open parenthesis.
        /// </summary>
        OpenCt,

        /// <summary>
        /// A close parenthesis.
        /// </summary>
        Close,

        /// <summary>
        /// An open bracket.
        /// </summary>
        OpenList,

        /// <summary>
        /// A close bracket.
        /// </summary>
        CloseList,

        /// <summary>
        /// An open brace.
        /// </summary>
        OpenCurly,

        /// <summary>
        /// A close brace.
        /// </summary>
        CloseCurly,

        /// <summary>
        /// A vertical line.
        /// </summary>
        HtSep,

        /// <summary>
        /// A comma.
        /// </summary>
        Comma,

        /// <summary>
        /// A sequence of characters between two <b>`</b> (U+0060) quotes.
        /// </summary>
        BackQuotedString
    }
}
