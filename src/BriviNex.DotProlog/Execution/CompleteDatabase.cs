using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Code;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Represents the complete database of Prolog materials (control constructs, built-in predicates, and user predicates),
    /// accessible from the execution of a particular goal.
    /// Think: Prolog database.
    /// </summary>
    public class CompleteDatabase : ICompleteDatabase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CompleteDatabase([NotNull] IProcedureProvider controlConstructs, [NotNull] IProcedureProvider builtInPredicates, [NotNull, ElementsNotNull] IDictionary<Atom, IModule> moduleDictionary)
        {
            // Every entry in the module dictionary must be non-null, as the search reads each
            // module's procedure provider without checking.
            Always.RequiresNotNull(controlConstructs, nameof(controlConstructs));
            Always.RequiresNotNull(builtInPredicates, nameof(builtInPredicates));
            Always.RequiresAllNotNull(moduleDictionary, nameof(moduleDictionary));

            ControlConstructs = controlConstructs;
            BuiltInPredicates = builtInPredicates;
            ModuleDictionary = moduleDictionary;
        }

        /// <summary>
        /// Built-in predicates (like <c>is/2</c>).
        /// </summary>
        /// <value>
        /// Built-in predicates.
        /// </value>
        public IProcedureProvider BuiltInPredicates { get; }

        /// <summary>
        /// Control constructs (<c>','</c>, <c>';'</c>, <c>!</c>, etc.)
        /// </summary>
        /// <value>
        /// Control constructs.
        /// </value>
        public IProcedureProvider ControlConstructs { get; }

        /// <summary>
        /// Dictionary of all loaded modules, with module names as keys.
        /// </summary>
        /// <value>
        /// Module dictionary.
        /// </value>
        public IDictionary<Atom, IModule> ModuleDictionary { get; }

        /// <summary>
        /// Searches the procedure that matches the specified goal in the database.
        /// </summary>
        /// <param name="goal">The goal to search the procedure for, based on the functor.</param>
        /// <param name="moduleName">Returns the name under which the procedure is present.</param>
        /// <param name="procedure">Returns the procedure.</param>
        /// <returns>A value indicating whether the procedure was found.</returns>
        public bool SearchProcedure(Term goal, out Atom moduleName, out IProcedure procedure)
        {
            // Search order decides precedence: control constructs first, then built-ins, then
            // modules, so a module can never override a built-in or control construct with the
            // same name and arity.
            Always.RequiresNotNull(goal, nameof(goal));

            var functor = goal.Functor;

            // Look in control constructs.
            procedure = ControlConstructs.FindProcedure(functor);
            // A null module name marks a procedure that does not belong to any module.
            if (procedure != null)
            {
                moduleName = null;
                return true;
            }

            // Look in built-in predicates.
            procedure = BuiltInPredicates.FindProcedure(functor);
            if (procedure != null)
            {
                moduleName = null;
                return true;
            }
            
            // Look in modules.
            foreach (var keyValuePair in ModuleDictionary)
            {
                // Modules are tried in dictionary order; when two modules define the same name and
                // arity, the first one enumerated wins, and the enumeration order of a general
                // dictionary is not guaranteed.
                moduleName = keyValuePair.Key;
                var module = keyValuePair.Value;
                var procedureProvider = module.ProcedureProvider;
                procedure = procedureProvider.FindProcedure(functor);
                if (procedure != null)
                    return true;
            }

            // Both outputs are set to null on failure so that callers always get defined out
            // values.
            moduleName = null;
            procedure = null;
            return false;
        }
    }
}
