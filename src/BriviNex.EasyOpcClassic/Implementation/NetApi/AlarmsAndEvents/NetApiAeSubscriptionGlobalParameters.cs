using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents
{
    /// <summary>
    ///   Holds global parameters for AE subscription
    /// </summary>
    internal class NetApiAeSubscriptionGlobalParameters
    {
        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="NetApiAeSubscriptionGlobalParameters"/>
        ///   class.
        /// </summary>
        /// <param name="subscriptionParameters">The subscription parameters.</param>
        /// <param name="refreshWhenActive">Set refresh for older opc server</param>
        /// <param name="maxSize">Max buffer count</param>
        public NetApiAeSubscriptionGlobalParameters([NotNull] AESubscriptionParameters subscriptionParameters, bool refreshWhenActive, int maxSize)
            : this(Check.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)).Active,
                Check.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)).NotificationRate,
                Check.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)).Filter,
                Check.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)).ReturnedAttributesByCategory,
                refreshWhenActive, maxSize)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="NetApiAeSubscriptionGlobalParameters"/>
        ///   class.
        /// </summary>
        /// <param name="subscriptionGlobalParameters">
        ///   The subscription global parameters.
        /// </param>
        public NetApiAeSubscriptionGlobalParameters([NotNull] NetApiAeSubscriptionGlobalParameters subscriptionGlobalParameters)
            : this(Check.PassThroughNonNull(subscriptionGlobalParameters, nameof(subscriptionGlobalParameters)).Active,
                Check.PassThroughNonNull(subscriptionGlobalParameters, nameof(subscriptionGlobalParameters)).NotificationRate,
                Check.PassThroughNonNull(subscriptionGlobalParameters, nameof(subscriptionGlobalParameters)).Filter,
                Check.PassThroughNonNull(subscriptionGlobalParameters, nameof(subscriptionGlobalParameters)).ReturnedAttributesByCategory,
                Check.PassThroughNonNull(subscriptionGlobalParameters, nameof(subscriptionGlobalParameters)).RefreshWhenActive,
                Check.PassThroughNonNull(subscriptionGlobalParameters, nameof(subscriptionGlobalParameters)).MaxSize)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="NetApiAeSubscriptionGlobalParameters"/>
        ///   class.
        /// </summary>
        /// <param name="active">
        ///   if set to <c>true</c> if it is active.
        /// </param>
        /// <param name="notificationRate">
        ///   The notification rate.
        /// </param>
        /// <param name="filter">
        ///   The filter.
        /// </param>
        /// <param name="returnedAttributesByCategory">
        ///   The returned attributes by category.
        /// </param>
        /// <param name="refreshWhenActive">Server needs to refresh after subscription is added</param>
        /// <param name="maxSize">Max buffer count</param>
        public NetApiAeSubscriptionGlobalParameters(bool active, int notificationRate,
            [NotNull] AESubscriptionFilter filter, [NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory,
            bool refreshWhenActive, int maxSize)
        {
            // The chained constructors call Check.PassThroughNonNull before every member read, so
            // a null argument throws there instead of causing a NullReferenceException.
            Active = active;
            NotificationRate = notificationRate;
            // A new filter is built, so this object does not share the caller's filter reference.
            Filter = new AESubscriptionFilter(filter);
            RefreshWhenActive = refreshWhenActive;
            // The cast selects the IDictionary<long, long[]> constructor, giving this object its
            // own dictionary instance.
            ReturnedAttributesByCategory = new AEAttributeSetDictionary((IDictionary<long, long[]>)returnedAttributesByCategory);
            MaxSize = maxSize;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///   Gets a value indicating whether this instance is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public bool Active { get; }

        /// <summary>
        ///   Gets the notification rate.
        /// </summary>
        /// <value>
        ///   The notification rate.
        /// </value>
        public int NotificationRate { get; }

        /// <summary>
        ///   Gets the buffer time.
        /// </summary>
        /// <value>
        ///   The buffer time.
        /// </value>
        public int BufferTime => NotificationRate;

        /// <summary>
        ///   Gets the keep alive.
        /// </summary>
        /// <value>
        ///   The keep alive.
        /// </value>
        public int KeepAlive => -1;

        /// <summary>
        ///   Gets the filter.
        /// </summary>
        /// <value>
        ///   The filter.
        /// </value>
        [NotNull]
        public AESubscriptionFilter Filter { get; }

        /// <summary>
        /// Set refresh false
        /// </summary>
        public bool RefreshWhenActive { get; }

        /// <summary>
        ///   Gets the returned attributes by category.
        /// </summary>
        /// <value>
        ///   The returned attributes by category.
        /// </value>
        [NotNull]
        [ElementsNotNull]
        public AEAttributeSetDictionary ReturnedAttributesByCategory { get; }

        /// <summary>
        /// Max buffer records count
        /// </summary>
        /// <value>
        /// Maximum count
        /// </value>
        public int MaxSize { get; }
        /// <summary>
        ///   Sets to parameters.
        /// </summary>
        /// <param name="parameters">
        ///   The parameters.
        /// </param>
        public void SetToParameters([NotNull] AESubscriptionParameters parameters)
        {
            // Only Active, NotificationRate and Filter are written. ReturnedAttributesByCategory,
            // RefreshWhenActive and MaxSize stay as they are in parameters. Each call assigns a
            // fresh filter, so parameters never holds this object's Filter instance.
            parameters.Active = Active;
            parameters.NotificationRate = NotificationRate;
            parameters.Filter = new AESubscriptionFilter(Filter);
        }

        #endregion

        #region Equality Members

        [MustUseReturnValue]
        protected bool Equals([NotNull] NetApiAeSubscriptionGlobalParameters other)
        {
            // Filter and ReturnedAttributesByCategory are compared with ==, so the operators of
            // those types decide their equality.
            return Active == other.Active &&
                   MaxSize == other.MaxSize &&
                   RefreshWhenActive == other.RefreshWhenActive &&
                   NotificationRate == other.NotificationRate &&
                   Filter == other.Filter &&
                   ReturnedAttributesByCategory == other.ReturnedAttributesByCategory;
        }

        /// <summary>
        ///   Determines whether the specified <see cref="Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">
        ///   The <see cref="Object"/> to compare with this instance.
        /// </param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            // Null is never equal.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Types must match exactly, so a derived instance never equals a base one, even with
            // the same values.
            if (obj.GetType() != GetType())
                return false;
            return Equals((NetApiAeSubscriptionGlobalParameters) obj);
        }

        /// <summary>
        ///   Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        ///   A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Unchecked so the repeated multiply by 397 wraps on overflow instead of throwing in a
            // checked build.
            unchecked
            {
                // Example: Active true gives 1, and NotificationRate 1000 then gives (1 * 397) ^
                // 1000 = 613. ReturnedAttributesByCategory is left out of the hash, which keeps
                // equal objects hashing equal because Equals still compares it.
                int hashCode = Active.GetHashCode();
                // ReSharper disable NonReadonlyMemberInGetHashCode
                hashCode = (hashCode * 397) ^ NotificationRate.GetHashCode();
                hashCode = (hashCode * 397) ^ Filter.GetHashCode();
                hashCode = (hashCode * 397) ^ RefreshWhenActive.GetHashCode();
                hashCode = (hashCode * 397) ^ MaxSize.GetHashCode();
                // ReSharper restore NonReadonlyMemberInGetHashCode
                return hashCode;
            }
        }

        #endregion
    }
}
