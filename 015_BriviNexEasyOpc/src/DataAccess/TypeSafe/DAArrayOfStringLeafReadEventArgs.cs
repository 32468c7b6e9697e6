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
    public class DAArrayOfStringLeafReadEventArgs : DALeafReadEventArgs<string[]>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfStringLeafReadEventArgs"/> class.
        /// </summary>
        public DAArrayOfStringLeafReadEventArgs()
            : this(new DAVtq<string[]>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfStringLeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfStringLeafReadEventArgs([NotNull] DAVtq<string[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // Only the record reference is checked, with ArgumentNullException naming "vtq". A
            // null string[], or null elements inside it, pass through unchanged. The constructor
            // initializer has already handed vtq to the base class before this line. The default
            // constructor supplies a new DAVtq<string[]> and error code 0.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
