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
    public class DAUInt32LeafReadEventArgs : DALeafReadEventArgs<uint>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAUInt32LeafReadEventArgs"/> class.
        /// </summary>
        public DAUInt32LeafReadEventArgs()
            : this(new DAVtq<uint>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAUInt32LeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAUInt32LeafReadEventArgs([NotNull] DAVtq<uint> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // A null vtq is rejected here with ArgumentNullException and the parameter name "vtq".
            // Because base(vtq, errorCode) runs before any statement in this body, the base
            // constructor sees the argument first. The default constructor always passes a fresh
            // DAVtq<uint> and error code 0. The class is marked CLSCompliant(false) because uint
            // is not a CLS type.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
