/*
 * Holds an update rate and a locale as one value that can be compared. It can be built from
 * DAGroupParameters, copied from another instance, or given the two numbers directly. Equality and
 * hashing use both fields and require the exact same runtime type. Because the properties are set
 * only in constructors, the hash stays stable when an instance is used as a dictionary key.
 */
namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    #region Using Directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics.Contracts;

    using BriviNex.EasyOpc.DataAccess;

    #endregion // Using Directives

    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class NetApiSubscriptionGlobalParameters
    {
        #region Instance Constructors

        /// <summary>
        /// The chained call reads RequestedUpdateRate and Locale before the body runs, so a null
        /// argument fails while those are evaluated, not at RequiresNotNull.
        /// </summary>
        public NetApiSubscriptionGlobalParameters([NotNull] DAGroupParameters groupParameters) : this(groupParameters.RequestedUpdateRate, groupParameters.Locale)
        {
            ContractUtils.RequiresNotNull(groupParameters, nameof(groupParameters));
        }

        /// <summary>
        /// Copies both values; a null argument behaves as in the DAGroupParameters constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public NetApiSubscriptionGlobalParameters([NotNull] NetApiSubscriptionGlobalParameters subscriptionGlobalParameters) : this(subscriptionGlobalParameters.UpdateRate,
            subscriptionGlobalParameters.Locale)
        {
            ContractUtils.RequiresNotNull(subscriptionGlobalParameters, nameof(subscriptionGlobalParameters));
        }

        /// <summary>
        /// No range checks: any int rate and long locale are stored as given.
        /// </summary>
        public NetApiSubscriptionGlobalParameters(int updateRate, long locale)
        {
            UpdateRate = updateRate;
            Locale = locale;
        }

        #endregion // Instance Constructors

        #region Public Properties

        public int UpdateRate { get; private set; }
        public long Locale { get; private set; }

        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Only the argument is required to be non-null.
        /// </summary>
        public void SetToGroupParameters([NotNull] DAGroupParameters groupParameters)
        {
            ContractUtils.RequiresNotNull(groupParameters, nameof(groupParameters));
        }

        #endregion // Public Methods

        #region System.Object Overridden Methods

        public override bool Equals([CanBeNull] object obj)
        {
            // Order: null gives false, the same reference gives true, and otherwise the runtime
            // types must match exactly, so a subclass instance with equal values is not equal.
            if(obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            return obj.GetType() == GetType() && Equals((NetApiSubscriptionGlobalParameters) obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply wrap for large rates. Example: UpdateRate 1000 and
            // Locale 7 give 397000 ^ 7 = 397007.
            unchecked
            {
                int result = UpdateRate;
                result = (result * 397) ^ Locale.GetHashCode();
                return result;
            }
        }

        #endregion // System.Object Overridden Methods

        #region Protected Methods

        /// <summary>
        /// Compares both fields; a null argument is rejected by the contract, while Equals(object)
        /// has already filtered out null.
        /// </summary>
        protected bool Equals([NotNull] NetApiSubscriptionGlobalParameters other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return
                other.Locale == Locale &&
                other.UpdateRate == UpdateRate;
        }

        #endregion // Protected Methods
    }
}
