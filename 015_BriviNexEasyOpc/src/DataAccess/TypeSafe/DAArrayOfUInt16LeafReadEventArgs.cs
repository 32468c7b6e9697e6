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
    public class DAArrayOfUInt16LeafReadEventArgs : DALeafReadEventArgs<ushort[]>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfUInt16LeafReadEventArgs"/> class.
        /// </summary>
        public DAArrayOfUInt16LeafReadEventArgs()
            : this(new DAVtq<ushort[]>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfUInt16LeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfUInt16LeafReadEventArgs([NotNull] DAVtq<ushort[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // Throws ArgumentNullException for a missing vtq. The ushort[] value is not inspected
            // here. The base constructor runs first with the same arguments. The class is marked
            // CLSCompliant(false) because ushort is not a CLS type. The parameterless constructor
            // passes a fresh DAVtq<ushort[]> and error code 0.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
