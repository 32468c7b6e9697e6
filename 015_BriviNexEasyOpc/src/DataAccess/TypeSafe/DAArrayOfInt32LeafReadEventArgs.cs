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
    public class DAArrayOfInt32LeafReadEventArgs : DALeafReadEventArgs<int[]>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfInt32LeafReadEventArgs"/> class.
        /// </summary>
        public DAArrayOfInt32LeafReadEventArgs()
            : this(new DAVtq<int[]>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfInt32LeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfInt32LeafReadEventArgs([NotNull] DAVtq<int[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // Throws ArgumentNullException for "vtq" when no record is supplied. The int[] inside
            // is not examined by this check. The base(vtq, errorCode) call has completed before
            // this check, because constructor initializers always run first. The parameterless
            // constructor passes a freshly created DAVtq<int[]> and error code 0.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
