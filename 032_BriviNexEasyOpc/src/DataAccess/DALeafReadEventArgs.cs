/*
 * Carries the outcome of a leaf read as event data: a DAVtq in Vtq and an integer ErrorCode, on
 * top of ProcessedEventArgs. The parameterless constructor chains to the main one with DAVtq.Null
 * and error code 0. Vtq is declared non-null: its setter and CheckVtq both reject null, and the
 * contract invariant requires the backing field to stay non-null.
 */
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

    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DALeafReadEventArgs : ProcessedEventArgs
    {

        //
        // Constructors
        //
        /// <summary>
        /// Creates a new instance of DAXxx class.
        /// </summary>
        // ReSharper disable once UnusedMember.Global
        public DALeafReadEventArgs()
            : this(DAVtq.Null, 0)
        {
        }

        /// <summary>
        /// Creates a new instance of DAXxx class.
        /// </summary>
        /// <param name="vtq"></param>
        /// <param name="errorCode"></param>
        // ReSharper disable once SuggestBaseTypeForParameter
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DALeafReadEventArgs([NotNull] DAVtq vtq, int errorCode)
        {
            // Rejects a null vtq at construction. The default constructor supplies DAVtq.Null here
            // rather than a null reference.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// No range is enforced, so any int, including the default 0, is accepted.
        /// </summary>
        public int ErrorCode { get; set; }

        [NotNull]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        public DAVtq Vtq
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq>();
                return default(DAVtq);
            }
            // Null is refused here, matching the NotNull contract on the getter and the invariant
            // on _vtq.
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        /// Virtual, so derived event types can add their own checks to the null requirement.
        /// </summary>
        protected virtual void CheckVtq([NotNull] DAVtq vtq)
        {
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every public call must leave _vtq non-null.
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
