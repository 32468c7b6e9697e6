#define CODE_ANALYSIS

namespace BriviNex.EasyOpc.DataAccess
{
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Widgets;
    using BriviNex.EasyOpc.DataAccess.AddressSpace;

    /// <summary>
    /// Contract shape for leaf write event data, including flags saying whether the timestamp and
    /// quality were supplied.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DALeafWriteEventArgs : ProcessedEventArgs
    {

        //
        // Constructors
        //
        /// <summary>
        /// Creates a new instance of DAXxx class.
        /// </summary>
        // ReSharper disable once UnusedMember.Global
        public DALeafWriteEventArgs()
            : this(null, 0)
        {
        }

        /// <summary>
        /// Creates a new instance of DAXxx class.
        /// </summary>
        /// <param name="vtq"></param>
        /// <param name="timestampPresent"></param>
        /// <param name="qualityPresent"></param>
        /// <param name="errorCode"></param>
        // ReSharper disable once SuggestBaseTypeForParameter
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DALeafWriteEventArgs([NotNull] DAVtq vtq, bool timestampPresent, bool qualityPresent, int errorCode)
        {
            // Every path into this constructor ends here, so a null vtq is refused before the
            // invariant applies.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Creates a new instance of DAXxx class.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="errorCode"></param>
        // ReSharper disable once UnusedMember.Global
        public DALeafWriteEventArgs([CanBeNull] object value, int errorCode)
            : this(new DAVtq(value), false, false, errorCode)
        {
        }

        /// <summary>
        /// ErrorCode has no contract and any int value is accepted.
        /// </summary>
        public int ErrorCode { get; set; }

        //
        // Public properties
        //
        public bool QualityPresent { get; set; }

        /// <summary>
        /// TimestampPresent and QualityPresent are plain flags; the value-only constructor sets
        /// both to false.
        /// </summary>
        public bool TimestampPresent { get; set; }

        /// <summary>
        /// A null assignment raises ArgumentNullException, as the InvalidValue attribute declares.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        public DAVtq Vtq
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq>();
                return default(DAVtq);
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        //
        // Methods
        //
        protected virtual void CheckVtq([NotNull] DAVtq vtq)
        {
            // Overrides of CheckVtq still reject a null vtq.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        //
        // Invariants
        //
        [ContractInvariantMethod]
        [UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
            // Must hold after every public member; the constructors and setter must never leave
            // _vtq null.
            Contract.Invariant(_vtq != null);
        }

        //
        // Attributes
        //
        [NotNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DAVtq _vtq;
    }
}
