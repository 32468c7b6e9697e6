namespace BriviNex.DotProlog.Parsing
{
    /// <summary>
    /// Defines the possible kinds of tokenization errors that a Prolog token parser can
    /// encounter.
    /// </summary>
    public enum TokenizationErrorCode
    {
        /// <summary>
        /// No error.
        /// </summary>
        None,

        /// <summary>
        /// Tokenization: Unrecognized token
        /// </summary>
        UnrecognizedToken,

        /// <summary>
        /// Tokenization: Integer empty
        /// </summary>
        IntegerEmpty,

        /// <summary>
        /// Tokenization: Integer overflow
        /// </summary>
        IntegerOverflow,

        /// <summary>
        /// Tokenization: Mantissa digit expected
        /// </summary>
        MantissaDigitExpected,

        /// <summary>
        /// Tokenization: Exponent digit expected
        /// </summary>
        ExponentDigitExpected,

        /// <summary>
        /// Tokenization: Float number overflow
        /// </summary>
        FloatNumberOverflow,

        /// <summary>
        /// Tokenization: Invalid quoted character
        /// </summary>
        InvalidQuotedCharacter,

        /// <summary>
        /// Tokenization: Invalid escape character
        /// </summary>
        InvalidEscapeCharacter,

        /// <summary>
        /// Tokenization: Invalid escape hexadecimal
        /// </summary>
        InvalidEscapeHexadecimal,

        /// <summary>
        /// Tokenization: Invalid escape octal
        /// </summary>
        InvalidEscapeOctal,

        /// <summary>
        /// Tokenization: Reverse solidus expected
        /// </summary>
        ReverseSolidusExpected,

        /// <summary>
        /// Tokenization: Character code empty
        /// </summary>
        CharacterCodeEmpty,

        /// <summary>
        /// Tokenization: Character code overflow
        /// </summary>
        CharacterCodeOverflow,

        /// <summary>
        /// Tokenization: Unfinished character
        /// </summary>
        UnfinishedCharacter,

        /// <summary>
        /// Tokenization: A comment is not closed
        /// </summary>
        CommentNotClosed
    }
}
