/*
 * Key under which UASmartSession stores shared subscriptions: subscription parameters plus an
 * optional isolator object. Equality requires the same runtime type, equal parameters and equal
 * isolators. The hash comes from the parameters alone. A copy constructor duplicates the
 * parameters and keeps the same isolator reference.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Engine;


#endregion


namespace BriviNex.EasyOpc.UA.Toolkit
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class UASmartSubscriptionDescriptor
    {
        #region Constructors

        /// <summary>
        /// The isolator may be null. Two null isolators compare equal, so callers without an
        /// isolator share subscriptions whenever their parameters match.
        /// </summary>
        public UASmartSubscriptionDescriptor([NotNull] UASubscriptionParameters subscriptionParameters,
            [CanBeNull] object isolator)
        {
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
            this.SubscriptionParameters = subscriptionParameters;
            this.Isolator = isolator;
        }

        /// <summary>
        /// Builds a new UASubscriptionParameters from the source but reuses the isolator reference.
        /// The base call dereferences the source before the checks in the body run.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UASmartSubscriptionDescriptor([NotNull] UASmartSubscriptionDescriptor smartSubscriptionDescriptor)
            : this(new UASubscriptionParameters(smartSubscriptionDescriptor.SubscriptionParameters),
                smartSubscriptionDescriptor.Isolator)
        {
            ContractUtils.RequiresNotNull(smartSubscriptionDescriptor, "smartSubscriptionDescriptor");
            Contract.Requires(smartSubscriptionDescriptor.SubscriptionParameters != null);
        }

        #endregion

        #region Operators

        // ReSharper disable InconsistentNaming
        public static bool operator ==([CanBeNull] UASmartSubscriptionDescriptor left,
            [CanBeNull] UASmartSubscriptionDescriptor right)
        {
            // The static object.Equals handles nulls, with two nulls counting as equal, and
            // otherwise calls the virtual Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UASmartSubscriptionDescriptor left,
            [CanBeNull] UASmartSubscriptionDescriptor right)
        {
            return !Equals(left, right);
        }
        // ReSharper restore InconsistentNaming

        #endregion

        #region Properties

        [NotNull]
        public UASubscriptionParameters SubscriptionParameters
        {
            get;
            private set;
        }

        [CanBeNull]
        public object Isolator
        {
            get;
            private set;
        }

        #endregion

        #region Public Methods

        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact runtime type match is required, so a derived descriptor is never equal to a
            // base one.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return this.Equals((UASmartSubscriptionDescriptor)obj);
        }

        public override int GetHashCode()
        {
            // The isolator is left out of the hash. Descriptors that differ only by isolator
            // collide in a dictionary but remain distinct keys because Equals also compares the
            // isolator.
            return unchecked(this.SubscriptionParameters.GetHashCode());
        }

        #endregion

        #region Private and Internal Methods

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UASmartSubscriptionDescriptor other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // The isolator is compared with object.Equals, so any object can serve as an isolator,
            // and its own Equals decides whether subscriptions are shared.
            return Equals(this.SubscriptionParameters, other.SubscriptionParameters)
                && Equals(this.Isolator, other.Isolator);
        }

        #endregion

        #region Object Invariant

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.SubscriptionParameters != null);
        }

        #endregion
    }
}
