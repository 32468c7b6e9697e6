/*
 * Keeps a subscription's update rate and locale, taken from DA group parameters, copied from
 * another instance or given directly, and can write both back onto group parameters. Equality and
 * hashing use only these two values, so instances built from the same rate and locale compare
 * equal and hash alike.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    internal class NetApiSubscriptionGlobalParameters
    {
        /// <summary>
        /// Each argument expression runs the non-null check on its own, so the check happens twice
        /// before chaining to the value constructor.
        /// </summary>
        public NetApiSubscriptionGlobalParameters(
            [NotNull] DAGroupParameters groupParameters)
            : this(Check.PassThroughNonNull(groupParameters, nameof(groupParameters)).RequestedUpdateRate,
                Check.PassThroughNonNull(groupParameters, nameof(groupParameters)).Locale)
        {
        }

        public NetApiSubscriptionGlobalParameters(
            [NotNull] NetApiSubscriptionGlobalParameters subscriptionGlobalParameters)
            : this(Check.PassThroughNonNull(subscriptionGlobalParameters, nameof(subscriptionGlobalParameters)).UpdateRate,
                Check.PassThroughNonNull(subscriptionGlobalParameters, nameof(subscriptionGlobalParameters)).Locale)
        {
        }

        public NetApiSubscriptionGlobalParameters(int updateRate, long locale)
        {
            UpdateRate = updateRate;
            Locale = locale;
        }
            
        public int UpdateRate { get; private set; }
        public long Locale { get; private set; }

        /// <summary>
        /// Overwrites the rate and locale on the given parameters; the argument itself is not
        /// checked here.
        /// </summary>
        public void SetToGroupParameters(
            [NotNull] DAGroupParameters groupParameters)
        {
            groupParameters.RequestedUpdateRate = UpdateRate;
            groupParameters.Locale = Locale;
        }

        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so an instance of a derived type never equals a
            // base instance.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((NetApiSubscriptionGlobalParameters)obj);
        }

        public override int GetHashCode()
        {
            return  UpdateRate * 397 ^ Locale.GetHashCode();
        }

        protected bool Equals(
            [NotNull] NetApiSubscriptionGlobalParameters other)
        {
            return UpdateRate == other.UpdateRate && Locale == other.Locale;
        }
    }
}
