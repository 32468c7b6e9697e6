namespace BriviNex.EasyOpc.DataAccess.ObjectSpace
{
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Widgets;

    /// <summary>
    /// Provides data about the OPC DA leaf read event.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class DALeafReadEventArgs : ProcessedEventArgs
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="DALeafReadEventArgs"/> class.
        /// </summary>
        public DALeafReadEventArgs()
            : this(DAVtq.Null, 0)
        {
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="DALeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">The value, timestamp, and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DALeafReadEventArgs([NotNull] DAVtq vtq, int errorCode)
        {
            // Code contracts - preconditions
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Gets or sets the result error code of the read operation.
        /// </summary>
        /// <value>
        ///   The result error code of the read operation. The default is 0.
        /// </value>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets the event value, timestamp, and quality.
        /// </summary>
        /// <value>
        ///   The event value, timestamp, and quality. The default is
        ///   <see cref="F:BriviNex.EasyOpc.DataAccess.DAVtq.Null"/>.
        /// </value>
        /// <exception cref="T:System.ArgumentNullException">
        ///   Thrown if the value is null.
        /// </exception>
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public DAVtq Vtq
        {
            // The getter promises a non-null result, matching the invariant on the backing field.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq>(); return default(DAVtq);
            }

            // Null is rejected here, which is what the InvalidValue attribute on this property
            // expects.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Checks the vtq property.
        /// </summary>
        /// <param name="vtq">The vtq.</param>
        protected virtual void CheckVtq([NotNull] DAVtq vtq)
        {
            // Derived overrides inherit this precondition and cannot weaken it to accept null.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Invariant rules for the whole class.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            // Code contracts - invariants
            System.Diagnostics.Contracts.Contract.Invariant(_vtq != null);
        }

        /// <summary>
        /// Hidden from the debugger so the Vtq property is the one shown.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private DAVtq _vtq;
    }
}
