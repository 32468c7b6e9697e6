using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Generic
{
	/// <summary>
	/// A generic structure holding the arguments of the data change subscription operations.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public sealed class EasyUADataChangeArguments<T> : EasyUAMonitoredItemArguments
	{
		/// <summary>
		/// Callback to be invoked for each significant monitored item change.
		/// </summary>
		/// <seealso cref="M:BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments.BaseCallback(System.Object,BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs)"/>
		[CanBeNull]
		[DefaultValue(null)]
		[Description("A typed callback method to be invoked for each significant monitored item change.")]
		[PropertyBehavior(true)]
		[XmlIgnore]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		public EasyUADataChangeNotificationEventHandler<T> TypedCallback { get; set; }

        /// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeArguments{T}"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUADataChangeArguments()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeArguments{T}"/> class.
		/// </summary>
		/// <param name="callback">
		/// A typed callback method to be invoked for each significant monitored item change.
		/// </param>
		/// <param name="state">
		/// User data passed to the event handlers.
		/// </param>
		/// <param name="endpointDescriptor">
		/// An endpoint descriptor that identifies the server.
		/// </param>
		/// <param name="nodeDescriptor">
		/// A node descriptor that identifies the node that has the value.
		/// </param>
		/// <param name="monitoringParameters">
		/// Parameters for what and how to monitor.
		/// </param>
		/// <param name="subscriptionParameters">
		/// Subscription parameters.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUADataChangeArguments([CanBeNull] EasyUADataChangeNotificationEventHandler<T> callback, [CanBeNull] object state,
			[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAMonitoringParameters monitoringParameters, [NotNull] UASubscriptionParameters subscriptionParameters)
			: base(state, endpointDescriptor, nodeDescriptor, monitoringParameters, subscriptionParameters)
		{
			// The base constructor has already run with these arguments before this point, because
			// a base initializer always runs first. These checks therefore only reject null after
			// the base has seen it.
			ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
			ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
			ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
			ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
			TypedCallback = callback;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeArguments{T}"/> class.
		/// </summary>
		/// <param name="callback">
		/// A typed callback method to be invoked for each significant monitored item change.
		/// </param>
		/// <param name="state">
		/// User data passed to the event handlers.
		/// </param>
		/// <param name="endpointDescriptor">
		/// An endpoint descriptor that identifies the server.
		/// </param>
		/// <param name="nodeDescriptor">
		/// A node descriptor that identifies the node that has the value.
		/// </param>
		/// <param name="monitoringParameters">
		/// Parameters for what and how to monitor.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUADataChangeArguments([CanBeNull] EasyUADataChangeNotificationEventHandler<T> callback, [CanBeNull] object state,
			[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAMonitoringParameters monitoringParameters)
			: base(state, endpointDescriptor, nodeDescriptor, monitoringParameters)
		{
			// As in the other overloads, the base constructor receives these arguments before they
			// are checked here.
			ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
			ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
			ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
			TypedCallback = callback;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeArguments{T}"/> class.
		/// </summary>
		/// <param name="callback">
		/// A typed callback method to be invoked for each significant monitored item change.
		/// </param>
		/// <param name="state">
		/// User data passed to the event handlers.
		/// </param>
		/// <param name="endpointDescriptor">
		/// An endpoint descriptor that identifies the server.
		/// </param>
		/// <param name="nodeDescriptor">
		/// A node descriptor that identifies the node that has the value.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUADataChangeArguments([CanBeNull] EasyUADataChangeNotificationEventHandler<T> callback, [CanBeNull] object state,
			[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
			: base(state, endpointDescriptor, nodeDescriptor)
		{
			ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
			ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
			TypedCallback = callback;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeArguments{T}"/> class.
		/// </summary>
		/// <param name="state">
		/// User data passed to the event handlers.
		/// </param>
		/// <param name="endpointDescriptor">
		/// An endpoint descriptor that identifies the server.
		/// </param>
		/// <param name="nodeDescriptor">
		/// A node descriptor that identifies the node that has the value.
		/// </param>
		/// <param name="monitoringParameters">
		/// Parameters for what and how to monitor.
		/// </param>
		/// <param name="subscriptionParameters">
		/// Subscription parameters.
		/// </param>
		public EasyUADataChangeArguments([CanBeNull] object state,
			[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAMonitoringParameters monitoringParameters, [NotNull] UASubscriptionParameters subscriptionParameters)
			: base(state, endpointDescriptor, nodeDescriptor, monitoringParameters, subscriptionParameters)
		{
			ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
			ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
			ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
			ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeArguments{T}"/> class.
		/// </summary>
		/// <param name="state">
		/// User data passed to the event handlers.
		/// </param>
		/// <param name="endpointDescriptor">
		/// An endpoint descriptor that identifies the server.
		/// </param>
		/// <param name="nodeDescriptor">
		/// A node descriptor that identifies the node that has the value.
		/// </param>
		/// <param name="monitoringParameters">
		/// Parameters for what and how to monitor.
		/// </param>
		public EasyUADataChangeArguments([CanBeNull] object state,
			[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] UAMonitoringParameters monitoringParameters)
			: base(state, endpointDescriptor, nodeDescriptor, monitoringParameters, UASubscriptionParameters.Default)
		{
			// The subscription parameters come from UASubscriptionParameters.Default, so only the
			// three given references need a null check.
			ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
			ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
			ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeArguments{T}"/> class.
		/// </summary>
		/// <param name="state">
		/// User data passed to the event handlers.
		/// </param>
		/// <param name="endpointDescriptor">
		/// An endpoint descriptor that identifies the server.
		/// </param>
		/// <param name="nodeDescriptor">
		/// A node descriptor that identifies the node that has the value.
		/// </param>
		public EasyUADataChangeArguments([CanBeNull] object state,
			[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
			: base(state, endpointDescriptor, nodeDescriptor, UAMonitoringParameters.Default)
		{
			// The monitoring parameters come from UAMonitoringParameters.Default, so only the
			// endpoint and the node need a null check.
			ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
			ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeArguments{T}"/> class.
		/// </summary>
		/// <param name="operationArguments">
		/// Operation arguments.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUADataChangeArguments([NotNull] OperationArguments operationArguments)
			: base(operationArguments)
		{
			// Whatever the base constructor takes from operationArguments is taken before this
			// null check runs.
			ContractUtils.RequiresNotNull(operationArguments, nameof(operationArguments));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeArguments{T}"/> class.
		/// </summary>
		/// <param name="attributeArguments">
		/// Attribute operation arguments.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUADataChangeArguments([NotNull] UAAttributeArguments attributeArguments)
			: base(attributeArguments)
		{
			ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeArguments{T}"/> class.
		/// </summary>
		/// <param name="attributeArguments">
		/// Attribute operation arguments.
		/// </param>
		/// <param name="subscriptionParameters">
		/// Subscription parameters.
		/// </param>
		/// <param name="monitoringParameters">
		/// Parameters for what and how to monitor.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUADataChangeArguments([NotNull] UAAttributeArguments attributeArguments,
			[NotNull] UASubscriptionParameters subscriptionParameters, [NotNull] UAMonitoringParameters monitoringParameters)
			: base(attributeArguments, monitoringParameters, subscriptionParameters)
		{
			// The base takes the monitoring and subscription parameters in the opposite order to
			// this constructor's own parameter list.
			ContractUtils.RequiresNotNull(attributeArguments, nameof(attributeArguments));
			ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
			ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeArguments{T}"/> class.
		/// </summary>
		/// <param name="monitoredItemArguments">
		/// Monitored item arguments.
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUADataChangeArguments([NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
			: base(monitoredItemArguments)
		{
			// Copies from untyped monitored item arguments. The base initializer receives the
			// reference before this check.
			ContractUtils.RequiresNotNull(monitoredItemArguments, nameof(monitoredItemArguments));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeArguments{T}"/> class.
		/// </summary>
		/// <param name="callback">
		/// A typed callback method to be invoked for each significant monitored item change.
		/// </param>
		/// <param name="monitoredItemArguments">
		/// Monitored item arguments.
		/// </param>
		/// <seealso cref="M:BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments.BaseCallback(System.Object,BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs)"/>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUADataChangeArguments([CanBeNull] EasyUADataChangeNotificationEventHandler<T> callback, [NotNull] UAMonitoredItemArguments monitoredItemArguments)
			: base(monitoredItemArguments)
		{
			// Only the monitored item arguments reach the base. A null reference here is rejected.
			ContractUtils.RequiresNotNull(monitoredItemArguments, nameof(monitoredItemArguments));
			TypedCallback = callback;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeArguments{T}"/> class.
		/// </summary>
		/// <param name="nodeArguments">
		/// Node operation arguments.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public EasyUADataChangeArguments([NotNull] UANodeArguments nodeArguments)
			: base(nodeArguments)
		{
			ContractUtils.RequiresNotNull(nodeArguments, nameof(nodeArguments));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EasyUADataChangeArguments{T}"/> class.
		/// </summary>
		/// <param name="info">
		/// The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> storing the data.
		/// </param>
		/// <param name="context">
		/// The <see cref="T:System.Runtime.Serialization.StreamingContext"/> storing the context.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private EasyUADataChangeArguments([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Deserialization leaves the reading of fields to the base constructor.
			ContractUtils.RequiresNotNull(info, nameof(info));
		}

		/// <summary>
		/// Gets a value indicating whether two structures are equal.
		/// </summary>
		/// <param name="left">The left structure.</param>
		/// <param name="right">The right structure.</param>
		/// <returns>
		/// <b>true</b> if the structures are equal; otherwise, <b>false</b>.
		/// </returns>
		public static bool operator ==([CanBeNull] EasyUADataChangeArguments<T> left, [CanBeNull] EasyUADataChangeArguments<T> right)
		{
			// A static Equals call, so two null references compare equal and one null reference
			// against an instance compares unequal without a NullReferenceException.
			return Equals(left, right);
		}

		/// <summary>
		/// Gets a value indicating whether two structures are not equal.
		/// </summary>
		/// <param name="left">The left structure.</param>
		/// <param name="right">The right structure.</param>
		/// <returns>
		/// <b>true</b> if the structures are not equal; otherwise, <b>false</b>.
		/// </returns>
		public static bool operator !=([CanBeNull] EasyUADataChangeArguments<T> left, [CanBeNull] EasyUADataChangeArguments<T> right)
		{
			return !Equals(left, right);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns>
		/// <b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
		/// </returns>
		public override bool Equals(object obj)
		{
			// A null reference never equals an instance.
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			// An exact type test rather than "is", so a plain EasyUAMonitoredItemArguments holding
			// the same fields is never equal to this typed instance, and Equals stays symmetric.
			if (obj.GetType() != this.GetType())
				return false;

			return Equals((EasyUADataChangeArguments<T>) obj);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="other">The object.</param>
		/// <returns>
		/// <b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.
		/// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public bool Equals([CanBeNull] EasyUADataChangeArguments<T> other)
		{
			// Cast to object so this test does not go through the overloaded == operator, which
			// calls Equals and would recurse back here.
			if ((object)other == null)
				return false;

			// The base comparison covers the state, descriptors and parameters; delegates compare
			// equal when they have the same target and method, so two separately created delegates
			// to one method on one object count as equal.
			return base.Equals(other)
			       && Equals(this.TypedCallback, other.TypedCallback);
		}

		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		/// <returns>
		/// A hash code.
		/// </returns>
		public override int GetHashCode()
		{
			// Mixes the base hash with the callback hash; a null callback contributes 0. For
			// example, base 5 and callback hash 3 give (5 * 397) ^ 3 = 1985 ^ 3 = 1986. Equal
			// objects must keep equal hashes, so any field added to Equals belongs here too.
			return (base.GetHashCode() * 397) ^ (TypedCallback != null ? TypedCallback.GetHashCode() : 0);
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override Object Clone()
		{
			// Clone returns the typed copy, so callers can cast the result back to
			// EasyUADataChangeArguments<T>.
			return DeepClone();
		}

		/// <summary>
		/// Gets the data for this instance.
		/// </summary>
		/// <param name="info">The serialization information object.</param>
		/// <param name="context">The serialization context.</param>
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, nameof(info));
			// The base fields are written first. Every name added to info after this must differ
			// from the names the base class uses, or AddValue throws on the duplicate.
			base.GetObjectData(info, context);
			// Serialize this object's data
			info.AddValue("Callback<>", this.TypedCallback);
		}

		/// <summary>
		/// Handles an untyped data change notification.
		/// </summary>
		private void BaseCallback([NotNull] object sender, [NotNull] EasyUADataChangeNotificationEventArgs e)
		{
			// Both the sender and the notification must be given. A null reference for either is
			// rejected before anything else happens.
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		/// <summary>
		/// Create a deep copy of the current object.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private EasyUADataChangeArguments<T> DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<EasyUADataChangeArguments<T>>();
			// The copy is built through the six-argument constructor, so the state, descriptors
			// and parameters are the same references as in this instance, not copies of them.
			EasyUADataChangeArguments<T> result = (EasyUADataChangeArguments<T>) new EasyUADataChangeArguments<T>
			(
				this.TypedCallback,
				this.State,
				this.EndpointDescriptor,
				this.NodeDescriptor,
				this.MonitoringParameters,
				this.SubscriptionParameters
			);
			return result;
		}
	}
}
