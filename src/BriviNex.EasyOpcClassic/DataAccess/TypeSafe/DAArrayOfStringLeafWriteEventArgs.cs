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
    /// Represents the information about a static <see cref='string[]'/> value leaf write event.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [ComVisible(false)]
    public class DAArrayOfStringLeafWriteEventArgs : DALeafWriteEventArgs<string[]>
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfStringLeafWriteEventArgs"/> class.
        /// </summary>
        public DAArrayOfStringLeafWriteEventArgs()
            : this(null, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfStringLeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value-timestamp-quality, or <b>null</b> when writing fails.</param>
        /// <param name="timestampPresent">Timestamp was present in the transaction. <b>False</b> means timestamp was implicit (original).</param>
        /// <param name="qualityPresent">Quality was present in the transaction. <b>False</b> means quality was implicit (original).</param>
        /// <param name="errorCode">Error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfStringLeafWriteEventArgs([NotNull] DAVtq<string[]> vtq, bool timestampPresent, bool qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            // This check runs only after the base constructor has already received vtq, so the
            // base sees a null vtq before this line throws. The parameterless constructor passes a
            // null string array to the value overload, which wraps it in a new DAVtq. That vtq is
            // non-null, so it passes here. Null elements inside a non-null array are not checked
            // anywhere in this class.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <overloads>Initializes a new instance of the <see cref="DAArrayOfStringLeafWriteEventArgs"/> class.</overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfStringLeafWriteEventArgs"/> class, creating
        /// a <see cref="DAVtq{T}"/> from the specified <paramref name="value"/>,
        /// and setting <b>TimestampPresent</b> and <b>QualityPresent</b>
        /// properties to <b>false</b>.
        /// </summary>
        /// <param name="value">Value, or <b>null</b> when writing fails.</param>
        /// <param name="errorCode">Error code.</param>
        [SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DAArrayOfStringLeafWriteEventArgs([CanBeNull] string[] value, int errorCode)
            : this(new DAVtq<string[]>(value), false, false, errorCode)
        {
        }
        #endregion
    }
}
