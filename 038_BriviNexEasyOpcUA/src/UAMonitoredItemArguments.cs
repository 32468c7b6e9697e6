#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Security.Permissions;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Contracts;
using System.ComponentModel;

#endregion

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Encapsulates arguments for operations involving monitored items.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(UAMonitoredItemArgumentsConverter))]
    public class UAMonitoredItemArguments : UAAttributeArguments
    {
        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemArguments()
        {
            // This class's Construct hides the private Construct of the base, and the base default
            // constructor has already set the attribute defaults, so this call only has to create
            // fresh parameter objects.
            Construct();
        }

        /// <summary>
        /// Constructor that takes a state parameter and the basic required information.
        /// </summary>
        /// <param name="state">State object.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="monitoringParameters">Monitoring parameters.</param>
        /// <param name="subscriptionParameters">Subscription parameters.</param>
        ///
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAMonitoringParameters monitoringParameters,
            [NotNull] UASubscriptionParameters subscriptionParameters) : base(state, endpointDescriptor, nodeDescriptor)
        {
            // The base constructor has already run with the same descriptors by the time these
            // checks execute.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
            Contract.EndContractBlock();
            // Both parameter objects are stored as passed, not copied, so a caller that keeps a
            // reference still shares the object with this instance.
            MonitoringParameters = monitoringParameters;
            SubscriptionParameters = subscriptionParameters;
        }

        /// <summary>
        /// Constructor that takes a state parameter and the basic required information.
        /// </summary>
        /// <param name="state">State object.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="monitoringParameters">Monitoring parameters.</param>
        ///
        public UAMonitoredItemArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAMonitoringParameters monitoringParameters) :

            this(state, endpointDescriptor, nodeDescriptor, monitoringParameters,
                new UASubscriptionParameters())

        {
            // Each call through this overload creates its own new default subscription parameters,
            // so no two instances share one object.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Constructor that takes a state parameter and the basic required information.
        /// </summary>
        /// <param name="state">State object.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        ///
        public UAMonitoredItemArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor) :

            this(state, endpointDescriptor, nodeDescriptor,
                new UAMonitoringParameters())

        {
            // This overload creates default monitoring parameters and then, by chaining, default
            // subscription parameters.
            ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
            ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Constructor that takes another arguments object.
        /// </summary>
        /// <param name="operationArguments">Arguments object to use.</param>
        /// 
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemArguments([NotNull] OperationArguments operationArguments) :
            base(operationArguments)
        {
            ContractUtils.RequiresNotNull(operationArguments, "operationArguments");
            Contract.EndContractBlock();
            // The base copies the operation data, and the attribute settings and both parameter
            // objects get their defaults.
            Construct();
        }

        /// <summary>
        /// Constructor that takes another "attribute" arguments object.
        /// </summary>
        /// <param name="attributeArguments">Attribute arguments to use.</param>
        /// 
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemArguments([NotNull] UAAttributeArguments attributeArguments) : base(attributeArguments)
        {
            ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
            Contract.EndContractBlock();
            // The attribute settings come from the source, but the monitoring and subscription
            // parameters always start fresh, even when the source is itself a
            // UAMonitoredItemArguments, because this overload does not look at them.
            Construct();
        }

        /// <summary>
        /// Constructor that takes another "attribute" arguments object and basic required information.
        /// </summary>
        /// <param name="attributeArguments">Attribute arguments to use.</param>
        /// <param name="subscriptionParameters">Subscription parameters.</param>
        /// <param name="monitoringParameters">Monitoring parameters.</param>
        /// 
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemArguments([NotNull] UAAttributeArguments attributeArguments,
            [NotNull] UASubscriptionParameters subscriptionParameters,
            [NotNull] UAMonitoringParameters monitoringParameters) : base(attributeArguments)
        {
            ContractUtils.RequiresNotNull(attributeArguments, "attributeArguments");
            ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
            ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");
            Contract.EndContractBlock();
            // The assignment order does not matter, because neither property's setter is shown
            // depending on the other.
            SubscriptionParameters = subscriptionParameters;
            MonitoringParameters = monitoringParameters;
        }

        /// <summary>
        /// Constructor that takes another "attribute" arguments object.
        /// </summary>
        /// <param name="monitoredItemArguments">Attribute arguments to use.</param>
        /// 
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemArguments([NotNull] UAMonitoredItemArguments monitoredItemArguments) :
            base(monitoredItemArguments)
        {
            ContractUtils.RequiresNotNull(monitoredItemArguments, "monitoredItemArguments");
            Contract.EndContractBlock();
            // Both parameter objects are copied from the source rather than shared, so editing
            // one, for example the sampling interval, does not change it on the other.
            SubscriptionParameters = new UASubscriptionParameters(monitoredItemArguments.SubscriptionParameters);
            MonitoringParameters = new UAMonitoringParameters(monitoredItemArguments.MonitoringParameters);
        }

        /// <summary>
        /// Constructor that takes node arguments.
        /// </summary>
        /// <param name="nodeArguments">Node arguments.</param>
        /// 
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAMonitoredItemArguments([NotNull] UANodeArguments nodeArguments) :
            base(nodeArguments)
        {
            ContractUtils.RequiresNotNull(nodeArguments, "nodeArguments");
            Contract.EndContractBlock();
            // The base leaves the attribute at its defaults, and this call adds new default
            // parameter objects.
            Construct();
        }

        #endregion

        #region Private/Protected Construction

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        ///
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAMonitoredItemArguments([NotNull] SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            Contract.EndContractBlock();
            // Objects below might have been serialized as null.
            SubscriptionParameters = (UASubscriptionParameters) info.GetValue("SubscriptionParameters",
                typeof(UASubscriptionParameters)) ?? new UASubscriptionParameters();
            // Each value falls back to a new default object when the stream held null, so the
            // non-null invariant holds after deserialization.
            MonitoringParameters = (UAMonitoringParameters) info.GetValue("MonitoringParameters",
                typeof(UAMonitoringParameters)) ?? new UAMonitoringParameters();
        }

        #endregion

        #region Public Operators

        /// <summary>
        /// Equals operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>Operator result.</returns>
        public static bool operator ==([CanBeNull] UAMonitoredItemArguments left, [CanBeNull] UAMonitoredItemArguments right)
        {
            // This overload is chosen when both operands are typed as UAMonitoredItemArguments,
            // and it defers to the virtual Equals, so the result matches the base operator.
            return Equals(left, right);
        }

        /// <summary>
        /// Not equals operator.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns>Operator result.</returns>
        public static bool operator !=([CanBeNull] UAMonitoredItemArguments left, [CanBeNull] UAMonitoredItemArguments right)
        {
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// Contains monitoring parameters (such as the sampling interval, and optional 
        /// data change filter).
        /// </summary>
        [Category("Parameters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Contains monitoring parameters (such as the sampling interval, and optional data change filter).")]
        [NotNull]
        public UAMonitoringParameters MonitoringParameters { get; set; }

        /// <summary>
        /// Contains subscription parameters (such as the publishing interval).
        /// </summary>
        [NotNull]
        [Category("Parameters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Contains subscription parameters (such as the publishing interval).")]
        public UASubscriptionParameters SubscriptionParameters { get; set; }

        #region Object

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        /// <b>true</b> if the specified <see cref="System.Object" /> is equal to this instance;
        /// otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Exact type matching means this never equals a plain UAAttributeArguments, even with
            // the same attribute fields.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((UAMonitoredItemArguments) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The base hash already covers the node and attribute fields, and the two
                // parameter hashes are folded in the same way, as result * 397 XOR hash.
                int result = base.GetHashCode();
                result = (result * 397) ^ MonitoringParameters.GetHashCode();
                result = (result * 397) ^ SubscriptionParameters.GetHashCode();
                return result;
            }
        }
        #endregion

        #region ISerializable

        /// <summary>
        /// Serialization.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        ///
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The key names written here must match those the deserialization constructor reads,
            // and the null fallback there also covers streams that lack these values.
            base.GetObjectData(info, context);
            info.AddValue("MonitoringParameters", MonitoringParameters);
            info.AddValue("SubscriptionParameters", SubscriptionParameters);
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Construct.
        /// </summary>
        protected virtual void Construct()
        {
            // Each call creates new objects, so instances built from defaults never share
            // parameter objects.
            SubscriptionParameters = new UASubscriptionParameters();
            MonitoringParameters = new UAMonitoringParameters();
        }

        /// <summary>
        /// Determines whether the specified <see cref="UAMonitoredItemArguments" /> is equal to this instance.
        /// </summary>
        /// <param name="other">Object to compare with.</param>
        /// <returns><b>true</b> if the specified object is equal to this instance; otherwise, <b>false</b>.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAMonitoredItemArguments other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            Contract.EndContractBlock();
            // Equality depends on the parameters' own Equals, which must agree with their
            // GetHashCode so that this type's hash stays consistent.
            return base.Equals(other) &&
                   Equals(MonitoringParameters, other.MonitoringParameters) &&
                   Equals(SubscriptionParameters, other.SubscriptionParameters);
        }

        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // GetHashCode dereferences both parameter objects, so setting either one to null
            // breaks hashing as well as this invariant.
            Contract.Invariant(MonitoringParameters != null);
            Contract.Invariant(SubscriptionParameters != null);
        }
        #endregion
    }
}
