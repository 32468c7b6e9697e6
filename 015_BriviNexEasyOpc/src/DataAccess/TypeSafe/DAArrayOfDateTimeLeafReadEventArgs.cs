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
    public class DAArrayOfDateTimeLeafReadEventArgs : DALeafReadEventArgs<DateTime[]>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfDateTimeLeafReadEventArgs"/> class.
        /// </summary>
        public DAArrayOfDateTimeLeafReadEventArgs()
            : this(new DAVtq<DateTime[]>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfDateTimeLeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfDateTimeLeafReadEventArgs([NotNull] DAVtq<DateTime[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // Throws ArgumentNullException naming "vtq" when the record is missing. This check
            // does not look at the DateTime[] value inside the record. The base constructor
            // receives vtq and errorCode before this body runs, so this check follows that call.
            // The parameterless form passes a new DAVtq<DateTime[]> with error code 0, so this
            // check cannot fail for it.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
