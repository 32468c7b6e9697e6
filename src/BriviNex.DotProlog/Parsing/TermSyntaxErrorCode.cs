namespace BriviNex.DotProlog.Parsing
{
    /// <summary>
    /// Defines the possible kinds of syntax errors that a Prolog term parser can encounter.
    /// </summary>
    public enum TermSyntaxErrorCode
    {
        /// <summary>
        /// No error.
        /// </summary>
        None,

        /// <summary>
        /// Term parsing: No input
        /// </summary>
        NoInput,

        /// <summary>
        /// Term parsing: Invalid segment start
        /// </summary>
        InvalidSegmentStart,

        /// <summary>
        /// Term parsing: Specific token expected
        /// </summary>
        SpecificTokenExpected,

        /// <summary>
        /// Term parsing: Misplaced prefix operator
        /// </summary>
        MisplacedPrefixOperator,

        /// <summary>
        /// Term parsing: Unexpected prefix operator
        /// </summary>
        UnexpectedPrefixOperator,

        /// <summary>
        /// Term parsing: Unexpected infix operator
        /// </summary>
        UnexpectedInfixOperator,

        /// <summary>
        /// Term parsing: Unexpected postfix operator
        /// </summary>
        UnexpectedPostfixOperator,

        /// <summary>
        /// Term parsing: Integer overflow
        /// </summary>
        IntegerOverflow,

        /// <summary>
        /// Term parsing: Float number overflow
        /// </summary>
        FloatNumberOverflow
    }
}
