namespace BriviNex.DotProlog.Syntax
{
    /// <summary>
    /// Defines the class of an operator specifier.
    /// </summary>
    public enum OperatorClass
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Prefix class.
        /// </summary>
        Prefix,

        /// <summary>
        /// Postfix class.
        /// </summary>
        Postfix,

        /// <summary>
        /// Infix class.
        /// </summary>
        Infix
    }
}
