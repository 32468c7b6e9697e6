using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Generic;

namespace BriviNex.EasyOpc.UA.ComplexEventProcessing
{
    /// <summary>Payload contents of a <see cref="UAAttributeData{TValue}"/> object.</summary>
    /// <remarks>
    /// This class is useful for situations where a <see cref="UAAttributeData{TValue}"/> object
    /// cannot be instantiated, but its contents must be converted to an object that is
    /// serializable.
    /// </remarks>
    /// <seealso cref="UAAttributeData{TValue}">UAAttributeData{TValue} class</seealso>
    [GeneratedTestCategory("OpcUA")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
        "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class UAAttributeDataPayload<TValue>
    {
        /// <summary>Default constructor. Initializes the object to its [almost] initial state.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeDataPayload()
            : this(0, default(DateTime), default(DateTime), default (TValue))
        {
        }

        /// <summary>Constructor. Initializes the object from the specified
        /// <see cref="UAAttributeData{TValue}"/> object.</summary>
        /// <param name="attributeData">The object that serves as the input to initialize
        /// this object.</param>
        /// <exception cref="ArgumentNullException"><paramref name="attributeData"/> is a null reference
        /// (<c>Nothing</c> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAAttributeDataPayload([NotNull] UAAttributeData<TValue> attributeData)
            : this(
                attributeData.StatusCode.InternalValue,
                attributeData.ServerTimestamp,
                attributeData.SourceTimestamp,
                attributeData.TypedValue
            )
        {
            // The status is carried as its internal numeric value, so the payload holds no OPC UA
            // status object.
            ContractUtils.RequiresNotNull(attributeData, "attributeData");
        }

        /// <summary>Constructor. Initializes the object from the specified data.</summary>
        /// <param name="status">The value to be assigned
        /// to the <see cref="Status"/> property.</param>
        /// <param name="serverTimestamp">The value to be assigned
        /// to the <see cref="ServerTimestamp"/> property.</param>
        /// <param name="sourceTimestamp">The value to be assigned
        /// to the <see cref="SourceTimestamp"/> property.</param>
        /// <param name="value">The value to be assigned
        /// to the <see cref="Value"/> property.</param>
        public UAAttributeDataPayload(long status, DateTime serverTimestamp,
            DateTime sourceTimestamp, [CanBeNull] TValue value)
        {
            // All four values are stored unchecked. Default timestamps and a null Value are
            // accepted.
            Status = status;
            ServerTimestamp = serverTimestamp;
            SourceTimestamp = sourceTimestamp;
            Value = value;
        }

        #region Conversion operators

        /// <summary>Converts the specified <see cref="UAAttributeData{TValue}"/> object to
        /// a <see cref="UAAttributeDataPayload{TValue}"/> object.</summary>
        /// <param name="attributeData">The object that serves as the input to construct
        /// the <see cref="UAAttributeDataPayload{TValue}"/> object. If this argument is a
        /// <c>null</c> reference (<c>Nothing</c> in Visual Basic),
        /// the result is a <c>null</c> reference.</param>
        /// <returns>A <see cref="UAAttributeDataPayload{TValue}"/> object
        /// with the same contents as <paramref name="attributeData"/>.</returns>
        [CanBeNull]
        public static implicit operator UAAttributeDataPayload<TValue>(
            [CanBeNull] UAAttributeData<TValue> attributeData)
        {
            // A null attribute data object converts to null.
            return FromUAAttributeData(attributeData);
        }

        #endregion

        /// <summary>
        /// Gets or sets the data change timestamp.
        /// </summary>
        public DateTime ServerTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the data change timestamp.
        /// </summary>
        public DateTime SourceTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the status code.
        /// </summary>
        public long Status { get; set; }

        /// <summary>
        /// Gets or sets the payload of the value.
        /// </summary>
        [CanBeNull]
        public TValue Value { get; set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // The source timestamp is marked with "@" and the server timestamp with "@@". Example:
            // "5 @<source> @@<server>; 0".
            return string.Format(null, "{0} @{1} @@{2}; {3}", Value, SourceTimestamp,
                ServerTimestamp, Status);
        }

        // ReSharper disable once UnusedMember.Local
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
