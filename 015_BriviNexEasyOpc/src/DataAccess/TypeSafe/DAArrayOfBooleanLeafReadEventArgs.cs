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
    public class DAArrayOfBooleanLeafReadEventArgs : DALeafReadEventArgs<bool[]>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfBooleanLeafReadEventArgs"/> class.
        /// </summary>
        public DAArrayOfBooleanLeafReadEventArgs()
            : this(new DAVtq<bool[]>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAArrayOfBooleanLeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfBooleanLeafReadEventArgs([NotNull] DAVtq<bool[]> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // Requires a non-null record and throws ArgumentNullException naming "vtq" otherwise.
            // Only the reference to the record is checked. A null or empty bool[] inside it is not
            // rejected here. The base constructor has already run with these arguments by the time
            // this line executes. The parameterless constructor supplies a new DAVtq<bool[]> and
            // error code 0.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
