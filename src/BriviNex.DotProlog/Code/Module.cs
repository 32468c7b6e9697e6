using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Execution;

namespace BriviNex.DotProlog.Code
{
    /// <summary>
    /// A Prolog module.
    /// </summary>

    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class Module : IModule
    {
        /// <summary>
        /// Gets the default database.
        /// </summary>

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static IDatabase DefaultDatabase
        {
            // Each call yields a separate empty database, so modules built with the parameterless
            // constructor never share clauses.
            get { return Code.Database.Empty; }
        }

        /// <summary>
        /// Gets an empty module.
        /// </summary>

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static Module Empty
        {
            // Returns a new module each time, each with its own empty database.
            get { return new Module(); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Module"/> class.
        /// </summary>
        public Module() : this(DefaultDatabase)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Module"/> class.
        /// </summary>
        /// <param name="database">The database (cannot be null).</param>

        public Module([NotNull] IDatabase database):
            this(Always.PassThroughNonNull(database, nameof(database)), new DatabaseProcedureProvider(Always.PassThroughNonNull(database, nameof(database))))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Module"/> class.
        /// </summary>
        /// <param name="database">The database (cannot be null).</param>
        /// <param name="procedureProvider">The procedure provider.</param>

        public Module([CanBeNull] IDatabase database, [NotNull] IProcedureProvider procedureProvider)
        {
            // The database may be null, but the procedure provider is required.
            Always.RequiresNotNull(procedureProvider, nameof(procedureProvider));

            Database = database;
            ProcedureProvider = procedureProvider;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Module"/> class.
        /// </summary>
        /// <param name="procedureProvider">The procedure provider.</param>

        public Module([NotNull] IProcedureProvider procedureProvider) : this(null, Always.PassThroughNonNull(procedureProvider, nameof(procedureProvider)))
        {
        }

        /// <summary>
        /// Gets the database.
        /// </summary>
        public IDatabase Database { get; }

        /// <summary>
        /// Gets the procedure provider.
        /// </summary>

        public IProcedureProvider ProcedureProvider { get; }
    }
}
