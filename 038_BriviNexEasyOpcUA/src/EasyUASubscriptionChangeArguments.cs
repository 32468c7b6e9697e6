using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Contracts;

namespace BriviNex.EasyOpc.UA
{
    #region Exported enums

    #endregion

    #region Exported classes

    /// <summary>
    /// Contains arguments for changing a monitored item subscription in the AlleRo.
    /// </summary>
    [Serializable]
    public class EasyUASubscriptionChangeArguments : HandleArguments
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUASubscriptionChangeArguments()
        {
            // Fills both parameter properties from the engine factories so the invariant holds.
            Construct();
        }

        /// <summary>
        /// Constructor with a specified operation arguments.
        /// </summary>
        /// <param name="operationArguments">Object to initialize base with.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUASubscriptionChangeArguments([NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            // Only the operation-level members come from the argument.
            ContractUtils.RequiresNotNull(operationArguments, nameof(operationArguments));
            Construct();
        }

        /// <summary>
        /// Constructor with an initialization of base members.
        /// </summary>
        /// <param name="handleArguments">
        ///     Initialization value for <see cref="HandleArguments.Handle">corresponding member</see>.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUASubscriptionChangeArguments([NotNull] HandleArguments handleArguments)
            : base(handleArguments)
        {
            // Only the handle comes from the argument; the parameter properties come from the engine factories.
            ContractUtils.RequiresNotNull(handleArguments, nameof(handleArguments));
            Construct();
        }

        /// <summary>
        /// Constructor with an initialization of all members.
        /// </summary>
        /// <param name="handleArguments">Instance to initialize the base with.</param>
        /// <param name="monitoringParameters">Instance with initialization value for the
        /// <see cref="UAMonitoredItemArguments.MonitoringParameters"/></param>
        /// <param name="subscriptionParameters">Instance with initialization value for the
        /// <see cref="UAMonitoredItemArguments.SubscriptionParameters"/></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUASubscriptionChangeArguments(
            [NotNull] HandleArguments handleArguments,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters)
            : base(handleArguments)
        {
            // Both parameter objects are required. They are assigned as given, not copied.
            ContractUtils.RequiresNotNull(handleArguments, nameof(handleArguments));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
            // Monitoring is assigned before subscription; neither depends on the other.
            MonitoringParameters = monitoringParameters;
            SubscriptionParameters = subscriptionParameters;
        }

        /// <summary>
        /// Constructor with an initialization of all members.
        /// </summary>
        /// <param name="handle">Initialization value for the <see cref="HandleArguments.Handle"/> property.</param>
        /// <param name="subscriptionParameters">Instance with initialization value for the
        /// <see cref="UAMonitoredItemArguments.SubscriptionParameters"/></param>
        /// <param name="monitoringParameters">Instance with initialization value for the
        /// <see cref="UAMonitoredItemArguments.MonitoringParameters"/></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUASubscriptionChangeArguments(int handle, [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters)
            : base(handle)
        {
            // The handle is an int, so only the parameter objects need null checks.
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
            MonitoringParameters = monitoringParameters;
            SubscriptionParameters = subscriptionParameters;
        }

        /// <summary>
        /// Constructor with an initialization of all members apart from the subscription parameters.
        /// </summary>
        /// <param name="handle">Initialization value for the <see cref="HandleArguments.Handle"/> property.</param>
        /// <param name="monitoringParameters">Instance with initialization value for the
        /// <see cref="UAMonitoredItemArguments.MonitoringParameters"/></param>
        public EasyUASubscriptionChangeArguments(int handle, [NotNull] UAMonitoringParameters monitoringParameters)
            : this(handle, monitoringParameters, EasyUAEngine.CreateSubscriptionParameters())
        {
            // Subscription parameters come from the engine factory through the chained
            // constructor.
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
        }

        /// <summary>
        /// Constructor with specified subscription change arguments.
        /// </summary>
        /// <param name="subscriptionChangeArguments">Object to initialize base with.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyUASubscriptionChangeArguments([NotNull] EasyUASubscriptionChangeArguments subscriptionChangeArguments)
            : base(subscriptionChangeArguments)
        {
            // Copies through the base chain, then takes the parameter properties from the source.
            ContractUtils.RequiresNotNull(subscriptionChangeArguments, nameof(subscriptionChangeArguments));
            MonitoringParameters = subscriptionChangeArguments.MonitoringParameters;
            SubscriptionParameters = subscriptionChangeArguments.SubscriptionParameters;
        }

        #endregion

        #region Operators

        /// <summary>Indicates whether two instances are equal.</summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>true if the two instances are equal, false otherwise.</returns>
        public static bool operator ==([CanBeNull] EasyUASubscriptionChangeArguments left, [CanBeNull] EasyUASubscriptionChangeArguments right)
        {
            // The static object.Equals handles nulls, then calls the virtual Equals.
            return Equals(left, right);
        }

        /// <summary>Indicates whether two instances are not equal.</summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>true if the two instances are not equal, false otherwise.</returns>
        public static bool operator !=([CanBeNull] EasyUASubscriptionChangeArguments left, [CanBeNull] EasyUASubscriptionChangeArguments right)
        {
            // Negation of ==.
            return !Equals(left, right);
        }

        #endregion

        #region Public methods

        #region Public properties, indexers

        /// <summary>
        /// Gets or sets the value of MonitoringParameters property.
        /// </summary>
        /// <value>Member of the OPC-UA monitoring parameters.</value>
        [NotNull]
        public UAMonitoringParameters MonitoringParameters { get; [param: NotNull] set; }

        /// <summary>
        /// Gets or sets the value of SubscriptionParameters property.
        /// </summary>
        /// <value>Member of the OPC-UA changing subscription parameters.</value>
        [NotNull]
        public UASubscriptionParameters SubscriptionParameters { get; [param: NotNull] set; }

        #endregion

        #region Public methods. Standard methods

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="Object" /> to be compared.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null is never equal to an instance.
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact runtime type match is required.
            if (obj.GetType() != GetType())
                return false;
            // Safe cast after the type check.
            return Equals((EasyUASubscriptionChangeArguments) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // Keeps the multiply from throwing on overflow if checked arithmetic is enabled for
            // the build; the value wraps instead.
            unchecked
            {
                // Each step is hash*397 XOR the next member's hash. Example: base 1, monitoring 2
                // and subscription 3 give (397 ^ 2) = 399, then 399*397 = 158403, then 158403 ^ 3
                // = 158400.
                int hashCode = base.GetHashCode();
                hashCode = (hashCode*397) ^ MonitoringParameters.GetHashCode();
                hashCode = (hashCode*397) ^ SubscriptionParameters.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>Indicates whether the current object is equal to another object of the same type.</summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyUASubscriptionChangeArguments other)
        {
            // Reached from Equals(object) only after the null and type checks.
            ContractUtils.RequiresNotNull(other, nameof(other));
            // The base members and both parameter properties are compared.
            return base.Equals(other)
                && Equals(MonitoringParameters, other.MonitoringParameters)
                && Equals(SubscriptionParameters, other.SubscriptionParameters);
        }

        #endregion

        #endregion

        #region Private and protected methods

        /// <summary>
        /// Called from the constructors that do not receive the parameter objects.
        /// </summary>
        private void Construct()
        {
            // Both defaults come from the engine factories, so they match the other constructors'
            // defaults.
            SubscriptionParameters = EasyUAEngine.CreateSubscriptionParameters();
            MonitoringParameters = EasyUAEngine.CreateMonitoringParameters();
        }

        /// <summary>
        /// Found by the Code Contracts rewriter through the attribute.
        /// </summary>
        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // Both parameter properties must stay non-null after every public member.
            Contract.Invariant(MonitoringParameters != null);
            Contract.Invariant(SubscriptionParameters != null);
        }

        #endregion
    }

    #endregion
}
