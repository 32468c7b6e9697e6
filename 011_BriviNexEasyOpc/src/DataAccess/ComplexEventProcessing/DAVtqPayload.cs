using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Generic;

namespace BriviNex.EasyOpc.DataAccess.ComplexEventProcessing
{
    /// <summary>Payload contents of a <see cref="DAVtq{TValue}"/> object.</summary>
    /// <remarks>
    /// This class is useful for situations where a <see cref="DAVtq{TValue}"/> object cannot be
    /// instantiated, but its contents must be converted to an object that is serializable.
    /// </remarks>
    /// <seealso cref="DAVtq{TValue}">DAVtq{TValue} class</seealso>
    [GeneratedTestCategory("OpcClassic")]
    [GeneratedTestCategory("OpcDataAccess")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, " +
        "Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class DAVtqPayload<TValue>
    {
        /// <summary>Default constructor. Initializes the object to its [almost] initial state.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAVtqPayload()
            : this(default(DateTime), 0, default (TValue))
        {
        }

        /// <summary>Constructor. Initializes the object from the specified
        /// <see cref="DAVtq{TValue}"/> object.</summary>
        /// <param name="vtq">The object that serves as the input to initialize
        /// this object.</param>
        /// <exception cref="ArgumentNullException"><paramref name="vtq"/> is a null reference
        /// (<c>Nothing</c> in Visual Basic).</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAVtqPayload([NotNull] DAVtq<TValue> vtq)
            : this(vtq.Timestamp, vtq.Quality.NumericalValue, vtq.TypedValue)
        {
            // Quality is stored as its numerical value, so the payload keeps only serializable
            // primitives.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>Constructor. Initializes the object from the specified data.</summary>
        /// <param name="timestamp">The value to be assigned
        /// to the <see cref="Timestamp"/> property.</param>
        /// <param name="quality">The value to be assigned
        /// to the <see cref="Quality"/> property.</param>
        /// <param name="value">The value to be assigned
        /// to the <see cref="Value"/> property.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAVtqPayload(DateTime timestamp, int quality, [CanBeNull] TValue value)
        {
            // The timestamp must satisfy DAUtilities.ValidateTime. The invariant below checks the
            // same rule with IsValidTime, so both must stay in step.
            DAUtilities.ValidateTime(timestamp, "timestamp");

            Timestamp = timestamp;
            Quality = quality;
            Value = value;
        }

        #region Conversion operators

        /// <summary>Converts the specified <see cref="DAVtq{TValue}"/> object to
        /// a <see cref="DAVtqPayload{TValue}"/> object.</summary>
        /// <param name="vtq">The object that serves as the input to construct
        /// the <see cref="DAVtqPayload{TValue}"/> object. If this argument is a
        /// <c>null</c> reference (<c>Nothing</c> in Visual Basic),
        /// the result is a <c>null</c> reference.</param>
        /// <returns>A <see cref="DAVtqPayload{TValue}"/> object
        /// with the same contents as <paramref name="vtq"/>.</returns>
        [CanBeNull]
        public static implicit operator DAVtqPayload<TValue>([CanBeNull] DAVtq<TValue> vtq)
        {
            // A null VTQ converts to null.
            return FromDAVtq(vtq);
        }

        #endregion

        /// <summary>
        /// Gets or sets the timestamp.
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the quality.
        /// </summary>
        public int Quality { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [CanBeNull]
        public TValue Value { get; set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object in a human-readable form.
        /// </returns>
        public override string ToString()
        {
            // The value is printed first, then the timestamp and quality. A null Value formats as
            // an empty string.
            return string.Format(null, "{0} @{1}; {2}", Value, Timestamp, Quality);
        }

        // ReSharper disable once UnusedMember.Local
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The timestamp must stay within the range that DAUtilities accepts as valid.
            Contract.Invariant(DAUtilities.IsValidTime(Timestamp));
        }
    }
}
