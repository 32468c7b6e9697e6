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
    public class DAArrayOfDoubleLeafReadEventArgs : DALeafReadEventArgs<double[]>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfDoubleLeafReadEventArgs"/> class.
        /// </summary>
        public DAArrayOfDoubleLeafReadEventArgs()
            : this(new DAVtq<double[]>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfDoubleLeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfDoubleLeafReadEventArgs([NotNull] DAVtq<double[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // Only the reference to the record is checked, with ArgumentNullException naming
            // "vtq". The double[] payload is passed through unchecked. Base construction with vtq
            // and errorCode has already finished when this runs. The parameterless constructor
            // always passes a new DAVtq<double[]> and error code 0, so it meets this contract.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
