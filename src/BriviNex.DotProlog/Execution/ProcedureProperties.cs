using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Terms;
using System.Diagnostics;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Regular properties of a procedure (predicate) that can be retrieved in runtime.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ProcedureProperties : IProcedureProperties
    {
        #region Public Static Properties

        /// <summary>
        /// A new instance of the <see cref="ProcedureProperties"/> object, initialized with proper values for a built-in predicate.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static ProcedureProperties BuiltInPredicate
        {
            // Only BuiltIn, Private and Static are set; every other flag keeps its default and both atoms
            // stay null. A new object on every read lets callers change flags without affecting
            // other procedures.
            get { return new ProcedureProperties { BuiltIn = true, Private = true, Static = true }; }
        }

        /// <summary>
        /// A new instance of the <see cref="ProcedureProperties"/> object, initialized with proper values for a control construct.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static ProcedureProperties ControlConstruct
        {
            // Holds the same values as BuiltInPredicate apart from BuiltIn, and it is a separate instance on every
            // read, so the two presets can be changed independently.
            get { return new ProcedureProperties { Private = true, Static = true }; }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Specifies whether this procedures is built-in.
        /// </summary>
        public bool BuiltIn { get; set; }

        /// <summary>
        /// The module in which this procedure is defined.
        /// </summary>
        public Atom DefinedIn { get; set; }

        /// <summary>
        /// Specifies whether this procedure is the target of assert/1.
        /// </summary>
        public bool Dynamic { get; set; }

        /// <summary>
        /// Specifies whether this procedure is exported or not.
        /// </summary>
        public bool Exported { get; set; }

        /// <summary>
        /// Specifies the module from which this procedure is imported;
        /// <see langword="null"/> if it is not imported.
        /// </summary>
        public Atom ImportedFrom { get; set; }

        /// <summary>
        /// Specifies whether this procedure is multifile.
        /// </summary>
        public bool Multifile { get; set; }

        /// <summary>
        /// Specifies whether this procedure is declared to be private.
        /// </summary>
        public bool Private { get; set; }

        /// <summary>
        /// Specifies whether this procedure is declared to be public.
        /// </summary>
        public bool Public { get; set; }

        /// <summary>
        /// Specifies whether this procedures is static.
        /// </summary>
        public bool Static { get; set; }

        #endregion
    }
}
