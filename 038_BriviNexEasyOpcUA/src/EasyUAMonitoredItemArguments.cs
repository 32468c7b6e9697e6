using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Security.Permissions;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Contracts;

namespace BriviNex.EasyOpc.UA
{
    #region Exported enums

    #endregion

    #region Exported classes

    /// <summary>
    /// Contains arguments for a monitored item in the AlleRo engine.
    /// </summary>
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyUAMonitoredItemArguments : UAMonitoredItemArguments
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="monitoredItemArguments">Object to copy.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
            : base(monitoredItemArguments)
        {
            // The base constructor has already run with this argument, so this check runs only
            // after the base has received it; it still reports a null argument by its own name.
            ContractUtils.RequiresNotNull(monitoredItemArguments, nameof(monitoredItemArguments));
            Callback = monitoredItemArguments.Callback;
        }

        /// <summary>
        /// Constructor with specified callback delegate and base class instance.
        /// </summary>
        /// <param name="callback">The callback.</param>
        /// <param name="monitoredItemArguments">Instance to copy base members from.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [CanBeNull] EventHandler<EasyUAMonitoredItemChangedEventArgs> callback,
            [NotNull] UAMonitoredItemArguments monitoredItemArguments)
            : base(monitoredItemArguments)
        {
            // Checked after the base copy, for the same ordering reason. Only the callback is
            // taken from the arguments here; everything else comes from the base instance.
            ContractUtils.RequiresNotNull(monitoredItemArguments, nameof(monitoredItemArguments));
            // Null is accepted and leaves the item without a callback.
            Callback = callback;
        }

        /// <summary>
        /// Constructor with an initialization of all members.
        /// </summary>
        /// <param name="callback">Initialization value for the <see cref="Callback"/>.</param>
        /// <param name="state">Initialization value for the <see cref="OperationArguments.State"/>.</param>
        /// <param name="endpointDescriptor">Initialization value for the <see cref="UAArguments.EndpointDescriptor"/>.</param>
        /// <param name="nodeDescriptor">Initialization value for the <see cref="UAAttributeArguments.NodeDescriptor"/>.</param>
        /// <param name="subscriptionParameters">Initialization value for the <see cref="UAMonitoredItemArguments.SubscriptionParameters"/>.</param>
        /// <param name="monitoringParameters">Initialization value for the <see cref="UAMonitoredItemArguments.MonitoringParameters"/>.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [CanBeNull] EventHandler<EasyUAMonitoredItemChangedEventArgs> callback,
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters)
            : base(state, endpointDescriptor, nodeDescriptor, monitoringParameters, subscriptionParameters)
        {
            // All four descriptor and parameter objects must be non-null. The base receives them
            // before these checks run.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
            // The callback is the only member this class adds on top of the base.
            Callback = callback;
        }

        /// <summary>
        /// Constructor with an initialization of all members.
        /// </summary>
        /// <param name="callback">Initialization value for the <see cref="Callback"/>.</param>
        /// <param name="state">Initialization value for the <see cref="OperationArguments.State"/>.</param>
        /// <param name="endpointDescriptor">Initialization value for the <see cref="UAArguments.EndpointDescriptor"/>.</param>
        /// <param name="nodeDescriptor">Initialization value for the <see cref="UAAttributeArguments.NodeDescriptor"/>.</param>
        /// <param name="monitoringParameters">Initialization value for the <see cref="UAMonitoredItemArguments.MonitoringParameters"/>.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [CanBeNull] EventHandler<EasyUAMonitoredItemChangedEventArgs> callback,
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters)
            : base(state, endpointDescriptor, nodeDescriptor, monitoringParameters)
        {
            // Subscription parameters are not passed here, so they keep whatever the base
            // constructor and the Construct override set up.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            // A null callback is allowed here as in the other overloads.
            Callback = callback;
        }

        /// <summary>
        /// Constructor with an initialization of all members except MonitoringParameters.
        /// </summary>
        /// <param name="callback">Initialization value for the <see cref="Callback"/>.</param>
        /// <param name="state">Initialization value for the <see cref="OperationArguments.State"/>.</param>
        /// <param name="endpointDescriptor">Initialization value for the <see cref="UAArguments.EndpointDescriptor"/>.</param>
        /// <param name="nodeDescriptor">Initialization value for the <see cref="UAAttributeArguments.NodeDescriptor"/>.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [CanBeNull] EventHandler<EasyUAMonitoredItemChangedEventArgs> callback,
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
            : base(state, endpointDescriptor, nodeDescriptor)
        {
            // Monitoring and subscription parameters are left to the base defaults and the
            // Construct override.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Callback = callback;
        }

        /// <summary>
        /// Constructor with an initialization of all members.
        /// </summary>
        /// <param name="state">Initialization value for the <see cref="OperationArguments.State"/>.</param>
        /// <param name="endpointDescriptor">Initialization value for the <see cref="UAArguments.EndpointDescriptor"/>.</param>
        /// <param name="nodeDescriptor">Initialization value for the <see cref="UAAttributeArguments.NodeDescriptor"/>.</param>
        /// <param name="subscriptionParameters">Initialization value for the <see cref="UAMonitoredItemArguments.SubscriptionParameters"/>.</param>
        /// <param name="monitoringParameters">Initialization value for the <see cref="UAMonitoredItemArguments.MonitoringParameters"/>.</param>
        public EasyUAMonitoredItemArguments(
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters)
            : base(state, endpointDescriptor, nodeDescriptor, monitoringParameters, subscriptionParameters)
        {
            // This overload sets no callback, so Callback stays null.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
        }

        /// <summary>
        /// Constructor with an initialization of all members.
        /// </summary>
        /// <param name="state">Initialization value for the <see cref="OperationArguments.State"/>.</param>
        /// <param name="endpointDescriptor">Initialization value for the <see cref="UAArguments.EndpointDescriptor"/>.</param>
        /// <param name="nodeDescriptor">Initialization value for the <see cref="UAAttributeArguments.NodeDescriptor"/>.</param>
        /// <param name="monitoringParameters">Initialization value for the <see cref="UAMonitoredItemArguments.MonitoringParameters"/>.</param>
        public EasyUAMonitoredItemArguments(
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAMonitoringParameters monitoringParameters)
            : base(state, endpointDescriptor, nodeDescriptor, monitoringParameters, EasyUAEngine.CreateSubscriptionParameters())
        {
            // Subscription parameters are taken from the engine factory in the base call, so the
            // caller only supplies monitoring settings.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
        }

        /// <summary>
        /// Constructor with an initialization of all members except Callback.
        /// </summary>
        /// <param name="state">Initialization value for the <see cref="OperationArguments.State"/>.</param>
        /// <param name="endpointDescriptor">Initialization value for the <see cref="UAArguments.EndpointDescriptor"/>.</param>
        /// <param name="nodeDescriptor">Initialization value for the <see cref="UAAttributeArguments.NodeDescriptor"/>.</param>
        public EasyUAMonitoredItemArguments(
            [CanBeNull] object state,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
            : base(state, endpointDescriptor, nodeDescriptor, EasyUAEngine.CreateMonitoringParameters())
        {
            // Monitoring parameters come from the engine factory in the base call. Callback stays
            // null.
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
        }

        /// <summary>
        /// Constructor with a specified operation arguments.
        /// </summary>
        /// <param name="operationArguments">Object to initialize base with.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] OperationArguments operationArguments)
            : base(operationArguments)
        {
            // Only the operation-level members come from this argument; the rest keep their
            // defaults.
            ContractUtils.RequiresNotNull(operationArguments, nameof(operationArguments));
        }

        /// <summary>
        /// Constructor with specified attribute arguments.
        /// </summary>
        /// <param name="attributeArguments">Object to initialize base with.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] UAAttributeArguments attributeArguments)
            : base(attributeArguments)
        {
            // Endpoint, node and attribute data come from the argument; monitoring settings stay
            // at their defaults.
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
        }

        /// <summary>
        /// Constructor with an initialization of base members.
        /// </summary>
        /// <param name="attributeArguments">Instance to initialize the base with.</param>
        /// <param name="subscriptionParameters">Instance with initialization value for the
        /// <see cref="UAMonitoredItemArguments.SubscriptionParameters"/></param>
        /// <param name="monitoringParameters">Instance with initialization value for the
        /// <see cref="UAMonitoredItemArguments.MonitoringParameters"/></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments(
            [NotNull] UAAttributeArguments attributeArguments,
            [NotNull] UASubscriptionParameters subscriptionParameters,
            [NotNull] UAMonitoringParameters monitoringParameters)
            : base(attributeArguments, subscriptionParameters, monitoringParameters)
        {
            // Note the argument order: subscription parameters come before monitoring parameters,
            // unlike the descriptor-based overloads.
            ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
        }

        /// <summary>
        /// Constructor with specified monitored item arguments.
        /// </summary>
        /// <param name="monitoredItemArguments">Instance to initialize the base with.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] UAMonitoredItemArguments monitoredItemArguments)
            : base(monitoredItemArguments)
        {
            // Builds from a base-type instance, so Callback starts as null.
            ContractUtils.RequiresNotNull(monitoredItemArguments, nameof(monitoredItemArguments));
        }

        /// <summary>
        /// Constructor with specified node arguments.
        /// </summary>
        /// <param name="nodeArguments">Object to initialize base with.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAMonitoredItemArguments([NotNull] UANodeArguments nodeArguments)
            : base(nodeArguments)
        {
            // Only node-level members come from the argument.
            ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected EasyUAMonitoredItemArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base reads the stored members from info. This check runs after that read.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        #endregion

        #region Operators

        /// <summary>Indicates whether two instances are equal.</summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>true if the two instances are equal, false otherwise.</returns>
        public static bool operator ==([CanBeNull] EasyUAMonitoredItemArguments left, [CanBeNull] EasyUAMonitoredItemArguments right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is. Otherwise it calls the virtual Equals below.
            return Equals(left, right);
        }

        /// <summary>Indicates whether two instances are not equal.</summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>true if the two instances are not equal, false otherwise.</returns>
        public static bool operator !=([CanBeNull] EasyUAMonitoredItemArguments left, [CanBeNull] EasyUAMonitoredItemArguments right)
        {
            // Negates the same null-aware comparison used by ==.
            return !Equals(left, right);
        }

        #endregion

        #region Public methods

        #region Public properties, indexers

        /// <summary>
        /// Gets or sets the callback.
        /// </summary>
        /// <remarks>
        /// The callback is marked so it is not serialized.
        /// </remarks>
        /// <value>The callback.</value>
        [CanBeNull, Description("A callback method to be invoked for each significant monitored item change."), XmlIgnore]
        public EventHandler<EasyUAMonitoredItemChangedEventArgs> Callback { get; [param: CanBeNull] set; }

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
            // Same reference short-circuits the member comparison.
            if (ReferenceEquals(this, obj))
                return true;
            // An exact runtime type match is required, so a derived instance never equals a base
            // one even when their members match.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail, because the types were just checked to be identical.
            return Equals((EasyUAMonitoredItemArguments) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // The base hash is multiplied by 397 and then XORed with the callback hash; a null
            // callback contributes 0. Example: a base hash of 1 with no callback gives 397.
            return base.GetHashCode()*397 ^ (Callback != null ? Callback.GetHashCode() : 0);
        }

        #endregion

        #region Public methods. ISerializable Members

        /// <summary>
        /// GetObjectData - standard method from ISerializable interface.
        /// </summary>
        /// <param name="info">Holds the serialized object data.</param>
        /// <param name="context">Describes the source and destination of the serialized stream.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The base entries are written first so this type's entry is added on top of them.
            base.GetObjectData(info, context);
            // Stored under the key "Callback". Serializing a delegate needs its target to be
            // serializable.
            info.AddValue("Callback", Callback);
        }

        #endregion

        #endregion

        #region Private and protected methods

        /// <summary>
        /// Constructor logic. Use this to setup any non-default initialization.
        /// </summary>
        protected override void Construct()
        {
            // Base setup runs first; the next step then replaces only the subscription parameters.
            base.Construct();
            // Change initialization made in the base class
            SubscriptionParameters = EasyUAEngine.CreateSubscriptionParameters();
        }

        /// <summary>Indicates whether the current object is equal to another object of the same type.</summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] EasyUAMonitoredItemArguments other)
        {
            // Reached from the overrides after the null and type checks, so other is never null on
            // that path.
            ContractUtils.RequiresNotNull(other, nameof(other));
            // The comparison covers the base members and the callback.
            return base.Equals(other) && Equals(Callback, other.Callback);
        }

        #endregion
    }

    #endregion
}
