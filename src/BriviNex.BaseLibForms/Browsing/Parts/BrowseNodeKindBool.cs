/*
 * A branch/leaf pair of booleans that can also be unknown when no array is held. IsTrue and
 * IsFalse query one kind, or both for All, and each returns false when unknown. A false result
 * from either can therefore mean unknown or a mixed pair. Not flips both values and keeps unknown
 * as unknown. Equality compares the two values and treats two unknowns as equal; it backs the ==
 * and != operators, and GetHashCode hashes the same two values.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal class BrowseNodeKindBool
    {
        /// <summary>
        /// The parameterless form creates an unknown value.
        /// </summary>
        public BrowseNodeKindBool()
            : this((bool[]) null)
        {
        }

        /// <summary>
        /// Index 0 holds the branch value and index 1 the leaf value, and every reader uses this
        /// order.
        /// </summary>
        public BrowseNodeKindBool(bool valueForBranches, bool valueForLeaves)
            : this(new[] {valueForBranches, valueForLeaves})
        {
        }

        private BrowseNodeKindBool([CanBeNull] bool[] values)
        {
            this._values = values;
        }

        public static bool operator ==(
            [CanBeNull] BrowseNodeKindBool left, [CanBeNull] BrowseNodeKindBool right)
        {
            // object.Equals treats two nulls as equal and one null as unequal before it calls the
            // override below.
            return Equals(left, right);
        }

        public static bool operator !=(
            [CanBeNull] BrowseNodeKindBool left, [CanBeNull] BrowseNodeKindBool right)
        {
            return !Equals(left, right);
        }

        public bool IsUnknown
        {
            get { return _values == null; }
        }

        public bool IsTrue()
        {
            return IsTrue(BrowseNodeKinds.All);
        }

        public bool IsTrue(BrowseNodeKinds kinds)
        {
            if (_values == null)
                return false;

            switch (kinds)
            {
                case BrowseNodeKinds.Branch:
                    return _values[0];

                case BrowseNodeKinds.Leaf:
                    return _values[1];

                case BrowseNodeKinds.All:
                    // Branches true and leaves false give false here, and IsFalse(All) also gives
                    // false.
                    return _values[0] && _values[1];

                default:
                    // Any kinds value not matched above yields false.
                    return false;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsTrue(BrowseNodeWithParent.KindIndex index)
        {
            if (_values == null)
                return false;

            // Precondition: index must convert to 0 or 1, the only positions in the array.
            return _values[(int) index];
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsFalse(BrowseNodeWithParent.KindIndex index)
        {
            if (_values == null)
                return false;

            return !_values[(int) index];
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsFalse()
        {
            return IsFalse(BrowseNodeKinds.All);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsFalse(BrowseNodeKinds kinds)
        {
            if (_values == null)
                return false;

            switch (kinds)
            {
                case BrowseNodeKinds.Branch:
                    return !_values[0];

                case BrowseNodeKinds.Leaf:
                    return !_values[1];

                case BrowseNodeKinds.All:
                    // This is true only when both values are false, so a mixed pair is neither
                    // IsTrue() nor IsFalse().
                    return !_values[0] && !_values[1];

                default:
                    return false;
            }
        }

        [NotNull]
        public BrowseNodeKindBool Not()
        {
            #region Contract

            ContractUtils.EnsuresNotNullResult<BrowseNodeKindBool>();

            #endregion // Contract

            // A known pair becomes a new pair with both values flipped.
            return _values == null
                ? new BrowseNodeKindBool()
                : new BrowseNodeKindBool(!_values[0], !_values[1]);
        }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Types must match exactly, so a derived instance never equals a base one.
            if (obj.GetType() != GetType())
                return false;
            return Equals((BrowseNodeKindBool) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unknown hashes to 0. For branches true and leaves false: 1, then (1*397)^0 =
                // 397, then 397*397 = 157609.
                var result = _values == null ? 0 : _values[0].GetHashCode();
                result = (result*397) ^ (_values == null ? 0 : _values[1].GetHashCode());
                result = result*397;
                return result;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] BrowseNodeKindBool other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // If either array is null, the reference compare is true only when both are null,
            // meaning both are unknown.
            if (_values == null || other._values == null)
                return _values == other._values;
            return _values[0] == other._values[0] && _values[1] == other._values[1];
        }

        [CanBeNull]
        private readonly bool[] _values;
    }
}
