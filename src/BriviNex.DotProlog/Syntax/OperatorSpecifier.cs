namespace BriviNex.DotProlog.Syntax
{
    /// <summary>
    /// Defines possible operator specifier values.
    /// </summary>
    public enum OperatorSpecifier
    {
        /// <summary>
        /// Not specified.
        /// </summary>
        None = 0,

        /// <summary>
        /// Prefix operator type <c>fx</c>.
        /// </summary>
        Fx,

        /// <summary>
        /// Prefix operator type <c>fy</c>.
        /// </summary>
        Fy,

        /// <summary>
        /// Postfix operator type <c>xf</c>.
        /// </summary>
        Xf = 4,

        /// <summary>
        /// Infix operator type <c>xfx</c>.
        /// </summary>
        Xfx,

        /// <summary>
        /// Infix operator type <c>xfy</c>.
        /// </summary>
        Xfy,

        /// <summary>
        /// Postfix operator type <c>yf</c>.
        /// </summary>
        Yf = 8,

        /// <summary>
        /// Infix operator type <c>yfx</c>.
        /// </summary>
        Yfx
    }
}
