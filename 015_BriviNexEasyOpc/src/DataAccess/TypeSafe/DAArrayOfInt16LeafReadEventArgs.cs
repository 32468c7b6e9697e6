using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.EasyOpc.DataAccess.Generic;


namespace BriviNex.EasyOpc.DataAccess.TypeSafe
{
    /// <summary>
    /// Provides data for the <see cref="IEasyDADataChange.DataChangedNarrow"/>
    /// and <see cref="IEasyDASyncIO.ReadingCompletedNarrow"/> events.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [ComVisible(false)]
    public class DAArrayOfInt16LeafReadEventArgs : DALeafReadEventArgs<short[]>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfInt16LeafReadEventArgs"/> class.
        /// </summary>
        public DAArrayOfInt16LeafReadEventArgs()
            : this(new DAVtq<short[]>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfInt16LeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfInt16LeafReadEventArgs([NotNull] DAVtq<short[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // Rejects a null vtq with ArgumentNullException. The short[] it carries is not
            // validated here, so null or empty arrays reach the base class unchanged. The
            // constructor initializer runs first, so the base class has already received the
            // record. The default constructor passes a new DAVtq<short[]> and error code 0.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
