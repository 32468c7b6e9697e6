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
    public class DABooleanLeafWriteEventArgs : DALeafWriteEventArgs<bool>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DABooleanLeafWriteEventArgs"/> class.
        /// </summary>
        public DABooleanLeafWriteEventArgs()
            : this(false, 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DABooleanLeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="timestampPresent">Timestamp present.</param>
        /// <param name="qualityPresent">Quality present.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DABooleanLeafWriteEventArgs([NotNull] DAVtq<bool> vtq, bool timestampPresent, bool qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            #region Contract
            // Throws ArgumentNullException naming "vtq" when no record is supplied. The base
            // constructor receives vtq, both presence flags and errorCode before this check runs.
            // The constructor taking a bare bool always builds a new DAVtq<bool> and passes false
            // for both timestampPresent and qualityPresent, so it always passes this check. The
            // parameterless constructor chains to it with false and error code 0.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DABooleanLeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DABooleanLeafWriteEventArgs([CanBeNull] bool value, int errorCode)
            : this(new DAVtq<bool>(value), false, false, errorCode)
        {
        }
    }
}
