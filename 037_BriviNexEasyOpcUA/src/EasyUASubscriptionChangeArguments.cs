using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Holds the arguments for changing a subscription, i.e. its monitoring and subscription parameters.
    /// </summary>
    [Serializable]
    public class EasyUASubscriptionChangeArguments : BriviNex.BaseLib.HandleArguments
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUASubscriptionChangeArguments"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUASubscriptionChangeArguments()
        {
            // Both parameter objects start from the engine's defaults, so a default-constructed
            // instance never has null parameters and the equality and hash code members need no
            // null checks.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUASubscriptionChangeArguments"/> class,
        /// copying the Task-based Asynchronous Pattern (TAP) arguments from the passed
        /// <see cref="BriviNex.BaseLib.OperationArguments"/> object.
        /// </summary>
        /// <param name="operationArguments">
        /// Object with TAP arguments which should be copied to the newly created <see cref="EasyUASubscriptionChangeArguments"/>.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUASubscriptionChangeArguments([NotNull] BriviNex.BaseLib.OperationArguments operationArguments) : base(operationArguments)
        {
            // The base constructor runs before this check, so a null argument is handled first by
            // the base class and only reaches this throw if the base accepts it.
            if (operationArguments == null)
                throw new ArgumentNullException("operationArguments");
            // Only the TAP arguments come from the passed object; the monitoring and subscription
            // parameters are reset to engine defaults, not taken from it.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUASubscriptionChangeArguments"/> class,
        /// copying the handle(s) from the passed <see cref="BriviNex.BaseLib.HandleArguments"/> object.
        /// </summary>
        /// <param name="handleArguments">Object containing the handle(s) which should be copied.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUASubscriptionChangeArguments([NotNull] BriviNex.BaseLib.HandleArguments handleArguments) : base(handleArguments)
        {
            if (handleArguments == null)
                throw new ArgumentNullException("handleArguments");
            // Only the handles are copied; the parameters still start from the engine defaults.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUASubscriptionChangeArguments"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUASubscriptionChangeArguments(
            [NotNull] BriviNex.BaseLib.HandleArguments handleArguments,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters) : base(handleArguments)
        {
            if (handleArguments == null)
                throw new ArgumentNullException("handleArguments");
            if (monitoringParameters == null)
                throw new ArgumentNullException("monitoringParameters");
            if (subscriptionParameters == null)
                throw new ArgumentNullException("subscriptionParameters");

            // The passed objects are stored by reference, so later changes the caller makes to
            // them show up in this instance and in its hash code.
            MonitoringParameters = monitoringParameters;
            SubscriptionParameters = subscriptionParameters;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUASubscriptionChangeArguments"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUASubscriptionChangeArguments(
            int handle,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters) : base(handle)
        {
            if (monitoringParameters == null)
                throw new ArgumentNullException("monitoringParameters");
            if (subscriptionParameters == null)
                throw new ArgumentNullException("subscriptionParameters");

            MonitoringParameters = monitoringParameters;
            SubscriptionParameters = subscriptionParameters;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUASubscriptionChangeArguments"/> class,
        /// copying all properties from the passed object.
        /// </summary>
        /// <param name="subscriptionChangeArguments">Object to copy data from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUASubscriptionChangeArguments([NotNull] EasyUASubscriptionChangeArguments subscriptionChangeArguments) :
            base(subscriptionChangeArguments)
        {
            // The base constructor has already read this argument, so this throw is reached only
            // if the base accepts null.
            if (subscriptionChangeArguments == null)
                throw new ArgumentNullException("subscriptionChangeArguments");

            // Both parameter objects are copied rather than shared, so changing the copy's
            // parameters leaves the source untouched.
            SubscriptionParameters = new UASubscriptionParameters(subscriptionChangeArguments.SubscriptionParameters);
            MonitoringParameters = new UAMonitoringParameters(subscriptionChangeArguments.MonitoringParameters);
        }

        /// <overloads>
        /// <summary>
        /// Indicates whether the value of this <see cref="EasyUASubscriptionChangeArguments"/> object is equal to
        /// a specified object or to another <see cref="EasyUASubscriptionChangeArguments"/> object.
        /// </summary>
        /// </overloads>
        /// <summary>
        /// Indicates whether the value of this <see cref="EasyUASubscriptionChangeArguments"/> object is equal to
        /// a specified object.
        /// </summary>
        /// <param name="obj">Object to test for equality with this object.</param>
        /// <returns>
        /// <b>True</b> if the value of the <i>obj</i> parameter equals the value of
        /// this <see cref="EasyUASubscriptionChangeArguments"/> object; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime types are compared, so an instance never equals an instance of a
            // derived class even when all shared values match.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((EasyUASubscriptionChangeArguments)obj);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyFieldInGetHashCode
            int result = base.GetHashCode();
            // The hash code covers the mutable parameter objects. An instance whose parameters
            // change while it is a key in a hash table can no longer be found there.
            result = (result * 397) ^ MonitoringParameters.GetHashCode();
            // This block is not marked unchecked; multiplying by 397 wraps silently only while the
            // build has overflow checking turned off.
            result = (result * 397) ^ SubscriptionParameters.GetHashCode();
            return result;
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }

        /// <summary>
        /// Indicates whether the value of this <see cref="EasyUASubscriptionChangeArguments"/> object is equal to
        /// another <see cref="EasyUASubscriptionChangeArguments"/> object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyUASubscriptionChangeArguments other)
        {
            if (other == null)
                throw new ArgumentNullException("other");
            // Both parameter properties are always non-null after construction, so they are
            // dereferenced directly.
            return base.Equals(other) && MonitoringParameters.Equals(other.MonitoringParameters) && SubscriptionParameters.Equals(other.SubscriptionParameters);
        }

        /// <summary>
        /// Gets or sets the monitoring parameters.
        /// </summary>
        /// <value>
        /// Object that contains the monitoring parameters.
        /// </value>
        [NotNull]
        public UAMonitoringParameters MonitoringParameters
        {
            get { return _monitoringParameters; }
            set
            {
                // Code Contracts enforce this only when contract checking is enabled in the build;
                // with it disabled, null can be stored and later break Equals and GetHashCode.
                Contract.Requires(value != null);
                _monitoringParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets the subscription parameters.
        /// </summary>
        /// <value>
        /// Object with the subscription parameters.
        /// </value>
        [NotNull]
        public UASubscriptionParameters SubscriptionParameters
        {
            get { return _subscriptionParameters; }
            set
            {
                Contract.Requires(value != null);
                _subscriptionParameters = value;
            }
        }

        /// <summary>
        /// Constructs the object.
        /// </summary>
        private void Construct()
        {
            // The property setters run here, so their null contracts apply to the engine's
            // defaults as well.
            SubscriptionParameters = EasyUAEngine.CreateSubscriptionParameters();
            MonitoringParameters = EasyUAEngine.CreateMonitoringParameters();
        }

        #region Equality Operators

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        public static bool operator ==([CanBeNull]EasyUASubscriptionChangeArguments left, [CanBeNull]EasyUASubscriptionChangeArguments right)
        {
            // Object.Equals handles two nulls or one null first and then calls the overridden
            // Equals(object), so the operators follow the exact-type rule.
            return Object.Equals(left, right);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        public static bool operator !=([CanBeNull]EasyUASubscriptionChangeArguments left, [CanBeNull]EasyUASubscriptionChangeArguments right)
        {
            return !Object.Equals(left, right);
        }

        #endregion

        #region Private Fields

        [NotNull]
        private UAMonitoringParameters _monitoringParameters;
        [NotNull]
        private UASubscriptionParameters _subscriptionParameters;

        #endregion
    }
}
