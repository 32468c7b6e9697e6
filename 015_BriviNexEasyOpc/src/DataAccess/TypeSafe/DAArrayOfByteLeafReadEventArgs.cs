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
    public class DAArrayOfByteLeafReadEventArgs : DALeafReadEventArgs<byte[]>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfByteLeafReadEventArgs"/> class.
        /// </summary>
        public DAArrayOfByteLeafReadEventArgs()
            : this(new DAVtq<byte[]>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfByteLeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfByteLeafReadEventArgs([NotNull] DAVtq<byte[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // Only the DAVtq reference is checked, with ArgumentNullException for "vtq". The
            // byte[] value it carries may still be null or empty. The constructor initializer
            // hands vtq to the base class before this check runs. The default constructor passes a
            // newly created DAVtq<byte[]> and error code 0, so it always satisfies this contract.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
