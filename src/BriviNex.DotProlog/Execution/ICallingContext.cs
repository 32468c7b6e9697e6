using BriviNex.DotProlog.Processing;
using BriviNex.DotProlog.Syntax;
using JetBrains.Annotations;
using BriviNex.DotProlog.Code;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Exposes the program-level settings a call needs. Unlike IModule, Database is declared not
    /// null here.
    /// </summary>
    public interface ICallingContext
    {
        /// <summary>
        /// Gets the character conversion mapping.
        /// </summary>
        [NotNull]
        ICharacterConversionMapping CharacterConversionMapping { get; }

        /// <summary>
        /// Gets the database.
        /// </summary>
        [NotNull]
        IDatabase Database { get; }

        /// <summary>
        /// Gets the flags.
        /// </summary>
        [NotNull]
        IFlags Flags { get; }

        /// <summary>
        /// Gets the operator table.
        /// </summary>
        [NotNull]
        IOperatorTable OperatorTable { get; }
    }
}
