using JetBrains.Annotations;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Procedure properties.
    /// </summary>

    public interface IProcedureProperties
    {
        /// <summary>
        /// Gets a value indicating whether this procedure is "built-in" procedure.

        /// </summary>
        /// <value>
        ///   <c>true</c> if this procedure is "built-in" procedure; otherwise, <c>false</c>.
        /// </value>

        bool BuiltIn { get; }

        /// <summary>
        /// Gets the atom signifying the module in which this procedure is defined.
        /// </summary>
        /// <value>
        /// The "defined in" atom.
        /// </value>

        [CanBeNull]
        Atom DefinedIn { get; }

        /// <summary>
        /// Gets a value indicating whether this procedure is dynamic.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this procedure is dynamic; otherwise, <c>false</c>.
        /// </value>

        bool Dynamic { get; }

        /// <summary>
        /// Gets a value indicating whether this procedure is exported (from given module).
        /// </summary>
        /// <value>
        ///   <c>true</c> if this procedure is exported (from given module) ; otherwise, <c>false</c>.
        /// </value>

        bool Exported { get; }

        /// <summary>
        /// Gets the atom signifying the module from which this procedure is imported.
        /// </summary>
        /// <value>
        /// The "imported from" atom.
        /// </value>

        [CanBeNull]
        Atom ImportedFrom { get; }

        /// <summary>
        /// Gets a value indicating whether this procedure is multifile.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this procedure is multifile; otherwise, <c>false</c>.
        /// </value>

        bool Multifile { get; }

        /// <summary>
        /// Gets a value indicating whether this procedure is private (to its defining module).
        /// </summary>
        /// <value>
        ///   <c>true</c> if this procedure is private (to its defining module); otherwise, <c>false</c>.
        /// </value>

        bool Private { get; }

        /// <summary>
        /// Gets a value indicating whether this procedure is public (to the entire program).
        /// </summary>
        /// <value>
        ///   <c>true</c> if this procedure is public (to the entire program) ; otherwise, <c>false</c>.
        /// </value>

        bool Public { get; }

        /// <summary>
        /// Gets a value indicating whether this procedure is static.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this procedure is static; otherwise, <c>false</c>.
        /// </value>

        bool Static { get; }
    }
}
