/*
 * Holds a tri-state pair of flags, one for branch nodes and one for leaf nodes, where a null array
 * means the value is unknown. IsTrue and IsFalse read the pair for a single kind or for both kinds
 * together. Not flips both flags, and the equality members compare element by element. Because
 * every query returns false while the value is unknown, an unknown value is neither true nor
 * false. A mixed pair answers false to both IsTrue() and IsFalse().
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    internal class BrowseNodeKindBool
    {
        /// <summary>
        /// Null means unknown; otherwise this is the two-element array built by the public
        /// constructor, branch value first and leaf value second.
        /// </summary>
        [CanBeNull]
        private readonly bool[] _values;

        /// <summary>
        /// Creates the unknown state, so IsUnknown is true and every IsTrue or IsFalse call returns
        /// false.
        /// </summary>
        public BrowseNodeKindBool()
            : this(null)
        {
            // no other code
        }

        public BrowseNodeKindBool(bool valueForBranches, bool valueForLeaves)
            : this(new[] {valueForBranches, valueForLeaves})
        {
            // no other code
        }

        private BrowseNodeKindBool([CanBeNull] bool[] values)
        {
            this._values = values;
        }

        public static bool operator ==([CanBeNull] BrowseNodeKindBool left, [CanBeNull] BrowseNodeKindBool right)
        {
            // The static object.Equals returns true for two nulls and false for one null, and
            // otherwise dispatches to the overridden Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] BrowseNodeKindBool left, [CanBeNull] BrowseNodeKindBool right)
        {
            return !Equals(left, right);
        }

        public bool IsUnknown
        {
            get { return _values == null; }
        }

        public bool IsTrue()
        {
            // Asks about all kinds, so it is true only when both the branch flag and the leaf flag
            // are set.
            return IsTrue(BrowseNodeKinds.All);
        }

        public bool IsTrue(BrowseNodeKinds kinds)
        {
            // An unknown value answers false for every kind, so callers must check IsUnknown to
            // tell unknown apart from false.
            if (_values == null)
                return false;
            switch (kinds)
            {
                case BrowseNodeKinds.Branch:
                    return _values[(int) BrowseNodeWithParent.KindIndex.Branch];
                case BrowseNodeKinds.Leaf:
                    return _values[(int) BrowseNodeWithParent.KindIndex.Leaf];
                case BrowseNodeKinds.All:
                    // Needs both flags; for example, (branch true, leaf false) gives false here,
                    // and IsFalse(All) also gives false for that pair.
                    return _values[(int)BrowseNodeWithParent.KindIndex.Branch] && _values[(int)BrowseNodeWithParent.KindIndex.Leaf];
                default:
                    return false; // (Static) analyzer does not recognize the switch is exhaustive.
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsTrue(BrowseNodeWithParent.KindIndex index)
        {
            if (_values == null)
                return false;
            // Reads the raw slot, so the index must be a valid KindIndex value for the two-element
            // array.
            return _values[(int)index];
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsFalse(BrowseNodeWithParent.KindIndex index)
        {
            if (_values == null)
                return false;
            // Returns false, not true, when the value is unknown, so IsFalse is not simply the
            // negation of IsTrue.
            return !_values[(int)index];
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
                    return !_values[(int)BrowseNodeWithParent.KindIndex.Branch];
                case BrowseNodeKinds.Leaf:
                    return !_values[(int)BrowseNodeWithParent.KindIndex.Leaf];
                case BrowseNodeKinds.All:
                    // True only when both flags are cleared; a mixed pair yields false.
                    return !_values[(int)BrowseNodeWithParent.KindIndex.Branch] && !_values[(int)BrowseNodeWithParent.KindIndex.Leaf];
                default:
                    return false; // (Static) analyzer does not recognize the switch is exhaustive.
            }
        }

        [NotNull]
        public BrowseNodeKindBool Not()
        {
            ContractUtils.EnsuresNotNullResult<BrowseNodeKindBool>();
            // Negating an unknown value stays unknown and is never turned into a known pair.
            if (_values == null)
                return new BrowseNodeKindBool();
            return new BrowseNodeKindBool(!_values[(int)BrowseNodeWithParent.KindIndex.Branch], !_values[(int)BrowseNodeWithParent.KindIndex.Leaf]);
        }

        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((BrowseNodeKindBool) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Boolean hash codes are 1 for true and 0 for false, so (true, false) gives 1,
                // then (1*397)^0 = 397, then 397*397 = 157609. Unknown hashes to 0, the same as
                // (false, false), but Equals still tells the two apart.
                int result = _values == null ? 0 : _values[(int)BrowseNodeWithParent.KindIndex.Branch].GetHashCode();
                result = (result*397) ^ (_values == null ? 0 : _values[(int)BrowseNodeWithParent.KindIndex.Leaf].GetHashCode());
                result = result*397;
                return result;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] BrowseNodeKindBool other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // Two unknown values are equal, while an unknown value never equals a known one.
            if (IsUnknown && other.IsUnknown)
                return true;
            if (IsUnknown || other.IsUnknown)
                return false;
            // Compares slot by slot through IsTrue(KindIndex) for each of the KindsCount indices;
            // both arrays are known to be non-null at this point.
            for (var i = 0; i < BrowseNodeWithParent.KindsCount; i++)
            {
                if (!IsTrue((BrowseNodeWithParent.KindIndex)i).Equals(other.IsTrue((BrowseNodeWithParent.KindIndex)i)))
                    return false;
            }
            return true;
        }
    }
}
