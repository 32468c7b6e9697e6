using System;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.DotProlog.Syntax;

namespace BriviNex.DotProlog.Formatting
{
    /// <summary>
    /// Contains parameters that control term formatting.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class FormattingParameters : IFormattingParameters
    {
        #region Construction

        /// <summary>
        /// The operator table starts as the standard table, so the non-null rule on the field holds
        /// from construction; the three flags start false.
        /// </summary>
        public FormattingParameters()
        {
            _operatorTable = DefaultOperatorTable;
        }

        #endregion

        #region Public Static Properties

        /// <summary>
        /// Gets the default instance of the object, with all parameters set to their default values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static FormattingParameters Default
        {
            // Each read builds a new instance, so changing the returned object never alters what
            // later callers get.
            get { return new FormattingParameters(); }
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

        #endregion

        #region Fields

        /// <summary>
        /// Never null: the constructor sets it and the OperatorTable setter rejects null before
        /// assigning.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IOperatorTable _operatorTable;

        #endregion

        #region Public Instance Properties

        /// <summary>
        /// Gets or sets the "ignore operators" flag.
        /// </summary>
        public bool IgnoreOps { get; set; }

        /// <summary>
        /// Gets or sets the "numbervars" flag.
        /// </summary>
        public bool Numbervars { get; set; }

        /// <summary>
        /// Gets or sets the operator table that is used for determining term operators.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///  <paramref name="value"/> is a null reference (Nothing in Visual Basic).</exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IOperatorTable OperatorTable
        {
            get { return _operatorTable; }
            // A null value throws here and the previous table is kept.
            set { _operatorTable = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Gets or sets the "quoted" flag.
        /// </summary>
        public bool Quoted { get; set; }

        #endregion

        #region Invariant

        /// <summary>
        /// Invoked by name rather than called directly; it checks nothing at present.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
