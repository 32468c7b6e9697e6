using System;
using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Security
{
    /// <summary>
    /// Security group parameters.
    /// </summary>
    [Designable(false)]
    internal class ManagedSecurityGroupParameters : Parameters
    {
        /// <summary>
        /// Each of these eight fields must appear in the copy constructor, Equals, GetHashCode and
        /// UnionWith, or copies, comparisons and merges will silently drop it.
        /// </summary>
        private double _estimatedGetSecurityKeysTime;
        private double _failureRetrialDelay;
        private long _initialRequestedKeyCount;
        private double _minimumDelayBetweenGetSecurityKeys;
        private double _minimumFutureKeyReserveTime;
        private double _minimumPastKeyReserveTime;
        private double _requestedFutureKeyReserveTime;
        private double _requestedPastKeyReserveTime;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ManagedSecurityGroupParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public ManagedSecurityGroupParameters([NotNull] ManagedSecurityGroupParameters managedSecurityGroupParameters)
        {
            // Every field is a value type, so the copy shares no state with the source. A null
            // source throws NullReferenceException.
            _estimatedGetSecurityKeysTime = managedSecurityGroupParameters._estimatedGetSecurityKeysTime;
            _failureRetrialDelay = managedSecurityGroupParameters._failureRetrialDelay;
            _initialRequestedKeyCount = managedSecurityGroupParameters._initialRequestedKeyCount;
            _minimumFutureKeyReserveTime = managedSecurityGroupParameters._minimumFutureKeyReserveTime;
            _minimumPastKeyReserveTime = managedSecurityGroupParameters._minimumPastKeyReserveTime;
            _minimumDelayBetweenGetSecurityKeys = managedSecurityGroupParameters._minimumDelayBetweenGetSecurityKeys;
            _requestedFutureKeyReserveTime = managedSecurityGroupParameters._requestedFutureKeyReserveTime;
            _requestedPastKeyReserveTime = managedSecurityGroupParameters._requestedPastKeyReserveTime;
        }

        /// <summary>
        /// Returns an empty instance of the class.
        /// </summary>
        [NotNull]
        public static ManagedSecurityGroupParameters Empty => new ManagedSecurityGroupParameters();

        /// <summary>
        /// Overloaded equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] ManagedSecurityGroupParameters left, [CanBeNull] ManagedSecurityGroupParameters right)
        {
            // The static object.Equals returns true for two nulls and false when only one side is
            // null; otherwise it calls the virtual Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// Overloaded inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] ManagedSecurityGroupParameters left, [CanBeNull] ManagedSecurityGroupParameters right)
        {
            // This is defined as the negation of ==, so the two operators always agree, including
            // for null operands.
            return Equals(left, right) == false;
        }


        /// <summary>
        /// Estimated GetSecurityKeys time.
        /// </summary>
        [PropertyBehavior(true)]
        [DefaultValue(0.0)]
        public double EstimatedGetSecurityKeysTime
        {
            get { return _estimatedGetSecurityKeysTime; }
            // The setters do no validation, so negative, infinite or NaN values are stored as
            // given and flow into Equals and UnionWith.
            set { _estimatedGetSecurityKeysTime = value; }
        }

        /// <summary>
        /// Failure retrial delay.
        /// </summary>
        [PropertyBehavior(true)]
        [DefaultValue(0.0)]
        public double FailureRetrialDelay
        {
            get { return _failureRetrialDelay; }
            set { _failureRetrialDelay = value; }
        }

        /// <summary>
        /// Requested key count for the first query.
        /// </summary>
        [PropertyBehavior(true)]
        [DefaultValue(0L)]
        public long InitialRequestedKeyCount
        {
            get { return _initialRequestedKeyCount; }
            set { _initialRequestedKeyCount = value; }
        }

        /// <summary>
        /// True if this structure is considered empty (all values are default).
        /// </summary>
        [DefaultValue(true)]
        public bool IsEmpty => this == Empty;

        /// <summary>
        /// Minimum delay between GetSecurityKeys invocations.
        /// </summary>
        [PropertyBehavior(true)]
        [DefaultValue(0.0)]
        public double MinimumDelayBetweenGetSecurityKeys
        {
            get { return _minimumDelayBetweenGetSecurityKeys; }
            set { _minimumDelayBetweenGetSecurityKeys = value; }
        }

        /// <summary>
        /// Minimum future key reserve time.
        /// </summary>
        [PropertyBehavior(true)]
        [DefaultValue(0.0)]
        public double MinimumFutureKeyReserveTime
        {
            get { return _minimumFutureKeyReserveTime; }
            set { _minimumFutureKeyReserveTime = value; }
        }

        /// <summary>
        /// Minimum past key reserve time.
        /// </summary>
        [PropertyBehavior(true)]
        [DefaultValue(0.0)]
        public double MinimumPastKeyReserveTime
        {
            get { return _minimumPastKeyReserveTime; }
            set { _minimumPastKeyReserveTime = value; }
        }

        /// <summary>
        /// Requested future key reserve time.
        /// </summary>
        [PropertyBehavior(true)]
        [DefaultValue(0.0)]
        public double RequestedFutureKeyReserveTime
        {
            get { return _requestedFutureKeyReserveTime; }
            set { _requestedFutureKeyReserveTime = value; }
        }

        /// <summary>
        /// Requested past key reserve time.
        /// </summary>
        [PropertyBehavior(true)]
        [DefaultValue(0.0)]
        public double RequestedPastKeyReserveTime
        {
            get { return _requestedPastKeyReserveTime; }
            set { _requestedPastKeyReserveTime = value; }
        }


        /// <summary>
        /// Overrides <c>Object.Equals()</c> method - returns true if both objects are of the same type and have equal
        /// properties.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requiring the exact same runtime type keeps equality symmetric, so a derived
            // instance never equals a base one.
            if (obj.GetType() != GetType())
                return false;
            // The cast makes this call go to the protected field-by-field overload rather than
            // back to this method.
            return Equals((ManagedSecurityGroupParameters) obj);
        }

        /// <summary>
        /// Overrides <c>Object.GetHashCode()</c> method.
        /// </summary>
        public override int GetHashCode()
        {
            // The multiply-and-xor steps may overflow, and unchecked lets them wrap instead of
            // throwing. Because the fields are mutable, changing an instance after it is stored in
            // a hashed collection makes it impossible to find there.
            unchecked
            {
                // ReSharper disable NonReadonlyMemberInGetHashCode
                var result = _estimatedGetSecurityKeysTime.GetHashCode();
                result = (result * 397) ^ _failureRetrialDelay.GetHashCode();
                result = (result * 397) ^ _initialRequestedKeyCount.GetHashCode();
                result = (result * 397) ^ _minimumDelayBetweenGetSecurityKeys.GetHashCode();
                result = (result * 397) ^ _minimumFutureKeyReserveTime.GetHashCode();
                result = (result * 397) ^ _minimumPastKeyReserveTime.GetHashCode();
                result = (result * 397) ^ _requestedFutureKeyReserveTime.GetHashCode();
                result = (result * 397) ^ _requestedPastKeyReserveTime.GetHashCode();
                return result;
                // ReSharper restore NonReadonlyMemberInGetHashCode
            }
        }

        /// <summary>
        /// Modifies "this" parameters so that each property takes the larger of its value and the value of the
        /// corresponding property from the <paramref name="other"/> parameters; the failure retrial delay takes
        /// the smaller one.
        /// </summary>
        /// <param name="other">The parameters to merge with.</param>
        public void UnionWith([NotNull] ManagedSecurityGroupParameters other)
        {
            // Merging works in place and only reads from other. A null other throws
            // NullReferenceException.
            _estimatedGetSecurityKeysTime = Math.Max(_estimatedGetSecurityKeysTime, other._estimatedGetSecurityKeysTime);
            // The retry delay keeps the smaller value while every other field keeps the larger
            // one. For example, delays of 5 and 2 give 2, and future reserve times of 10 and 30
            // give 30. Merging with an empty instance resets a non-negative retry delay to 0.
            _failureRetrialDelay = Math.Min(_failureRetrialDelay, other._failureRetrialDelay);
            _initialRequestedKeyCount = Math.Max(_initialRequestedKeyCount, other._initialRequestedKeyCount);
            _minimumDelayBetweenGetSecurityKeys = Math.Max(_minimumDelayBetweenGetSecurityKeys, other._minimumDelayBetweenGetSecurityKeys);
            _minimumFutureKeyReserveTime = Math.Max(_minimumFutureKeyReserveTime, other._minimumFutureKeyReserveTime);
            _minimumPastKeyReserveTime = Math.Max(_minimumPastKeyReserveTime, other._minimumPastKeyReserveTime);
            _requestedFutureKeyReserveTime = Math.Max(_requestedFutureKeyReserveTime, other._requestedFutureKeyReserveTime);
            _requestedPastKeyReserveTime = Math.Max(_requestedPastKeyReserveTime, other._requestedPastKeyReserveTime);
        }

        /// <summary>
        /// Overrides Clone() method with wrong covariant type.
        /// </summary>
        /// <returns>A copy of all the properties.</returns>
        public override object Clone()
        {
            // The return type stays object to match the base signature. Callers must cast the
            // result back.
            return DeepClone();
        }

        /// <summary>
        /// Returns true if "this" and the <paramref name="other"/> parameters are equivalent.
        /// </summary>
        protected bool Equals([NotNull] ManagedSecurityGroupParameters other)
        {
            // double.Equals is used instead of == so that NaN equals NaN, which keeps equality
            // reflexive and consistent with GetHashCode.
            return
                _estimatedGetSecurityKeysTime.Equals(other._estimatedGetSecurityKeysTime) &&
                _failureRetrialDelay.Equals(other._failureRetrialDelay) &&
                _initialRequestedKeyCount == other._initialRequestedKeyCount &&
                _minimumDelayBetweenGetSecurityKeys.Equals(other._minimumDelayBetweenGetSecurityKeys) &&
                _minimumFutureKeyReserveTime.Equals(other._minimumFutureKeyReserveTime) &&
                _minimumPastKeyReserveTime.Equals(other._minimumPastKeyReserveTime) &&
                _requestedFutureKeyReserveTime.Equals(other._requestedFutureKeyReserveTime) &&
                _requestedPastKeyReserveTime.Equals(other._requestedPastKeyReserveTime);
        }

        /// <summary>
        /// Performs a deep clone of all the properties.
        /// </summary>
        [NotNull]
        private ManagedSecurityGroupParameters DeepClone()
        {
            return new ManagedSecurityGroupParameters(this);
        }
    }
}
