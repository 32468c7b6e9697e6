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
    public class DADateTimeLeafWriteEventArgs : DALeafWriteEventArgs<DateTime>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DADateTimeLeafWriteEventArgs"/> class.
        /// </summary>
        public DADateTimeLeafWriteEventArgs()
            : this(default(DateTime), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DADateTimeLeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="timestampPresent">Timestamp present.</param>
        /// <param name="qualityPresent">Quality present.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DADateTimeLeafWriteEventArgs([NotNull] DAVtq<DateTime> vtq, bool timestampPresent, bool qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            #region Contract
            // A missing record is rejected with ArgumentNullException naming "vtq". The
            // constructor initializer runs first, so the base class receives the arguments before
            // this check. The value-only constructor always creates a new DAVtq<DateTime> and
            // passes false for both timestampPresent and qualityPresent. The parameterless
            // constructor passes default(DateTime) with error code 0.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DADateTimeLeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DADateTimeLeafWriteEventArgs([CanBeNull] DateTime value, int errorCode)
            : this(new DAVtq<DateTime>(value), false, false, errorCode)
        {
        }
    }
}
