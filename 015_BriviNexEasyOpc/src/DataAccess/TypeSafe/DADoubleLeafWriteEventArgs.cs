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
    public class DADoubleLeafWriteEventArgs : DALeafWriteEventArgs<double>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DADoubleLeafWriteEventArgs"/> class.
        /// </summary>
        public DADoubleLeafWriteEventArgs()
            : this(0.0, 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DADoubleLeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="timestampPresent">Timestamp present.</param>
        /// <param name="qualityPresent">Quality present.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DADoubleLeafWriteEventArgs([NotNull] DAVtq<double> vtq, bool timestampPresent, bool qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            #region Contract
            // Requires a non-null record and throws ArgumentNullException naming "vtq" otherwise.
            // The base constructor receives all four arguments before this body runs. The
            // value-only constructor creates a new DAVtq<double> and passes false for both
            // timestampPresent and qualityPresent. The parameterless constructor uses 0.0, a
            // double literal, so it selects that overload, with error code 0.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DADoubleLeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DADoubleLeafWriteEventArgs([CanBeNull] double value, int errorCode)
            : this(new DAVtq<double>(value), false, false, errorCode)
        {
        }
    }
}
