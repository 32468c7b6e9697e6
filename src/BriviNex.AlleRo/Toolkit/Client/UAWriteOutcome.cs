using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// Represents additional behavior of the Write action.
    /// </summary>
    [DisplayName("OPC UA Write Outcome")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal sealed class UAWriteOutcome : Info
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteOutcome"/> class.
        /// </summary>
        public UAWriteOutcome()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteOutcome"/> class with specified values.
        /// </summary>
        public UAWriteOutcome(bool clamped, bool completesAsynchronously)
        {
            // Only these two fields are copied; anything kept by the Info base class is not
            // carried over by the copy constructor.
            Clamped = clamped;
            CompletesAsynchronously = completesAsynchronously;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAWriteOutcome"/> class as a copy of an existing instance.
        /// </summary>
        /// <param name="writeOutcome">Instance to be copied.</param>
        /// <seealso cref="Clone"/>
        public UAWriteOutcome([NotNull] UAWriteOutcome writeOutcome)
            : this(
                Check.PassThroughNonNull(writeOutcome).Clamped,
                Check.PassThroughNonNull(writeOutcome).CompletesAsynchronously)
        {
        }

        #region Equality Members
        /// <summary>
        /// Overrides the default == operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>True if both instance have the same value.</returns>
        public static bool operator ==(
            [CanBeNull] UAWriteOutcome left,
            [CanBeNull] UAWriteOutcome right)
        {
            // Equals(object, object) handles nulls first, so two nulls are equal and null never
            // equals an instance, then the virtual Equals is used.
            return Equals(left, right);
        }

        /// <summary>
        /// Overrides the default != operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>True if both instance do not have the same value.</returns>
        public static bool operator !=(
            [CanBeNull] UAWriteOutcome left,
            [CanBeNull] UAWriteOutcome right)
        {
            return !Equals(left, right);
        }
        #endregion

        /// <summary>
        /// Determines whether the value written was accepted but was clamped.
        /// </summary>
        /// <value>
        ///	<c>true</c> if the value written was clamped.
        /// </value>
        [DefaultValue(false)]
        [Description("Determines whether the value written was accepted but was clamped.")]
        [DisplayName("Clamped")]
        [PropertyBehavior(true)]
        public bool Clamped { get; set; }

        /// <summary>
        /// Determines whether the processing will complete asynchronously.
        /// </summary>
        /// <value>
        ///	<c>true</c> if the processing will complete asynchronously.
        /// </value>
        [DefaultValue(false)]
        [Description("Determines whether the processing will complete asynchronously.")]
        [DisplayName("Completes Asynchronously")]
        [PropertyBehavior(true)]
        public bool CompletesAsynchronously { get; set; }

        #region Object Members Overrides

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        /// <seealso cref="UAWriteOutcome(UAWriteOutcome)"/>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Determines whether two instances are equal.
        /// </summary>
        /// <param name="obj">The instance to compare with the current instance.</param>
        /// <returns>
        ///   <c>true</c> if these instances are equal.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            var other = obj as UAWriteOutcome;
            // Compares against UAWriteOutcome only; an object of any other type is never equal.
            return (other != null) && Equals(other);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                var result = base.GetHashCode();
                // Multiplying by 397 before each XOR mixes the fields in order, so swapping
                // Clamped and CompletesAsynchronously changes the hash.
                result = result*397 ^ Clamped.GetHashCode();
                result = result*397 ^ CompletesAsynchronously.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Returns a string that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> listing the values of the properties.
        /// </returns>
        public override string ToString()
        {
            return $"Clamped={Clamped}, CompletesAsynchronously={CompletesAsynchronously}";
        }

        [NotNull]
        private UAWriteOutcome DeepClone()
        {
            return new UAWriteOutcome(this);
        }

        private bool Equals([NotNull] UAWriteOutcome other)
        {
            // Also includes base equality, so it must stay consistent with base.GetHashCode used
            // in GetHashCode.
            return base.Equals(other) && (Clamped == other.Clamped) && (CompletesAsynchronously == other.CompletesAsynchronously);
        }

        #endregion
    }
}
