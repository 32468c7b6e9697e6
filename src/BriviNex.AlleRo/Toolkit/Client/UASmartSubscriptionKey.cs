/*
 * Identifies a smart subscription by its subscription parameters plus an optional isolator object.
 * Two keys are equal when their parameters are equal by value and their isolators are the same
 * reference, or both null. The copy constructor builds a new parameters object but keeps the same
 * isolator reference.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    internal class UASmartSubscriptionKey
    {
        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once PublicMethodWithoutTestCoverage
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        public UASmartSubscriptionKey([NotNull] UASubscriptionParameters subscriptionParameters, [CanBeNull] object? isolator)
        {
            SubscriptionParameters = subscriptionParameters;
            Isolator = isolator;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="smartSubscriptionKey">Key whose content to copy.</param>
        public UASmartSubscriptionKey([NotNull] UASmartSubscriptionKey smartSubscriptionKey)
            : this(
                new UASubscriptionParameters(Check.PassThroughNonNull(smartSubscriptionKey, nameof(smartSubscriptionKey)).SubscriptionParameters),
                Check.PassThroughNonNull(smartSubscriptionKey, nameof(smartSubscriptionKey)).Isolator)
        {
        }

        public static bool operator ==([CanBeNull] UASmartSubscriptionKey? left, [CanBeNull] UASmartSubscriptionKey? right)
        {
            // The static object.Equals treats two nulls as equal and one null as unequal before
            // calling the instance Equals.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UASmartSubscriptionKey? left, [CanBeNull] UASmartSubscriptionKey? right)
        {
            return !Equals(left, right);
        }

        [NotNull]
        public UASubscriptionParameters SubscriptionParameters { get; }

        [CanBeNull]
        public object? Isolator { get; private set; }

        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object? obj)
        {
            if (obj is null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Exact type match, so an instance of a derived type never equals a base-type key,
            // even with equal fields.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((UASmartSubscriptionKey)obj);
        }

        [MustUseReturnValue]
        public override int GetHashCode()
        {
            unchecked
            {
                var result = 0;
                // Only the parameters feed the hash; starting from 0, (0 * 397) ^ h is just h.
                // Keys that differ only in Isolator share a hash but still compare unequal, which
                // keeps equal keys hashing alike.
                result = (result * 397) ^ SubscriptionParameters.GetHashCode();
                return result;
            }
        }

        protected bool Equals([NotNull] UASmartSubscriptionKey other)
        {
            return SubscriptionParameters.Equals(other.SubscriptionParameters)
                && Isolator == other.Isolator
                ;
        }
    }
}
