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
    public class DAByteLeafWriteEventArgs : DALeafWriteEventArgs<byte>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAByteLeafWriteEventArgs"/> class.
        /// </summary>
        public DAByteLeafWriteEventArgs()
            : this((byte)0, 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAByteLeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="timestampPresent">Timestamp present.</param>
        /// <param name="qualityPresent">Quality present.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAByteLeafWriteEventArgs([NotNull] DAVtq<byte> vtq, bool timestampPresent, bool qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            #region Contract
            // Rejects a null record with ArgumentNullException for "vtq". The base constructor has
            // already been called with vtq and the two presence flags when this line runs. The
            // value-only constructor wraps the byte in a new DAVtq<byte> and marks both timestamp
            // and quality as not present. The parameterless constructor casts 0 to byte to select
            // that overload and not this one.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAByteLeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DAByteLeafWriteEventArgs([CanBeNull] byte value, int errorCode)
            : this(new DAVtq<byte>(value), false, false, errorCode)
        {
        }
    }
}
