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
    public class DAUInt16LeafReadEventArgs : DALeafReadEventArgs<ushort>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAUInt16LeafReadEventArgs"/> class.
        /// </summary>
        public DAUInt16LeafReadEventArgs()
            : this(new DAVtq<ushort>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAUInt16LeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAUInt16LeafReadEventArgs([NotNull] DAVtq<ushort> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // Throws ArgumentNullException for "vtq" when no record is given. The constructor
            // initializer calls the base class first, so this check runs only after base(vtq,
            // errorCode) has returned. The parameterless constructor passes a new DAVtq<ushort>
            // with error code 0, so it never trips this check. The class is marked
            // CLSCompliant(false) because ushort is not a CLS type.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
