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
    public class DAInt16LeafWriteEventArgs : DALeafWriteEventArgs<Int16>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAInt16LeafWriteEventArgs"/> class.
        /// </summary>
        public DAInt16LeafWriteEventArgs()
            : this(0, 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAInt16LeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="timestampPresent">Timestamp present.</param>
        /// <param name="qualityPresent">Quality present.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAInt16LeafWriteEventArgs([NotNull] DAVtq<short> vtq, bool timestampPresent, bool qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            #region Contract
            // A null record is rejected with ArgumentNullException for "vtq". The base class has
            // already been constructed with vtq and both flags at this point. The value-only
            // constructor always supplies a new DAVtq<short> and marks timestamp and quality as
            // not present. The parameterless constructor passes 0 and 0, which binds to that
            // value-only overload.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAInt16LeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DAInt16LeafWriteEventArgs([CanBeNull] Int16 value, int errorCode)
            : this(new DAVtq<short>(value), false, false, errorCode)
        {
        }
    }
}
