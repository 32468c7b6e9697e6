namespace BriviNex.DotProlog.Terms
{
    /// <summary>
    /// Defines kinds of <see cref="Term"/> objects.
    /// </summary>
    public enum TermType
    {
        /// <summary>
        /// Not initialized.
        /// </summary>
        None = 0,

        /// <summary>
        /// A variable.
        /// </summary>
        Variable = 100,

        /// <summary>
        /// A floating-point number.
        /// </summary>
        /// <remarks>
        /// Atomic term.
        /// </remarks>
        Float = 200,

        /// <summary>
        /// An integer.
        /// </summary>
        /// <remarks>
        /// Atomic term.
        /// </remarks>
        Integer = 300,

        /// <summary>
        /// A string.
        /// </summary>
        /// <remarks>
        /// Atomic term.
        /// </remarks>
        String = 350,

        /// <summary>
        /// An atom.
        /// </summary>
        /// <remarks>
        /// Atomic term.
        /// </remarks>
        Atom = 400,

        /// <summary>
        /// A wrapped CLR object.
        /// </summary>
        /// <remarks>
        /// Atomic term.
        /// </remarks>
        ClrObject = 450,

        /// <summary>
        /// A compound term.
        /// </summary>
        /// <remarks>
        /// Subterm-encompassing compound term.
        /// </remarks>
        Compound = 500
    }
}
