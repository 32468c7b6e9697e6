using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.EasyOpc.DataAccess.Generic;


namespace BriviNex.EasyOpc.DataAccess.TypeSafe
{
    /// <summary>
    /// Provides data for the <see cref="IEasyDASyncIO.WritingCompletedNarrow"/> event.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [ComVisible(false)]
    public class DADecimalLeafWriteEventArgs : DALeafWriteEventArgs<decimal>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DADecimalLeafWriteEventArgs"/> class.
        /// </summary>
        public DADecimalLeafWriteEventArgs()
            : this(new decimal(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DADecimalLeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="timestampPresent">Timestamp present.</param>
        /// <param name="qualityPresent">Quality present.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DADecimalLeafWriteEventArgs([NotNull] DAVtq<decimal> vtq, bool timestampPresent, bool qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            #region Contract
            // Throws ArgumentNullException for "vtq" when the record is null. This runs only after
            // base(vtq, timestampPresent, qualityPresent, errorCode) has returned. The value-only
            // constructor wraps the decimal in a new DAVtq<decimal> with both presence flags set
            // to false, so it always passes this check. The parameterless constructor passes new
            // decimal(), which is zero, and error code 0.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DADecimalLeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DADecimalLeafWriteEventArgs([CanBeNull] decimal value, int errorCode)
            : this(new DAVtq<decimal>(value), false, false, errorCode)
        {
        }
    }
}
