namespace BriviNex.EasyOpc.DataAccess.ComplexEventProcessing
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.DataAccess.Generic;

    #endregion

    /// <summary>
    /// Provides a VTQ event payload in OPC-DA.
    /// </summary>
    /// 
    [ComVisible(false)]
    [Description("An event payload for OPC-DA data value, timestamp and quality.")]
    [DisplayName("OPC-DA VTQ Payload")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [GeneratedTestCategory("OpcClassic")]
    [GeneratedTestCategory("OpcDataAccess")]
    public partial class DAVtqPayload<TValue> : Object2
    {
        #region Construction

        /// <summary>
        /// Instantiates the class.
        /// </summary>
        /// 
        public DAVtqPayload()
            : this(new DateTime(), 0, default(TValue))
        {
        }

        /// <summary>
        /// Instantiates the class.
        /// </summary>
        /// 
        /// <param name="vtq">
        /// A <see cref="DAVtq{TValue}"/> object containing data for this object.
        /// </param>
        /// 
        public DAVtqPayload([NotNull] DAVtq<TValue> vtq)
            : this(Always.PassThroughNonNull(vtq, "vtq").Timestamp, Always.PassThroughNonNull(vtq, "vtq").Quality.NumericalValue, Always.PassThroughNonNull(vtq, "vtq").TypedValue)
        {
        }

        /// <summary>
        /// Instantiates the class.
        /// </summary>
        /// 
        /// <param name="value">
        /// Value portion of the data vector.
        /// </param>
        /// 
        /// <param name="timestamp">
        /// Timestamp portion of the data vector.
        /// </param>
        /// 
        /// <param name="quality">
        /// Quality portion of the data vector.
        /// </param>
        /// 
        public DAVtqPayload(DateTime timestamp, int quality, [CanBeNull] TValue value)
        {
            // The timestamp is validated before any property is assigned, so a rejected time
            // leaves no partly set instance. The default DateTime from the parameterless
            // constructor must pass this check.
            DAUtilities.ValidateTime(timestamp, "timestamp");
            Timestamp = timestamp;
            Quality = quality;
            Value = value;
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Determines if two instances are equal.
        /// </summary>
        /// 
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>True if the instances are equal.</returns>
        /// 
        public static bool operator ==([CanBeNull] DAVtqPayload<TValue> left, [CanBeNull] DAVtqPayload<TValue> right)
        {
            // Uses the static object.Equals, so two nulls are equal, one null is unequal, and
            // otherwise the overridden Equals runs.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines if two instances are different.
        /// </summary>
        /// 
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>True if the instances are different.</returns>
        /// 
        public static bool operator !=([CanBeNull] DAVtqPayload<TValue> left, [CanBeNull] DAVtqPayload<TValue> right)
        {
            // Defined as the exact negation of the equality operator, so the two can never
            // disagree.
            return !Equals(left, right);
        }

        /// <summary>
        /// Creates an instance of <see cref="DAVtqPayload{TValue}"/> from existing <see cref="DAVtq{TValue}"/>.
        /// </summary>
        /// 
        /// <returns>
        /// A <see cref="DAVtqPayload{TValue}"/> based on the existing event arguments.
        /// </returns>
        /// 
        /// <param name="vtq">
        /// A <see cref="DAVtq{TValue}"/> object containing data for this object.
        /// </param>
        /// 
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        public static implicit operator DAVtqPayload<TValue>([CanBeNull] DAVtq<TValue> vtq)
        {
            // Null in gives null out, as the contract annotation states.
            return FromDAVtq(vtq);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the timestamp of the value.
        /// </summary>
        /// 
        [Description("The timestamp associated with the value.")]
        [DisplayName("Timestamp")]
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the quality of the value.
        /// </summary>
        /// 
        [DefaultValue(0)]
        [Description("The quality associated with the value.")]
        [DisplayName("Quality")]
        public int Quality { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// 
        [CanBeNull]
        [Description("The value of item data.")]
        [DisplayName("Value")]
        public TValue Value { get; set; }

        #endregion

        #region Overridden Object Methods

        /// <summary>
        /// Indicates whether this instance and the specified object are equal.
        /// </summary>
        /// 
        /// <param name="obj">The object to compare.</param>
        /// 
        /// <returns>
        /// True if <paramref name="obj"/> and this instance are equal.
        /// </returns>
        /// 
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The runtime types must match exactly, so a derived payload never equals a base
            // payload.
            if (obj.GetType() != GetType())
                return false;
            return Equals((DAVtqPayload<TValue>) obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// 
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        /// 
        public override int GetHashCode()
        {
            // Only the base hash and the timestamp are combined. Quality and value are left out,
            // which keeps equal instances hashing alike but lets records that differ only in value
            // collide.
            return base.GetHashCode() * 397 ^ Timestamp.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="T:System.String" /> that represents this instance.
        /// </summary>
        /// 
        /// <returns>
        /// A <see cref="T:System.String" /> that represents this instance.
        /// </returns>
        /// 
        public override string ToString()
        {
          // Formats with the current culture, for example "42 @<timestamp>; 192". Output can
          // differ between machines and should not be parsed.
          return string.Format(CultureInfo.CurrentCulture, "{0} @{1}; {2}", Value, Timestamp, Quality);
        }

        #endregion

        #region Equality Members / Value Type Semantics

        /// <summary>
        /// Determines whether the specified <see cref="DAVtqPayload{TValue}"/> is equal to the current <see cref="DAVtqPayload{TValue}"/>
        /// instance.
        /// </summary>
        /// 
        /// <param name="other">
        /// The <see cref="DAVtqPayload{TValue}"/> to compare with the current
        /// <see cref="DAVtqPayload{TValue}"/> instance.
        /// </param>
        /// 
        /// <returns>
        /// true if the specified <see cref="DAVtqPayload{TValue}"/> instance is equal to the current <see cref="DAVtqPayload{TValue}"/> instance;
        /// otherwise, false.
        /// </returns>
        /// 
        protected bool Equals([NotNull] DAVtqPayload<TValue> other)
        {
            Always.RequiresNotNull(other, "other");

            // Values are compared with the default equality comparer for TValue, so two null
            // values count as equal.
            return base.Equals(other)
                && Timestamp.Equals(other.Timestamp) && Quality.Equals(other.Quality) && EqualityComparer<TValue>.Default.Equals(Value, other.Value);
        }

        #endregion

        #region Infrastructure - Type Test

        /// <summary>
        /// Invariant checks.
        /// </summary>
        /// 
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Private Members - Property Resetters and ShouldSerializers

        /// <summary>
        /// Restores the designer default, which is the DateTime default value used by the
        /// parameterless constructor.
        /// </summary>
        private void ResetTimestamp()
        {
            Timestamp = new DateTime();
        }

        /// <summary>
        /// The timestamp is serialized only when it differs from the DateTime default value.
        /// </summary>
        private bool ShouldSerializeTimestamp()
        {
            return Timestamp != new DateTime();
        }

        private void ResetValue()
        {
            Value = default(TValue);
        }

        /// <summary>
        /// The value is serialized only when it differs from default(TValue), for example when it
        /// is non-zero for int or non-null for reference types.
        /// </summary>
        private bool ShouldSerializeValue()
        {
            return !Equals(Value, default(TValue));
        }

        #endregion
    }
}
