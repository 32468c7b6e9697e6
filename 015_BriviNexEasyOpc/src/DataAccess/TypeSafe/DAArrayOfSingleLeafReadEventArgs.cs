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
    public class DAArrayOfSingleLeafReadEventArgs : DALeafReadEventArgs<float[]>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfSingleLeafReadEventArgs"/> class.
        /// </summary>
        public DAArrayOfSingleLeafReadEventArgs()
            : this(new DAVtq<float[]>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfSingleLeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfSingleLeafReadEventArgs([NotNull] DAVtq<float[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // Requires a non-null record and throws ArgumentNullException for "vtq" otherwise. The
            // float[] payload is not inspected here. This body runs only after base(vtq,
            // errorCode) has returned. The parameterless constructor passes a new DAVtq<float[]>
            // and error code 0, so it always satisfies this contract.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
