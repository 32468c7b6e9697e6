/*
 * Holds the five settings of a security key source (key lifetime, three key-count limits and the
 * security policy URI string) as a mutable value object whose defaults come from its public
 * constants. Equality, hashing and the == and != operators all compare the same five fields. Two
 * separately built instances with equal settings therefore count as equal and hash alike. Only the
 * URI string setter checks its input; the numeric setters store any value, including zero or
 * negative ones.
 */
namespace BriviNex.BaseLib.Security.KeyManagement.Implementation
{
    using System;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;

    [DesignableAttribute(false)]
    internal class SecurityKeySourceParameters : Object2
    {
        /// <summary>
        /// Each field starts at its matching Default constant below, so an instance built with no
        /// setter calls carries those defaults.
        /// </summary>
        private double _keyLifetime = DefaultKeyLifetime;
        private long _maximumFutureKeyCount = DefaultMaximumFutureKeyCount;
        private long _maximumPastKeyCount = DefaultMaximumPastKeyCount;
        private long _maximumRequestedKeyCount = DefaultMaximumRequestedKeyCount;
        /// <summary>
        /// Starts as an empty string rather than null, so GetHashCode and Equals work even if the
        /// setter has never run.
        /// </summary>
        [NotNull]
        private string _securityPolicyUriString = string.Empty;

        public const double DefaultKeyLifetime = 60000;
        public const long DefaultMaximumFutureKeyCount = 1440;
        public const long DefaultMaximumPastKeyCount = 15;
        public const long DefaultMaximumRequestedKeyCount = 16383;

        public double KeyLifetime
        {
            [Pure]
            get
            {
                return _keyLifetime;
            }
            // There is no range check, so zero, negative, NaN or infinite lifetimes are stored as
            // given.
            set
            {
                _keyLifetime = value;
            }
        }

        public long MaximumFutureKeyCount
        {
            [Pure]
            get
            {
                return _maximumFutureKeyCount;
            }
            set
            {
                _maximumFutureKeyCount = value;
            }
        }

        public long MaximumPastKeyCount
        {
            [Pure]
            get
            {
                return _maximumPastKeyCount;
            }
            set
            {
                _maximumPastKeyCount = value;
            }
        }

        public long MaximumRequestedKeyCount
        {
            [Pure]
            get
            {
                return _maximumRequestedKeyCount;
            }
            set
            {
                _maximumRequestedKeyCount = value;
            }
        }

        /// <summary>
        /// The attribute states that null should raise ArgumentNullException, and the setter rejects
        /// null so that GetHashCode can rely on a non-null value.
        /// </summary>
        [NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        public string SecurityPolicyUriString
        {
            [Pure]
            get
            {
                return _securityPolicyUriString;
            }
            set
            {
                _securityPolicyUriString = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        #region Overrides of Object

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Comparing exact runtime types means a derived instance never equals a base one, even
            // with the same field values, which keeps Equals symmetric.
            if (obj.GetType() != this.GetType())
                return false;
            return this.Equals((SecurityKeySourceParameters)obj);
        }

        /// <summary>
        /// Returns a hash code for the instance suitable for a hash algorithm and data structures like
        /// a hash table.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-by-397 steps wrap on overflow instead of throwing in a
            // checked build. For example, if the running value were 1 and the future count 1440,
            // the next value is 1*397 ^ 1440 = 1069.
            unchecked
            {
                var hashCode = _keyLifetime.GetHashCode();
                hashCode = (hashCode * 397) ^ _maximumFutureKeyCount.GetHashCode();
                hashCode = (hashCode * 397) ^ _maximumPastKeyCount.GetHashCode();
                hashCode = (hashCode * 397) ^ _maximumRequestedKeyCount.GetHashCode();
                hashCode = (hashCode * 397) ^ _securityPolicyUriString.GetHashCode();
                return hashCode;
            }
        }

        #endregion

        public void ObjectInvariant()
        {
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified instance.
        /// </summary>
        protected bool Equals([NotNull] SecurityKeySourceParameters other)
        {
            // double.Equals, unlike ==, treats NaN as equal to NaN, so a NaN lifetime still equals
            // itself, which keeps equality consistent with the hash. string.Equals here is an
            // ordinal, case-sensitive comparison.
            return _keyLifetime.Equals(other._keyLifetime) && _maximumFutureKeyCount == other._maximumFutureKeyCount &&
                   _maximumPastKeyCount == other._maximumPastKeyCount &&
                   _maximumRequestedKeyCount == other._maximumRequestedKeyCount &&
                   string.Equals(_securityPolicyUriString, other._securityPolicyUriString);
        }

        #region Operator overloads
        /// <summary>
        /// Goes through object.Equals(object, object). Two nulls are equal and one null is not;
        /// otherwise the virtual Equals(object) above decides.
        /// </summary>
        public static bool operator ==([CanBeNull] SecurityKeySourceParameters left, [CanBeNull] SecurityKeySourceParameters right)
        {
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] SecurityKeySourceParameters left, [CanBeNull] SecurityKeySourceParameters right)
        {
            return !Equals(left, right);
        }
        #endregion
    }
}
