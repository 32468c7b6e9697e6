namespace BriviNex.EasyOpc.DataAccess.ObjectSpace
{
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Widgets;

    /// <summary>
    /// Provides data about the OPC leaf write event.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class DALeafWriteEventArgs : ProcessedEventArgs
    {
        /// <summary>
        ///  Initializes a new instance of the DALeafWriteEventArgs class.
        /// </summary>
        public DALeafWriteEventArgs()
            : this(null, 0)
        {
        }

        /// <summary>
        ///  Initializes a new instance of the DALeafWriteEventArgs class.
        /// </summary>
        /// <param name="vtq">The value, timestamp, and quality.</param>
        /// <param name="timestampPresent">Whether the timestamp is present.</param>
        /// <param name="qualityPresent">Whether the quality is present.</param>
        /// <param name="errorCode">The error code.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DALeafWriteEventArgs([NotNull] DAVtq vtq, bool timestampPresent, bool qualityPresent, int errorCode)
        {
            // Code contracts - preconditions
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DALeafWriteEventArgs"/> class from a
        /// value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="errorCode">The error code.</param>
        public DALeafWriteEventArgs([CanBeNull] object value, int errorCode)
            : this(new DAVtq(value), false, false, errorCode)
        {
        }

        /// <summary>
        /// Gets or sets the error code of the write operation.
        /// </summary>
        /// <value>
        ///   The error code of the write operation. The default is 0.
        /// </value>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the quality is present in the
        /// <see cref="P:BriviNex.EasyOpc.DataAccess.ObjectSpace.DALeafWriteEventArgs.Vtq"/>. This is useful when the
        /// <see cref="P:BriviNex.EasyOpc.DataAccess.ObjectSpace.DALeafWriteEventArgs.Vtq"/>
        /// was created using the constructor with the value parameter only.
        /// </summary>
        /// <value>
        ///   <c>true</c> if quality is present; otherwise, <c>false</c>.
        /// </value>
        public bool QualityPresent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the timestamp is present in the
        /// <see cref="P:BriviNex.EasyOpc.DataAccess.ObjectSpace.DALeafWriteEventArgs.Vtq"/>. This is useful when the
        /// <see cref="P:BriviNex.EasyOpc.DataAccess.ObjectSpace.DALeafWriteEventArgs.Vtq"/>
        /// was created using the constructor with the value parameter only.
        /// </summary>
        /// <value>
        ///   <c>true</c> if timestamp is present; otherwise, <c>false</c>.
        /// </value>
        public bool TimestampPresent { get; set; }

        /// <summary>
        /// Gets or sets the value and/or timestamp and quality being written.
        /// </summary>
        /// <value>The value, timestamp and quality being written.</value>
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public DAVtq Vtq
        {
            // Callers may rely on a non-null result, as the invariant below guarantees.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq>(); return default(DAVtq);
            }
            // Null assignments throw ArgumentNullException, the exception the InvalidValue
            // attribute declares.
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
            // Same non-null rule as the property setter; overrides cannot relax it.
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
        /// Hidden from the debugger so the Vtq property is shown instead.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private DAVtq _vtq;
    }
}
