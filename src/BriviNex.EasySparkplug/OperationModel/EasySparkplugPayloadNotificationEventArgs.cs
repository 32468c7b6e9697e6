using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasySparkplug.ValueDomains;

namespace BriviNex.EasySparkplug.OperationModel
{
    /// <summary>
    /// Provides data for an Easy Sparkplug Payload Notification event.
    /// </summary>
    [Serializable]
    [DisplayName(@"Easy Sparkplug Payload Notification Event Arguments")]
    public class EasySparkplugPayloadNotificationEventArgs : EasySparkplugNotificationEventArgs
    {
        /// <summary>
        /// Never null. Equals and the copy constructor use this field without a null check, so
        /// every constructor and the Arguments setter must keep it set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasySparkplugPayloadSubscriptionArguments _arguments;

        #region Construction

        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        /// <param name="eventArgs">The object upon which the new instance will be based.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="eventArgs"/> parameter is a <see langword="null"/> reference.
        /// </exception>
        public EasySparkplugPayloadNotificationEventArgs([NotNull] EasySparkplugPayloadNotificationEventArgs eventArgs)
            : base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
        {
            // The copy gets new argument and payload objects built from the source instead of
            // sharing its references, so changing one instance's objects does not show through the
            // other.
            _arguments = new EasySparkplugPayloadSubscriptionArguments(eventArgs.Arguments);
            // A missing payload stays missing. The payload copy constructor is only called on a
            // non-null value.
            Payload = eventArgs.Payload == null ? null : new SparkplugPayload(eventArgs.Payload);
        }

        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        /// <param name="arguments">The Sparkplug payload request which caused this notification.</param>
        /// <param name="componentTypes">The configured <see cref="SparkplugComponentTypes"/>.</param>
        /// <param name="notificationType">Type of the message.</param>
        /// <param name="systemDescriptor">Descriptor of the Sparkplug system.</param>
        /// <param name="clientId">Identifier of the client.</param>
        /// <param name="groupId">The identifier assigned to the group.</param>
        /// <param name="edgeNodeId">The identifier assigned to the edge node.</param>
        /// <param name="deviceId">The identifier assigned to the device.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="arguments"/>, <paramref name="systemDescriptor"/>, <paramref name="clientId"/>,
        /// <paramref name="groupId"/>, <paramref name="edgeNodeId"/>, or <paramref name="deviceId"/> parameter is a <see langword="null"/> reference.
        /// </exception>
        public EasySparkplugPayloadNotificationEventArgs([NotNull] EasySparkplugPayloadSubscriptionArguments arguments,
            SparkplugComponentTypes componentTypes, SparkplugNotificationType notificationType,
            [NotNull] SparkplugSystemDescriptor systemDescriptor, [NotNull] string clientId,
            [NotNull, ValueDomain(typeof(SparkplugGroupIdValueDomain))]
            string groupId,
            [NotNull, ValueDomain(typeof(SparkplugEdgeNodeIdValueDomain))]
            string edgeNodeId,
            [NotNull, ValueDomain(typeof(SparkplugDeviceIdValueDomain))]
            string deviceId)
            : this(Always.PassThroughNonNull(arguments, nameof(arguments)),
                componentTypes, notificationType,
                Always.PassThroughNonNull(systemDescriptor, nameof(systemDescriptor)),
                Always.PassThroughNonNull(clientId, nameof(clientId)),
                Always.PassThroughNonNull(groupId, nameof(groupId)),
                Always.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)),
                Always.PassThroughNonNull(deviceId, nameof(deviceId)),
                OperationResult.Success)
        {
        }

        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        /// <param name="arguments">The Sparkplug payload request which caused this notification.</param>
        /// <param name="componentTypes">The configured <see cref="SparkplugComponentTypes"/>.</param>
        /// <param name="notificationType">Type of the message.</param>
        /// <param name="systemDescriptor">Descriptor of the Sparkplug system.</param>
        /// <param name="clientId">Identifier of the client.</param>
        /// <param name="groupId">The identifier assigned to the group.</param>
        /// <param name="edgeNodeId">The identifier assigned to the edge node.</param>
        /// <param name="deviceId">The identifier assigned to the device.</param>
        /// <param name="operationResult">Result of the last OPC operation.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="arguments"/>, <paramref name="systemDescriptor"/>, <paramref name="clientId"/>,
        /// <paramref name="groupId"/>, <paramref name="edgeNodeId"/>, <paramref name="deviceId"/> or <paramref name="operationResult"/> parameter is a <see langword="null"/> reference.
        /// </exception>
        public EasySparkplugPayloadNotificationEventArgs([NotNull] EasySparkplugPayloadSubscriptionArguments arguments,
            SparkplugComponentTypes componentTypes, SparkplugNotificationType notificationType,
            [NotNull] SparkplugSystemDescriptor systemDescriptor, [NotNull] string clientId,
            [NotNull, ValueDomain(typeof(SparkplugGroupIdValueDomain))]
            string groupId,
            [NotNull, ValueDomain(typeof(SparkplugEdgeNodeIdValueDomain))]
            string edgeNodeId,
            [NotNull, ValueDomain(typeof(SparkplugDeviceIdValueDomain))]
            string deviceId,
            [NotNull] OperationResult operationResult)
            : this(Always.PassThroughNonNull(arguments, nameof(arguments)),
                componentTypes, notificationType,
                Always.PassThroughNonNull(systemDescriptor, nameof(systemDescriptor)),
                Always.PassThroughNonNull(clientId, nameof(clientId)),
                Always.PassThroughNonNull(groupId, nameof(groupId)),
                Always.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)),
                Always.PassThroughNonNull(deviceId, nameof(deviceId)),
                Always.PassThroughNonNull(operationResult, nameof(operationResult)),
                null, false)
        {
        }

        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        /// <param name="arguments">The Sparkplug payload request which caused this notification.</param>
        /// <param name="componentTypes">The configured <see cref="SparkplugComponentTypes"/>.</param>
        /// <param name="notificationType">Type of the message.</param>
        /// <param name="systemDescriptor">Descriptor of the Sparkplug system.</param>
        /// <param name="clientId">Identifier of the client.</param>
        /// <param name="groupId">The identifier assigned to the group.</param>
        /// <param name="edgeNodeId">The identifier assigned to the edge node.</param>
        /// <param name="deviceId">The identifier assigned to the device.</param>
        /// <param name="payload">Payload data.</param>
        /// <param name="isSynthesized">Determines whether the payload is synthesized (i.e. not delivered as part of standard protocol flow).</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="arguments"/>, <paramref name="systemDescriptor"/>, <paramref name="clientId"/>,
        /// <paramref name="groupId"/>, <paramref name="edgeNodeId"/>, or <paramref name="deviceId"/> parameter is a <see langword="null"/> reference.
        /// </exception>
        public EasySparkplugPayloadNotificationEventArgs([NotNull] EasySparkplugPayloadSubscriptionArguments arguments,
            SparkplugComponentTypes componentTypes, SparkplugNotificationType notificationType,
            [NotNull] SparkplugSystemDescriptor systemDescriptor, [NotNull] string clientId,
            [NotNull, ValueDomain(typeof(SparkplugGroupIdValueDomain))]
            string groupId,
            [NotNull, ValueDomain(typeof(SparkplugEdgeNodeIdValueDomain))]
            string edgeNodeId,
            [NotNull, ValueDomain(typeof(SparkplugDeviceIdValueDomain))]
            string deviceId,
            [CanBeNull] SparkplugPayload payload, bool isSynthesized)
            : this(Always.PassThroughNonNull(arguments, nameof(arguments)),
                componentTypes, notificationType,
                Always.PassThroughNonNull(systemDescriptor, nameof(systemDescriptor)),
                Always.PassThroughNonNull(clientId, nameof(clientId)),
                Always.PassThroughNonNull(groupId, nameof(groupId)),
                Always.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)),
                Always.PassThroughNonNull(deviceId, nameof(deviceId)),
                OperationResult.Success, payload, isSynthesized)
        {
        }

        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        /// <param name="arguments">The Sparkplug client request which caused this notification.</param>
        /// <param name="componentTypes">The configured <see cref="SparkplugComponentTypes"/>.</param>
        /// <param name="notificationType">Type of the message.</param>
        /// <param name="systemDescriptor">Descriptor of the Sparkplug system.</param>
        /// <param name="clientId">Identifier of the client.</param>
        /// <param name="groupId">The identifier assigned to the group.</param>
        /// <param name="edgeNodeId">The identifier assigned to the edge node.</param>
        /// <param name="deviceId">The identifier assigned to the device.</param>
        /// <param name="operationResult">Result of the last OPC operation.</param>
        /// <param name="payload">Payload data.</param>
        /// <param name="isSynthesized">Determines whether the payload is synthesized (i.e. not delivered as part of standard protocol flow).</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="arguments"/>, <paramref name="systemDescriptor"/>, <paramref name="clientId"/>,
        /// <paramref name="groupId"/>, <paramref name="edgeNodeId"/>, <paramref name="deviceId"/> or <paramref name="operationResult"/> parameter is a <see langword="null"/> reference.
        /// </exception>
        public EasySparkplugPayloadNotificationEventArgs([NotNull] EasySparkplugPayloadSubscriptionArguments arguments,
            SparkplugComponentTypes componentTypes, SparkplugNotificationType notificationType,
            [NotNull] SparkplugSystemDescriptor systemDescriptor, [NotNull] string clientId,
            [NotNull, ValueDomain(typeof(SparkplugGroupIdValueDomain))]
            string groupId,
            [NotNull, ValueDomain(typeof(SparkplugEdgeNodeIdValueDomain))]
            string edgeNodeId,
            [NotNull, ValueDomain(typeof(SparkplugDeviceIdValueDomain))]
            string deviceId,
            [NotNull] OperationResult operationResult,
            [CanBeNull] SparkplugPayload payload, bool isSynthesized)
            : base(componentTypes, notificationType,
                Always.PassThroughNonNull(systemDescriptor, nameof(systemDescriptor)),
                Always.PassThroughNonNull(clientId, nameof(clientId)),
                Always.PassThroughNonNull(groupId, nameof(groupId)),
                Always.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId)),
                Always.PassThroughNonNull(deviceId, nameof(deviceId)),
                Always.PassThroughNonNull(operationResult, nameof(operationResult)), isSynthesized)
        {
            // This constructor is public and the base constructor never receives the arguments, so
            // this check is the only null guard when callers come here directly.
            Always.RequiresNotNull(arguments, nameof(arguments));
            _arguments = arguments;
            Payload = payload;
        }

        #endregion

        #region Serialization (when needed)

        /// <summary>
        /// Provides implementation of the <see cref="ISerializable"/> interface (as if it was sealed).
        /// </summary>
        /// <param name="info">A structure that holds the object data to be serialized.</param>
        /// <param name="context">A structure that specifies the context for the serialization.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="info"/> parameter is a <see langword="null"/> reference.
        /// </exception>
        /// <exception cref="SerializationException">
        /// A problem occurred when accessing a serialization value - either getting or adding it.
        /// Most likely caused by mismatch between actual type and what this code expects, or a mismatch between
        /// <see cref="GetObjectData" /> and the serialization constructor.
        /// </exception>
        protected EasySparkplugPayloadNotificationEventArgs([NotNull] SerializationInfo info,
            StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key names come from nameof and must match the ones GetObjectData writes.
            // Renaming Arguments or Payload changes the keys, and data serialized under the old
            // names can no longer be read. Arguments must be present; Payload may come back null.
            _arguments = info.GetObjectNotNull<EasySparkplugPayloadSubscriptionArguments>(nameof(Arguments));
            Payload = info.GetObject<SparkplugPayload>(nameof(Payload));
        }

        #endregion

        #region Comparisons and ordering

        /// <summary>
        /// Indicates whether two object instances are equal.
        /// </summary>
        /// <returns>
        /// true if <paramref name="left" /> and <paramref name="right" /> are equal; otherwise, false.
        /// </returns>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        [ThrowsNothing]
        // ReSharper disable once InconsistentNaming
        public static bool operator ==([CanBeNull] EasySparkplugPayloadNotificationEventArgs left,
            [CanBeNull] EasySparkplugPayloadNotificationEventArgs right)
        {
            // The static object.Equals returns true when both operands are null and false when
            // only one is. Otherwise it calls the Equals override below.
            return Equals(left, right);
        }

        /// <summary>
        /// Indicates whether two object instances are not equal.
        /// </summary>
        /// <returns>
        /// true if <paramref name="left" /> and <paramref name="right" /> are not equal; otherwise, false.
        /// </returns>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        [ThrowsNothing]
        // ReSharper disable once InconsistentNaming
        public static bool operator !=([CanBeNull] EasySparkplugPayloadNotificationEventArgs left,
            [CanBeNull] EasySparkplugPayloadNotificationEventArgs right)
        {
            // Defined as the exact negation of ==, so the two operators can never both be true.
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to this object instance.
        /// </summary>
        /// <returns>
        /// true if <paramref name="obj" /> is equal to this object instance, false otherwise.
        /// </returns>
        /// <param name="obj">The <see cref="Object" /> this object instance is to be compared to.</param>
        /// <remarks>
        /// 	<para>Two object instances are equal if they belong to the same type, and all properties are equal.</para>
        /// </remarks>
        [Pure, ThrowsNothing]
        public override bool Equals(object obj)
        {
            // Null is rejected first so the later type check never dereferences null.
            if (obj is null)
                return false;
            // The reference shortcut skips the field-by-field comparison when an instance is
            // compared with itself.
            if (ReferenceEquals(this, obj))
                return true;
            // Types must match exactly, so a derived instance never equals a base instance. This
            // keeps a.Equals(b) and b.Equals(a) in agreement.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail here because the exact type check above has passed.
            return Equals((EasySparkplugPayloadNotificationEventArgs)obj);
        }

        /// <summary>
        /// Only base state feeds the hash. Instances that differ only in Arguments or Payload share
        /// a hash code, which is still consistent with Equals because equal instances always have
        /// equal base state.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the textual representation of this object.
        /// </summary>
        [ThrowsNothing]
        public override string ToString()
        {
            // The base text always comes first.
            string s = base.ToString();
            // The payload is appended only when present. For example, base text "N" and payload
            // text "P" give "N; P", while a null payload gives just "N".
            return (Payload != null) ? String.Format("{0}; {1}", s, Payload) : s;
        }

        #endregion

        #region Implementation of the ICloneable interface method

        /// <summary>
        /// Provides the covariant (more strongly typed) implementation of the <see cref="ICloneable.Clone"/> method.
        /// </summary>
        /// <returns>A cloned object.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // The result is built by this type's copy constructor, so it is an instance of exactly
            // this type even when Clone is called on a derived instance.
            return DeepClone();
        }

        #endregion

        #region Protected methods

        #region Serialization (when needed)

        /// <summary>
        /// Provides a <see cref="ISerializable"/> implementation for serialization. Allows derivation by classes in other languages
        /// than C# - separate implementation method from the <see cref="System.Runtime.Serialization.ISerializable.GetObjectData" />
        /// (interface) method.
        /// </summary>
        /// <param name="info">A structure that holds the object data to be serialized.</param>
        /// <param name="context">A structure that specifies the context for the serialization.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="info"/> parameter is a <see langword="null"/> reference.
        /// </exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written before this type's own entries. The serialization
            // constructor reads them back the same way, with base first.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // The key names must stay equal to those read in the serialization constructor.
            info.AddValue(nameof(Arguments), Arguments);
            info.AddValue(nameof(Payload), Payload);
        }

        #endregion

        /// <summary>
        /// Indicates whether another <see cref="EasySparkplugPayloadNotificationEventArgs"/> object is equal to this instance.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns><see langword="true"/> if <paramref name="other"/> is equal to this instance; otherwise <see langword="false"/>.</returns>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="other"/> parameter is a <see langword="null"/> reference.
        /// </exception>
        [Pure]
        protected bool Equals([NotNull] EasySparkplugPayloadNotificationEventArgs other)
        {
            // Unlike the object overload, this one throws on null. The object overload only calls
            // it after its own null and type checks.
            Always.RequiresNotNull(other, nameof(other));
            // Payload is compared with the static Equals, so two null payloads compare equal and a
            // null payload never equals a non-null one.
            return
                base.Equals(other) && _arguments.Equals(other._arguments) &&
                Equals(Payload, other.Payload);
        }

        /// <summary>
        /// Copies through the copy constructor, which gives the copy new argument and payload
        /// objects.
        /// </summary>
        [NotNull, ThrowsNothing]
        private EasySparkplugPayloadNotificationEventArgs DeepClone()
        {
            return new EasySparkplugPayloadNotificationEventArgs(this);
        }

        [UsedImplicitly, ThrowsNothing]
        private void ObjectInvariant()
        {
        }

        #region Serialization control (when needed)

        /// <summary>
        /// The name follows the ComponentModel ResetPropertyName convention. It is found by name
        /// and is not called from this code.
        /// </summary>
        [ThrowsNothing]
        private void ResetArguments()
        {
            // Resets to a default-constructed arguments object rather than null, keeping the
            // non-null rule on the field.
            Arguments = new EasySparkplugPayloadSubscriptionArguments();
        }

        /// <summary>
        /// The name follows the ComponentModel ShouldSerializePropertyName convention. It is found
        /// by name and is not called from this code.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeArguments()
        {
            return Arguments != new EasySparkplugPayloadSubscriptionArguments();
        }

        #endregion

        #endregion

        #region Public properties

        /// <summary>
        /// Payload subscription arguments of the subscription that generated this notification.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException)), NotNull]
        [PropertyBehavior(IsPersistable = true)]
        [Description("The Sparkplug payload subscription arguments of the subscription that generated this notification.")]
        [DisplayName(@"Arguments")]
        public EasySparkplugPayloadSubscriptionArguments Arguments
        {
            // Never returns null while the field rule holds.
            [ThrowsNothing]
            get { return _arguments; }
            // Rejects null with ArgumentNullException, which keeps the field rule that Equals
            // depends on.
            [Throws(typeof(ArgumentNullException))]
            set { _arguments = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Null means no payload was delivered. The copy constructor, Equals, ToString and
        /// serialization all accept a null value.
        /// </summary>
        [CanBeNull, DefaultValue(null)]
        [PropertyBehavior(IsPersistable = true)]
        [Description("The payload delivered by this notification, if available.")]
        [DisplayName(@"Payload")]
        [ThrowsNothing]
        public SparkplugPayload Payload { get; set; }

        #endregion
    }
}
