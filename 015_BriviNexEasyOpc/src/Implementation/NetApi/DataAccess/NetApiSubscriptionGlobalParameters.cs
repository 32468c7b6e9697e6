/*
 * Holds a subscription's update rate and locale, set only by its constructors, which take them
 * from a DAGroupParameters or from another instance. SetToGroupParameters writes them back, and
 * equality and hashing compare by value.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
    internal class NetApiSubscriptionGlobalParameters
    {
        #region Constructor
        /// <summary>
        /// Each argument runs its own null check, because a constructor initializer cannot hold the
        /// checked object in a local.
        /// </summary>
        public NetApiSubscriptionGlobalParameters([NotNull] DAGroupParameters groupParameters)
            : this(Check.PassThroughNonNull(groupParameters, nameof(groupParameters)).RequestedUpdateRate,
                Check.PassThroughNonNull(groupParameters, nameof(groupParameters)).Locale)
        {
        }

        public NetApiSubscriptionGlobalParameters([NotNull] NetApiSubscriptionGlobalParameters subscriptionGlobalParameters)
            : this(Check.PassThroughNonNull(subscriptionGlobalParameters, nameof(subscriptionGlobalParameters)).UpdateRate,
                Check.PassThroughNonNull(subscriptionGlobalParameters, nameof(subscriptionGlobalParameters)).Locale)
        {
        }

        public NetApiSubscriptionGlobalParameters(int updateRate, long locale)
        {
            UpdateRate = updateRate;
            Locale = locale;
        }
        #endregion

        #region Public Properties
        public int UpdateRate { get; private set;}

        public long Locale { get; private set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Overwrites both the requested update rate and the locale on the given group parameters.
        /// </summary>
        public void SetToGroupParameters([NotNull] DAGroupParameters groupParameters)
        {
            groupParameters.RequestedUpdateRate = UpdateRate;
            groupParameters.Locale = Locale;
        }
        #endregion

        #region Object Equality
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The types must match exactly, so a derived instance never equals a base one.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((NetApiSubscriptionGlobalParameters) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = UpdateRate;
                // Overflow wraps. For example, UpdateRate 1000 and Locale 0 give 1000 * 397 =
                // 397000, XOR 0 = 397000.
                result = (result * 397) ^ Locale.GetHashCode();
                return result;
            }
        }

        protected bool Equals([NotNull] NetApiSubscriptionGlobalParameters other)
        {
            // Compares the same two values GetHashCode uses, so equal objects hash alike.
            return UpdateRate == other.UpdateRate && Locale == other.Locale;
        }
        #endregion
    }
}
