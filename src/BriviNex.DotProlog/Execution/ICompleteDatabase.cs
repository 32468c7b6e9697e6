using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.DotProlog.Code;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// A "complete database": modules, built-in predicates, control constructs, etc.
    /// </summary>
    public interface ICompleteDatabase
    {

        /// <summary>
        /// Dictionary of all modules in this program (or in this database).
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        IDictionary<Atom, IModule> ModuleDictionary { get; }

        /// <summary>
        /// Provides built-in predicates.
        /// </summary>
        [NotNull]
        IProcedureProvider BuiltInPredicates { get; }

        /// <summary>
        /// Provides control constructs.
        /// </summary>
        [NotNull]
        IProcedureProvider ControlConstructs { get; }

        #region Functions

        /// <summary>
        /// Finds a procedure with the specified goal.
        /// </summary>
        /// <param name="goal">The goal.</param>
        /// <param name="moduleName">Name of the module containing the procedure.</param>
        /// <param name="procedure">The procedure (if found).</param>
        /// <returns>
        /// <c>True</c> if the procedure was found, <c>false</c> if not.
        /// </returns>
        bool SearchProcedure([NotNull] Term goal, [CanBeNull] out Atom moduleName, [CanBeNull] out IProcedure procedure);

        #endregion
    }
}
