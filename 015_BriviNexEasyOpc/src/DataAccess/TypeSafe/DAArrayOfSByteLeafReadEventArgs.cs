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
    [CLSCompliant(false), ComVisible(false)]
    public class DAArrayOfSByteLeafReadEventArgs : DALeafReadEventArgs<sbyte[]>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfSByteLeafReadEventArgs"/> class.
        /// </summary>
        public DAArrayOfSByteLeafReadEventArgs()
            : this(new DAVtq<sbyte[]>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfSByteLeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfSByteLeafReadEventArgs([NotNull] DAVtq<sbyte[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // A null record is rejected with ArgumentNullException naming "vtq". The sbyte[] value
            // inside is not checked. The base constructor has already received vtq by this point.
            // The class is marked CLSCompliant(false) because sbyte is not a CLS type. The default
            // constructor passes a new DAVtq<sbyte[]> with error code 0.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
