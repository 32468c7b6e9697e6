namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// An execution port.
    /// </summary>
    public enum ExecutionPort
    {
        /// <summary>
        /// Call port: when a goal is first called.
        /// </summary>
        Call,

        /// <summary>
        /// Exit port: when a goal exits with success.
        /// </summary>
        Exit,

        /// <summary>
        /// Redo port: when the execution backtracks into a goal.
        /// </summary>
        Redo,

        /// <summary>
        /// Fail port: when a goal fails.
        /// </summary>
        Fail,

        /// <summary>
        /// Unify port: when a goal unification succeeds (information only).
        /// </summary>
        Unify,

        /// <summary>
        /// Exception port: when a goal exits with exception.
        /// </summary>
        Exception,
    }
}
