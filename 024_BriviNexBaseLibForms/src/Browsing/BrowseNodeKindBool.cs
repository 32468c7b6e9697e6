using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Represents a <see cref="BrowseNodeKinds"/> value.
    /// </summary>
    internal class BrowseNodeKindBool
    {
        /// <summary>
        /// Null means Unknown. Otherwise the array has exactly two entries, index 0 for branches
        /// and index 1 for leaves, because the constructors only ever pass null or a two-element
        /// array.
        /// </summary>
        [CanBeNull]
        private readonly bool[] _values;

        /// <summary>
        /// Initializes an instance of this class
        /// </summary>
        /// <remarks>
        /// The constructed instance represents the <b>Unknown</b> value.
        /// </remarks>
        public BrowseNodeKindBool()
            : this((bool[])null)
        {
        }

        /// <overloads>
        /// Initializes an instance of this class.
        /// </overloads>
        /// <summary>
        /// Initializes an instance of this class with the specified value.
        /// </summary>
        /// <param name="valueForBranches">The value for the condition, for branch nodes.</param>
        /// <param name="valueForLeaves">The value for the condition, for leaf nodes.</param>
        public BrowseNodeKindBool(bool valueForBranches, bool valueForLeaves)
            : this(new[] { valueForBranches, valueForLeaves })
        {
        }

        private BrowseNodeKindBool([CanBeNull] bool[] values)
        {
            _values = values;
        }

        /// <summary>
        /// Equality comparison operator.
        /// </summary>
        public static bool operator ==([CanBeNull] BrowseNodeKindBool left, [CanBeNull] BrowseNodeKindBool right)
        {
            // The static object.Equals treats two nulls as equal and one null as unequal, and only
            // then calls the override.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality comparison operator.
        /// </summary>
        public static bool operator !=([CanBeNull] BrowseNodeKindBool left, [CanBeNull] BrowseNodeKindBool right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// True if the value indicates <b>Unknown</b> value.
        /// </summary>
        public bool IsUnknown
        {
            get { return _values == null; }
        }

        /// <summary>
        /// True if the value indicates <b>True</b> for all possible node kinds.
        /// </summary>
        public bool IsTrue()
        {
            return IsTrue(BrowseNodeKinds.All);
        }

        /// <summary>
        /// True if the value indicates <b>True</b> for the specified node kinds.
        /// </summary>
        public bool IsTrue(BrowseNodeKinds kinds)
        {
            // Unknown answers false to both IsTrue and IsFalse, so IsFalse is not the same as
            // !IsTrue.
            if (_values == null)
            {
                return false;
            }
            switch (kinds)
            {
                case BrowseNodeKinds.None:
                    return false;
                case BrowseNodeKinds.Branch:
                    return _values[0];
                case BrowseNodeKinds.Leaf:
                    return _values[1];
                case BrowseNodeKinds.All:
                    // A mixed value such as (true, false) is neither true nor false for All.
                    return _values[0] && _values[1];
                default:
                    // Kind combinations other than these four give false.
                    return false;
            }
        }

        /// <summary>
        /// True if the value indicates <b>True</b> for index.
        /// </summary>
        public bool IsTrue(BrowseNodeWithParent.KindIndex index)
        {
            if (_values == null) return false;
            // The index is used directly as an array position. Only 0 and 1 fall inside it, and
            // any other value throws IndexOutOfRangeException.
            return _values[(int)index];
        }

        /// <summary>
        /// True if the value indicates <b>False</b> for index.
        /// </summary>
        public bool IsFalse(BrowseNodeWithParent.KindIndex index)
        {
            if (_values == null) return false;
            return !_values[(int)index];
        }

        /// <summary>
        /// True if the value indicates <b>False</b> for all possible node kinds.
        /// </summary>
        public bool IsFalse()
        {
            return IsFalse(BrowseNodeKinds.All);
        }

        /// <summary>
        /// True if the value indicates <b>False</b> for the specified node kinds.
        /// </summary>
        public bool IsFalse(BrowseNodeKinds kinds)
        {
            if (_values == null)
            {
                return false;
            }
            switch (kinds)
            {
                case BrowseNodeKinds.None:
                    return false;
                case BrowseNodeKinds.Branch:
                    return !_values[0];
                case BrowseNodeKinds.Leaf:
                    return !_values[1];
                case BrowseNodeKinds.All:
                    return !_values[0] && !_values[1];
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns inverted value.
        /// </summary>
        [NotNull]
        public BrowseNodeKindBool Not()
        {
            if (_values == null)
            {
                // The inverse of Unknown is still Unknown.
                return new BrowseNodeKindBool();
            }
            return new BrowseNodeKindBool(!_values[0], !_values[1]);
        }

        #region object overrides

        /// <summary>
        /// Determines if this <b>Object</b> is equal to another.
        /// </summary>
        [MustUseReturnValue]
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type match is required, so an instance of a derived type never equals a
            // base instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((BrowseNodeKindBool)obj);
        }

        /// <summary/>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            unchecked
            {
                // bool hashes to 1 for true and 0 for false. (true, false) gives (1*397 ^ 0)*397 =
                // 157609. (false, false) gives 0, the same as Unknown, but Equals still tells the
                // two apart.
                return (((_values == null ? 0 : _values[0].GetHashCode()) * 397) ^ (_values == null ? 0 : _values[1].GetHashCode())) * 397;
            }
        }

        #endregion object overrides

        #region Private members

        /// <summary>
        /// Determines if this <see cref="BrowseNodeKindBool">BrowseNodeKindBool</see> is equal to another in a strong-type manner.
        /// </summary>
        protected bool Equals([NotNull] BrowseNodeKindBool other)
        {
            if (ReferenceEquals(this, other)) return true;
            // Unknown equals only Unknown. Known values compare entry by entry.
            return (other._values == null && _values == null) ||
                (other._values != null && _values != null && other._values[0] == _values[0] && other._values[1] == _values[1]);
        }

        #endregion Private members
    }
}
