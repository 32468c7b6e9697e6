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
    public class DAArrayOfDecimalLeafReadEventArgs : DALeafReadEventArgs<decimal[]>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfDecimalLeafReadEventArgs"/> class.
        /// </summary>
        public DAArrayOfDecimalLeafReadEventArgs()
            : this(new DAVtq<decimal[]>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfDecimalLeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfDecimalLeafReadEventArgs([NotNull] DAVtq<decimal[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // A missing record is rejected with ArgumentNullException for "vtq". The decimal[] it
            // holds is not inspected here and may be null. The base constructor runs before this
            // line because it is in the constructor initializer. The default constructor supplies
            // a fresh DAVtq<decimal[]> and error code 0.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
