using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Execution;
using BriviNex.DotProlog.Processing;
using BriviNex.DotProlog.Syntax;
using BriviNex.DotProlog.Terms;

namespace BriviNex.DotProlog.Code
{

    /// <summary>
    /// A complete Prolog program.
    /// </summary>

    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class Program : IProgram
    {
        /// <summary>
        /// Gets the default user module.
        /// </summary>

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static IModule DefaultUserModule
        {
            // Each call creates a new module, so default programs do not share a user module.
            get { return Module.Empty; }
        }

        /// <summary>
        /// Gets the default operator table.
        /// </summary>

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static IOperatorTable DefaultOperatorTable
        {
            get { return Syntax.OperatorTable.Standard; }
        }

        /// <summary>
        /// Gets the default character conversion mapping.
        /// </summary>

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static ICharacterConversionMapping DefaultCharacterConversionMapping
        {
            get { return Processing.CharacterConversionMapping.Default; }
        }

        /// <summary>
        /// Gets the default flags.
        /// </summary>

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static IFlags DefaultFlags
        {
            get { return Processing.Flags.Default; }
        }

        /// <summary>
        /// Gets an empty program.
        /// </summary>

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static Program Empty
        {
            get { return new Program(); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Program"/> class.

        /// </summary>

        public Program() : this(DefaultUserModule)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Program"/> class.

        /// </summary>

        public Program([NotNull] IModule userModule) : this(Always.PassThroughNonNull(userModule, nameof(userModule)), DefaultOperatorTable, DefaultCharacterConversionMapping, DefaultFlags)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Program"/> class.
        /// </summary>

        public Program([NotNull] IModule userModule, [NotNull] IOperatorTable operatorTable, [NotNull] ICharacterConversionMapping characterConversionMapping, [NotNull] IFlags flags)
        {
            // All four are checked before any is stored, so a bad argument leaves no partly built
            // program.
            Always.RequiresNotNull(userModule, nameof(userModule));
            Always.RequiresNotNull(operatorTable, nameof(operatorTable));
            Always.RequiresNotNull(characterConversionMapping, nameof(characterConversionMapping));
            Always.RequiresNotNull(flags, nameof(flags));

            UserModule = userModule;

            // The user module is always registered under the user atom, so the dictionary is never
            // empty after construction.
            ModuleDictionary = new Dictionary<Atom, IModule>();
            ModuleDictionary.AddNew(CodeAtoms.User, UserModule);

            OperatorTable = operatorTable;
            CharacterConversionMapping = characterConversionMapping;
            Flags = flags;
        }

        /// <summary>
        /// Gets the database of clauses, that is defined in the user module.
        /// </summary>
        public IDatabase Database
        {
            // Delegates to the user module, so this may be null when that module has no database.
            get { return UserModule.Database; }
        }

        /// <summary>
        /// Gets the procedure provider, that is defined in the user module.
        /// </summary>
        public IProcedureProvider ProcedureProvider
        {
            // Delegates to the user module, so lookups go through that module's provider.
            get { return UserModule.ProcedureProvider; }
        }

        /// <summary>
        /// Gets the character conversion mapping.
        /// </summary>
        public ICharacterConversionMapping CharacterConversionMapping { get; }

        /// <summary>
        /// Gets the flags.
        /// </summary>
        public IFlags Flags { get; }

        /// <summary>
        /// Gets a dictionary of modules.
        /// </summary>
        [ElementsNotNull]
        public IDictionary<Atom, IModule> ModuleDictionary { get; }

        /// <summary>
        /// Gets the operator table.
        /// </summary>
        public IOperatorTable OperatorTable { get; }

        /// <summary>
        /// Gets a user module.
        /// </summary>
        /// <value>
        /// The user module.
        /// </value>
        [NotNull]
        protected IModule UserModule { get; }
    }
}
