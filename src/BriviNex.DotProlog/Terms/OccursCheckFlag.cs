namespace BriviNex.DotProlog.Terms
{
    /// <summary>
    /// Defines flag value to specify the way unification behaves when the occurs check fails.
    /// </summary>
    public enum OccursCheckFlag
    {
        /// <summary>
        /// Throw exception.
        /// </summary>
        Error,

        /// <summary>
        /// Return <see langword="false"/>.
        /// </summary>
        False,

        /// <summary>
        /// Return <see langword="true"/>.
        /// </summary>
        True
    }
}
