namespace BriviNex.EasyOpc.DataAccess.TypeSafe
{
    #region Used namespaces

    using System.Runtime.InteropServices;
    using System.Diagnostics.CodeAnalysis;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.EasyOpc.DataAccess.Generic;

    #endregion

    /// <summary>
    /// Represents the information about a static <see cref='double[]'/> value leaf write event.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [ComVisible(false)]
    public class DAArrayOfDoubleLeafWriteEventArgs : DALeafWriteEventArgs<double[]>
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfDoubleLeafWriteEventArgs"/> class.
        /// </summary>
        public DAArrayOfDoubleLeafWriteEventArgs()
            : this(null, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfDoubleLeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value-timestamp-quality, or <b>null</b> when writing fails.</param>
        /// <param name="timestampPresent">Timestamp was present in the transaction. <b>False</b> means timestamp was implicit (original).</param>
        /// <param name="qualityPresent">Quality was present in the transaction. <b>False</b> means quality was implicit (original).</param>
        /// <param name="errorCode">Error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfDoubleLeafWriteEventArgs([NotNull] DAVtq<double[]> vtq, bool timestampPresent, bool qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            // This check runs only after the base constructor has already received vtq, so the
            // base sees a null vtq before this line throws. The parameterless constructor passes a
            // null double array to the value overload, which wraps it in a new DAVtq. That vtq is
            // non-null, so it passes here while its value stays null, with error code 0 and both
            // presence flags false. Only a direct call with a null vtq can fail this check.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <overloads>Initializes a new instance of the <see cref="DAArrayOfDoubleLeafWriteEventArgs"/> class.</overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfDoubleLeafWriteEventArgs"/> class, creating
        /// a <see cref="DAVtq{T}"/> from the specified <paramref name="value"/>,
        /// and setting <b>TimestampPresent</b> and <b>QualityPresent</b>
        /// properties to <b>false</b>.
        /// </summary>
        /// <param name="value">Value, or <b>null</b> when writing fails.</param>
        /// <param name="errorCode">Error code.</param>
        [SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DAArrayOfDoubleLeafWriteEventArgs([CanBeNull] double[] value, int errorCode)
            : this(new DAVtq<double[]>(value), false, false, errorCode)
        {
        }
        #endregion
    }
}
