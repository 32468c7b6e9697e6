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
    public class DAInt32LeafWriteEventArgs : DALeafWriteEventArgs<Int32>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAInt32LeafWriteEventArgs"/> class.
        /// </summary>
        public DAInt32LeafWriteEventArgs()
            : this(0, 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAInt32LeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="timestampPresent">Timestamp present.</param>
        /// <param name="qualityPresent">Quality present.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAInt32LeafWriteEventArgs([NotNull] DAVtq<int> vtq, bool timestampPresent, bool qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            #region Contract
            // Throws ArgumentNullException naming "vtq" when no record is given. The constructor
            // initializer has already passed vtq, both presence flags and errorCode to the base
            // class before this check. The value-only constructor wraps the int in a new
            // DAVtq<int> with both flags set to false. The parameterless constructor passes 0 and
            // 0, so it builds such a record and always satisfies this contract.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAInt32LeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DAInt32LeafWriteEventArgs([CanBeNull] Int32 value, int errorCode)
            : this(new DAVtq<int>(value), false, false, errorCode)
        {
        }
    }
}
