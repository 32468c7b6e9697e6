using JetBrains.Annotations;
using BriviNex.DotProlog.Execution;

namespace BriviNex.DotProlog.Code
{
    /// <summary>
    /// A Prolog module.
    /// </summary>

    public interface IModule
    {
        /// <summary>
        /// Gets the database.
        /// </summary>

        [CanBeNull]
        IDatabase Database { get; }

        /// <summary>
        /// Gets the procedure provider.
        /// </summary>

        [NotNull]
        IProcedureProvider ProcedureProvider { get; }
    }
}
