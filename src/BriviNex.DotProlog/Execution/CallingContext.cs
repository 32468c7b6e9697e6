using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.DotProlog.Code;
using BriviNex.DotProlog.Processing;
using BriviNex.DotProlog.Syntax;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Represents a context of calling a goal.
    ///
    /// Think: Term Context.
    /// </summary>
    public class CallingContext : ICallingContext
    {
        /// <summary>
        /// Bundles the database, character conversion mapping, operator table and flags a goal runs
        /// with; each is required and none can be replaced after construction.
        /// </summary>
        public CallingContext([NotNull] IDatabase database, [NotNull] ICharacterConversionMapping characterConversionMapping, [NotNull] IOperatorTable operatorTable, [NotNull] IFlags flags)
        {
            // All four checks run before any assignment, so a half-built context with a null
            // member can never exist.
            Always.RequiresNotNull(database, nameof(database));
            Always.RequiresNotNull(characterConversionMapping, nameof(characterConversionMapping));
            Always.RequiresNotNull(operatorTable, nameof(operatorTable));
            Always.RequiresNotNull(flags, nameof(flags));

            Database = database;
            CharacterConversionMapping = characterConversionMapping;
            OperatorTable = operatorTable;
            Flags = flags;
        }

        /// <summary>
        /// The character conversion mapping used in this context.
        /// </summary>
        /// <value>
        /// The character conversion mapping.
        /// </value>
        public ICharacterConversionMapping CharacterConversionMapping { get; }

        /// <summary>
        /// The database that this execution is working with.
        /// </summary>
        /// <value>
        /// The database.
        /// </value>
        public IDatabase Database { get; }

        /// <summary>
        /// Flags are held as given; the context never copies or changes them, so any change made
        /// through the reference is seen by every holder.
        /// </summary>
        public IFlags Flags { get; }

        /// <summary>
        /// The operator table used in this context.
        /// </summary>
        /// <value>
        /// The operator table.
        /// </value>
        public IOperatorTable OperatorTable { get; }
    }
}
