using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Atoms for various execution-related purposes.
    /// </summary>
    public static class ExecutionAtoms
    {
        /// <summary>
        /// The 'error' atom.
        /// </summary>
        [NotNull]
        public static readonly Atom Error = Atom.Add("error");
    }
}
