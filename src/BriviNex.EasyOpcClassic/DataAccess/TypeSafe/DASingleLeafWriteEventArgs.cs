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
    /// Represents the information about a static <see cref='float'/> value leaf write event.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [ComVisible(false)]
    public class DASingleLeafWriteEventArgs : DALeafWriteEventArgs<float>
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="DASingleLeafWriteEventArgs"/> class.
        /// </summary>
        public DASingleLeafWriteEventArgs()
            : this(0F, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DASingleLeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value-timestamp-quality, or <b>null</b> when writing fails.</param>
        /// <param name="timestampPresent">Timestamp was present in the transaction. <b>False</b> means timestamp was implicit (original).</param>
        /// <param name="qualityPresent">Quality was present in the transaction. <b>False</b> means quality was implicit (original).</param>
        /// <param name="errorCode">Error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DASingleLeafWriteEventArgs([NotNull] DAVtq<float> vtq, bool timestampPresent, bool qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            // This check runs only after the base constructor has already received vtq, so the
            // base sees a null vtq before this line throws. Every constructor here routes through
            // this one, so the check applies to each of them. The value overload always wraps its
            // argument in a new DAVtq, so it always passes a non-null vtq. A write failure is
            // carried by errorCode and the value inside the vtq, never by a null vtq. The
            // parameterless constructor passes 0F with error code 0, so its vtq holds zero and
            // both presence flags are false.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <overloads>Initializes a new instance of the <see cref="DASingleLeafWriteEventArgs"/> class.</overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="DASingleLeafWriteEventArgs"/> class, creating
        /// a <see cref="DAVtq{T}"/> from the specified <paramref name="value"/>,
        /// and setting <b>TimestampPresent</b> and <b>QualityPresent</b>
        /// properties to <b>false</b>.
        /// </summary>
        /// <param name="value">Value, or <b>null</b> when writing fails.</param>
        /// <param name="errorCode">Error code.</param>
        [SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DASingleLeafWriteEventArgs([CanBeNull] float value, int errorCode)
            : this(new DAVtq<float>(value), false, false, errorCode)
        {
        }
        #endregion
    }
}
