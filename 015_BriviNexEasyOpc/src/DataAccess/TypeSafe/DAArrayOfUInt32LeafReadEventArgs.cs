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
    public class DAArrayOfUInt32LeafReadEventArgs : DALeafReadEventArgs<uint[]>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfUInt32LeafReadEventArgs"/> class.
        /// </summary>
        public DAArrayOfUInt32LeafReadEventArgs()
            : this(new DAVtq<uint[]>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfUInt32LeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfUInt32LeafReadEventArgs([NotNull] DAVtq<uint[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // A null record is rejected with ArgumentNullException naming "vtq". The uint[] inside
            // is passed on without checks. This check runs after base(vtq, errorCode) has
            // completed, because initializers precede the body. The class is marked
            // CLSCompliant(false) because uint is not a CLS type. The default constructor passes a
            // new DAVtq<uint[]> and error code 0.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
