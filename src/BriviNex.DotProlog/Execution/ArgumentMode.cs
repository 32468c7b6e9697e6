namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// A mode in which the argument can be passed to a procedure.
    /// </summary>

    public enum ArgumentMode
    {
        /// <summary>
        /// An argument has to be an instantiated term.
        /// </summary>
        Instantiated,

        /// <summary>
        /// An argument has to be an instantiated term, or an unbound variable.
        /// </summary>
        InstantiatedOrVariable,

        /// <summary>
        /// An argument has to be an instantiated term, and it cannot be altered by the procedure.
        /// </summary>
        InstantiatedUnaltered,

        /// <summary>
        /// This argument is an output from the procedure.
        /// </summary>

        Output,
    }
}
