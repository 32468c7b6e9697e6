using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.DotProlog.Processing;
using BriviNex.DotProlog.Syntax;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Code
{
    /// <summary>
    /// A complete Prolog program.
    /// </summary>
    public interface IProgram: IModule
    {
        /// <summary>
        /// Gets the character conversion mapping.
        /// </summary>
        [NotNull]
        ICharacterConversionMapping CharacterConversionMapping { get; }

        /// <summary>
        /// Gets the flags.
        /// </summary>
        [NotNull]
        IFlags Flags { get; }

        /// <summary>
        /// Gets a dictionary of modules.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        IDictionary<Atom, IModule> ModuleDictionary { get; }

        /// <summary>
        /// Gets the operator table.
        /// </summary>
        [NotNull]
        IOperatorTable OperatorTable { get; }
    }
}
