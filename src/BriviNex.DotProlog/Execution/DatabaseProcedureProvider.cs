using JetBrains.Annotations;
using BriviNex.DotProlog.Code;
using BriviNex.DotProlog.Terms;


namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Represents a procedure provider that serves procedures defined by a database.
    /// </summary>
    internal class DatabaseProcedureProvider : IProcedureProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseProcedureProvider"/> class.
        /// </summary>
        /// <param name="database"></param>
        public DatabaseProcedureProvider([NotNull] IDatabase database)
        {
            this.Database = database;
        }

        /// <summary>
        /// Gets the database that specifies the provided procedures.
        /// </summary>
        [NotNull]
        public IDatabase Database { get; }

        /// <inheritdoc />
        public IProcedure FindProcedure(Functor functor)
        {
            // A null result from the database means no clauses are known for this functor, and is
            // reported as no procedure.
            var clauses = this.Database.Clauses(functor);
            if (clauses == null)
                return null;

            // A new predicate object is built on every lookup, wrapping whatever clauses the
            // database returned at that moment.
            return new DatabasePredicate(clauses);
        }
    }
}
