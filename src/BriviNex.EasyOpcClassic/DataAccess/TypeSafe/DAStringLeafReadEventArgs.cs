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
    public class DAStringLeafReadEventArgs : DALeafReadEventArgs<string>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAStringLeafReadEventArgs"/> class.
        /// </summary>
        public DAStringLeafReadEventArgs()
            : this(new DAVtq<string>(), 0)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DAStringLeafReadEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value, timestamp and quality.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAStringLeafReadEventArgs([NotNull] DAVtq<string> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            #region Contract
            // Rejects a missing value-timestamp-quality record with an ArgumentNullException
            // naming "vtq". The base constructor in the initializer runs before this body, so the
            // base class has already received vtq when this check runs. The parameterless
            // constructor always passes a newly created DAVtq<string> and error code 0, so it
            // always passes this check. Callers that build the record themselves must supply a
            // non-null instance.
            Contract.Requires<ArgumentNullException>(!ReferenceEquals(vtq, null), "vtq");
            #endregion
        }
    }
}
