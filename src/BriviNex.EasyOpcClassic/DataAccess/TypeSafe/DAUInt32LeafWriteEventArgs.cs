namespace BriviNex.EasyOpc.DataAccess.TypeSafe
{
    #region Used namespaces

    using System;
    using System.Runtime.InteropServices;
    using System.Diagnostics.CodeAnalysis;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.EasyOpc.DataAccess.Generic;

    #endregion

    /// <summary>
    /// Represents the information about a static <see cref='uint'/> value leaf write event.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class DAUInt32LeafWriteEventArgs : DALeafWriteEventArgs<uint>
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="DAUInt32LeafWriteEventArgs"/> class.
        /// </summary>
        public DAUInt32LeafWriteEventArgs()
            : this(unchecked((uint)0), 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAUInt32LeafWriteEventArgs"/> class.
        /// </summary>
        /// <param name="vtq">Value-timestamp-quality, or <b>null</b> when writing fails.</param>
        /// <param name="timestampPresent">Timestamp was present in the transaction. <b>False</b> means timestamp was implicit (original).</param>
        /// <param name="qualityPresent">Quality was present in the transaction. <b>False</b> means quality was implicit (original).</param>
        /// <param name="errorCode">Error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAUInt32LeafWriteEventArgs([NotNull] DAVtq<uint> vtq, bool timestampPresent, bool qualityPresent, int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            // This check runs only after the base constructor has already received vtq, so the
            // base sees a null vtq before this line throws. The value overload always wraps its
            // argument in a new DAVtq with both presence flags false, so that path always passes.
            // The parameterless constructor passes an unchecked uint zero with error code 0. The
            // cast cannot wrap, because 0 fits in uint. The class is marked not CLS-compliant
            // because it exposes uint, so CLS-only languages may not consume it.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <overloads>Initializes a new instance of the <see cref="DAUInt32LeafWriteEventArgs"/> class.</overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="DAUInt32LeafWriteEventArgs"/> class, creating
        /// a <see cref="DAVtq{T}"/> from the specified <paramref name="value"/>,
        /// and setting <b>TimestampPresent</b> and <b>QualityPresent</b>
        /// properties to <b>false</b>.
        /// </summary>
        /// <param name="value">Value, or <b>null</b> when writing fails.</param>
        /// <param name="errorCode">Error code.</param>
        [SuppressMessage("BriviNex.Annotations", "CX5003:ArgumentValueTypeNullness", MessageId = "0#")]
        public DAUInt32LeafWriteEventArgs([CanBeNull] uint value, int errorCode)
            : this(new DAVtq<uint>(value), false, false, errorCode)
        {
        }
        #endregion
    }
}
