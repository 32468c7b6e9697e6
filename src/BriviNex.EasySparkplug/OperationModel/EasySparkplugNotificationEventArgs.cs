using System;
using System.Collections.Generic;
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
	/// Abstract, serializable base for notification event data: the addresses, component types,
	/// notification kind and synthesized flag on top of the operation result. Derived types supply
	/// the protected copy, value and serialization constructors, and equality requires the exact
	/// same runtime type.
	/// </summary>
	[Serializable]
	[ExceptionContractAnnotation(true)]
	public abstract class EasySparkplugNotificationEventArgs : OperationEventArgs
	{
		#region Construction

		/// <summary>
		/// Creates a shallow copy of source object.
		/// </summary>
		/// <param name="eventArgs">The source object to copy.</param>
		/// <exception cref="ArgumentNullException"><paramref name="eventArgs"/> is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).
		/// </exception>
		[Throws(typeof(ArgumentNullException))]
		protected EasySparkplugNotificationEventArgs([NotNull] EasySparkplugNotificationEventArgs eventArgs)
				: base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
		{
			// The base call has already rejected a null eventArgs, so reading its properties here
			// cannot hit a null reference.
			_clientId = eventArgs.ClientId;
			ComponentTypes = eventArgs.ComponentTypes;
			_deviceId = eventArgs.DeviceId;
			_edgeNodeId = eventArgs.EdgeNodeId;
			_groupId = eventArgs.GroupId;
			IsSynthesized = eventArgs.IsSynthesized;
			NotificationType = eventArgs.NotificationType;
			// The copy gets its own new descriptor instance rather than the source's reference.
			// The strings and enum values above are assigned as they are.
			_systemDescriptor = new SparkplugSystemDescriptor(eventArgs.SystemDescriptor);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="componentTypes">The Sparkplug component types associated with this notification.</param>
		/// <param name="notificationType">Indicates whether the notification is a daemon-related or component-related notification.</param>
		/// <param name="systemDescriptor">The effective Sparkplug system descriptor of the component that generated the notification.</param>
		/// <param name="clientId">The client ID (of the broker connection) associated with this notification.</param>
		/// <param name="groupId">The Sparkplug group ID associated with this notification.</param>
		/// <param name="edgeNodeId">The Sparkplug edge node ID associated with this notification.</param>
		/// <param name="deviceId">The Sparkplug device ID associated with this notification.</param>
		/// <param name="operationResult">The operation result.</param>
		/// <param name="isSynthesized">Indicates whether the notification is synthesized.</param>
		/// <exception cref="ArgumentNullException"><paramref name="systemDescriptor"/>, <paramref name="clientId"/>,
		/// <paramref name="groupId"/>, <paramref name="edgeNodeId"/>, <paramref name="deviceId"/>, or <paramref name="operationResult"/>
		/// is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).
		/// </exception>
		[Throws(typeof(ArgumentNullException))]
		protected EasySparkplugNotificationEventArgs(

			SparkplugComponentTypes componentTypes,
			SparkplugNotificationType notificationType,
			[NotNull] SparkplugSystemDescriptor systemDescriptor,
			[NotNull] string clientId,
			[NotNull] [ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))] string groupId,
			[NotNull] [ValueDomain(typeof(SparkplugEdgeNodeIdOrFilterValueDomain))] string edgeNodeId,
			[NotNull] [ValueDomain(typeof(SparkplugDeviceIdOrFilterValueDomain))] string deviceId,
			[NotNull] OperationResult operationResult,
			bool isSynthesized)
				: base(Always.PassThroughNonNull(operationResult, nameof(operationResult)))
		{
			// These checks are needed because the fields below are assigned directly, bypassing
			// the null checks in the property setters.
			Always.RequiresNotNull(systemDescriptor, nameof(systemDescriptor));
			Always.RequiresNotNull(clientId, nameof(clientId));
			Always.RequiresNotNull(groupId, nameof(groupId));
			Always.RequiresNotNull(edgeNodeId, nameof(edgeNodeId));
			Always.RequiresNotNull(deviceId, nameof(deviceId));
			Always.RequiresNotNull(operationResult, nameof(operationResult));
			// After this point none of the string fields or the descriptor is null. The getters,
			// Equals, GetHashCode and ToString all use them without further checks.
			_clientId = clientId;
			ComponentTypes = componentTypes;
			_deviceId = deviceId;
			_edgeNodeId = edgeNodeId;
			_groupId = groupId;
			IsSynthesized = isSynthesized;
			NotificationType = notificationType;
			_systemDescriptor = systemDescriptor;
		}

		/// <summary>
		/// SerializationInfo constructor.
		/// </summary>
		/// <param name="info">The SerializationInfo object.</param>
		/// <param name="context">The StreamingContext object.</param>
		/// <exception cref="ArgumentNullException"><paramref name="info"/> parameter is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).
		/// </exception>
		/// <exception cref="SerializationException">Value of some attribute could not be properly deserialized.</exception>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		protected EasySparkplugNotificationEventArgs(
			[NotNull] SerializationInfo info,
			StreamingContext context)
				: base(Always.PassThroughNonNull(info, nameof(info)), context)
		{
			// Each key is the property name and must match the one written in GetObjectData.
			// Renaming a property changes its key, and data serialized before the rename can no
			// longer be read back.
			_clientId = info.GetStringNotNull(nameof(ClientId));
			ComponentTypes = info.GetObject<SparkplugComponentTypes>(nameof(ComponentTypes));
			_deviceId = info.GetStringNotNull(nameof(DeviceId));
			_edgeNodeId = info.GetStringNotNull(nameof(EdgeNodeId));
			_groupId = info.GetStringNotNull(nameof(GroupId));
			IsSynthesized = info.GetBoolean(nameof(IsSynthesized));
			NotificationType = info.GetObject<SparkplugNotificationType>(nameof(NotificationType));
			// A missing or null descriptor here fails deserialization instead of leaving the field
			// null.
			_systemDescriptor = info.GetObjectNotNull<SparkplugSystemDescriptor>(nameof(SystemDescriptor));
		}

		#endregion

		#region EventArgs Support

		/// <summary>
		/// The static object.Equals handles null on either side (two nulls are equal, one null is
		/// not) before it calls the virtual Equals(object).
		/// </summary>
		[ThrowsNothing]
		public static bool operator ==([CanBeNull] EasySparkplugNotificationEventArgs left, [CanBeNull] EasySparkplugNotificationEventArgs right)
			=> Equals(left, right);

		[ThrowsNothing]
		public static bool operator !=([CanBeNull] EasySparkplugNotificationEventArgs left, [CanBeNull] EasySparkplugNotificationEventArgs right)
			=> !Equals(left, right);

		#endregion

		#region Public Instance Properties

		/// <include file='CommonDocumentation.xml' path='CommonDocumentation/Properties/Property'>
		///	<param name="propertyName">ClientId</param>
		/// <param name="propertyDescription">The client ID (of the broker connection) associated with this notification.</param>
		/// <param name="invalid"><see langword="null"/></param>
		/// <param name="invalidException">ArgumentNullException</param>
		/// <param name="defaultValue">String.Empty</param>
		/// <param name="runTime"></param>
		/// <param name="designTime">Yes</param>
		/// </include>
		[DefaultValue("")]
		[Description("The client ID (of the broker connection) associated with this notification.")]
		[DisplayName("Client ID")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		public string ClientId
		{
			[ThrowsNothing]
			get => _clientId;

			// A null value throws and leaves the current value unchanged, so the field never
			// becomes null.
			[Throws(typeof(ArgumentNullException))]
			set => _clientId = Always.PassThroughNonNull(value, nameof(value));
		}
		/// <summary>
		/// Hidden from the debugger so only the property shows when inspecting an instance.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _clientId;

		/// <include file='CommonDocumentation.xml' path='CommonDocumentation/Properties/Property'>
		///	<param name="propertyName">ComponentTypes</param>
		/// <param name="propertyDescription">The Sparkplug component types associated with this notification.</param>
		/// <param name="defaultValue">SparkplugComponentTypes.None</param>
		/// <param name="runTime"></param>
		/// <param name="designTime">Yes</param>
		/// </include>
		[DefaultValue(SparkplugComponentTypes.None)]
		[Description("The Sparkplug component types associated with this notification.")]
		[DisplayName("Component Types")]
		[PropertyBehavior(true)]
		public SparkplugComponentTypes ComponentTypes
		{
			[ThrowsNothing]
			get => _componentTypes;

			[Throws(typeof(InvalidEnumArgumentException))]
			set => _componentTypes = value;
		}
		private SparkplugComponentTypes _componentTypes;

		/// <include file='CommonDocumentation.xml' path='CommonDocumentation/Properties/Property'>
		///	<param name="propertyName">DeviceId</param>
		/// <param name="propertyDescription">The Sparkplug device ID associated with this notification.</param>
		/// <param name="invalid"><see langword="null"/></param>
		/// <param name="invalidException">ArgumentNullException</param>
		/// <param name="defaultValue">String.Empty</param>
		/// <param name="runTime"></param>
		/// <param name="designTime">Yes</param>
		/// </include>
		[DefaultValue("")]
		[Description("The Sparkplug device ID associated with this notification.")]
		[DisplayName("Device ID")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[ValueDomain(typeof(SparkplugDeviceIdOrFilterValueDomain))]
		public string DeviceId
		{
			[ThrowsNothing]
			get => _deviceId;

			[Throws(typeof(ArgumentNullException))]
			set => _deviceId = Always.PassThroughNonNull(value, nameof(value));
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private string _deviceId;

		/// <include file='CommonDocumentation.xml' path='CommonDocumentation/Properties/Property'>
		///	<param name="propertyName">EdgeNodeId</param>
		/// <param name="propertyDescription">The Sparkplug edge node ID associated with this notification.</param>
		/// <param name="invalid"><see langword="null"/></param>
		/// <param name="invalidException">ArgumentNullException</param>
		/// <param name="defaultValue">String.Empty</param>
		/// <param name="runTime"></param>
		/// <param name="designTime">Yes</param>
		/// </include>
		[DefaultValue("")]
		[Description("The Sparkplug edge node ID associated with this notification.")]
		[DisplayName("Edge Node ID")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[ValueDomain(typeof(SparkplugEdgeNodeIdOrFilterValueDomain))]
		public string EdgeNodeId
		{
			[ThrowsNothing]
			get => _edgeNodeId;

			[Throws(typeof(ArgumentNullException))]
			set => _edgeNodeId = Always.PassThroughNonNull(value, nameof(value));
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private string _edgeNodeId;

		/// <include file='CommonDocumentation.xml' path='CommonDocumentation/Properties/Property'>
		///	<param name="propertyName">GroupId</param>
		/// <param name="propertyDescription">The Sparkplug group ID associated with this notification.</param>
		/// <param name="invalid"><see langword="null"/></param>
		/// <param name="invalidException">ArgumentNullException</param>
		/// <param name="defaultValue">String.Empty</param>
		/// <param name="runTime"></param>
		/// <param name="designTime">Yes</param>
		/// </include>
		[DefaultValue("")]
		[Description("The Sparkplug group ID associated with this notification.")]
		[DisplayName("Group Id")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[ValueDomain(typeof(SparkplugGroupIdOrFilterValueDomain))]
		public string GroupId
		{
			[ThrowsNothing]
			get => _groupId;

			[Throws(typeof(ArgumentNullException))]
			set => _groupId = Always.PassThroughNonNull(value, nameof(value));
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private string _groupId;

		/// <include file='CommonDocumentation.xml' path='CommonDocumentation/Properties/Property'>
		///	<param name="propertyName">HasData</param>
		/// <param name="propertyDescription">Determines whether this notification delivers data with it.</param>
		/// <param name="defaultValue">False</param>
		/// <param name="runTime"></param>
		/// <param name="designTime">No</param>
		/// </include>
		[DefaultValue(false)]
		[Description("Determines whether this notification delivers data with it.")]
		[DisplayName("Has Data")]
		[PropertyBehavior(true)]
		[ThrowsNothing]
		public bool HasData
		{
			// Derived from NotificationType and not stored or serialized. Only Birth and Data
			// notifications report data; every other kind yields false.
			get => (NotificationType == SparkplugNotificationType.Birth) || (NotificationType == SparkplugNotificationType.Data);
		}

		/// <include file='CommonDocumentation.xml' path='CommonDocumentation/Properties/Property'>
		///	<param name="propertyName">IsSynthesized</param>
		/// <param name="propertyDescription">Indicates whether the notification is synthesized.</param>
		/// <param name="defaultValue">False</param>
		/// <param name="runTime"></param>
		/// <param name="designTime">Yes</param>
		/// </include>
		[DefaultValue(false)]
		[Description("Indicates whether the notification is synthesized.")]
		[DisplayName("Is Synthesized")]
		[PropertyBehavior(true)]
		[ThrowsNothing]
		public bool IsSynthesized
		{
			get;
			set;
		}

		/// <include file='CommonDocumentation.xml' path='CommonDocumentation/Properties/Property'>
		///	<param name="propertyName">NotificationType</param>
		/// <param name="propertyDescription">The Sparkplug notification type of this notification.</param>
		/// <param name="defaultValue">SparkplugNotificationType.Data</param>
		/// <param name="runTime"></param>
		/// <param name="designTime">Yes</param>
		/// </include>
		[DefaultValue(SparkplugNotificationType.Data)]
		[Description("The Sparkplug notification type of this notification.")]
		[DisplayName("Notification Type")]
		[PropertyBehavior(true)]
		public SparkplugNotificationType NotificationType
		{
			[ThrowsNothing]
			get => _notificationType;

			[Throws(typeof(InvalidEnumArgumentException))]
			set => _notificationType = value;
		}
		private SparkplugNotificationType _notificationType;

		/// <include file='CommonDocumentation.xml' path='CommonDocumentation/Properties/Property'>
		///	<param name="propertyName">SystemDescriptor</param>
		/// <param name="propertyDescription">The effective Sparkplug system descriptor of the component that generated the notification.</param>
		/// <param name="invalid"><see langword="null"/></param>
		/// <param name="invalidException">ArgumentNullException</param>
		/// <param name="defaultValue">null</param>
		/// <param name="runTime"></param>
		/// <param name="designTime">Yes</param>
		/// </include>
		[Description("The effective Sparkplug system descriptor of the component that generated the notification.")]
		[DisplayName("System Descriptor")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		public SparkplugSystemDescriptor SystemDescriptor
		{
			[ThrowsNothing]
			get => _systemDescriptor;

			[Throws(typeof(ArgumentNullException))]
			set => _systemDescriptor = Always.PassThroughNonNull(value, nameof(value));
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull] private SparkplugSystemDescriptor _systemDescriptor;

		#endregion

		#region Public Instance Methods

		/// <summary>
		/// Returns whether this object is equal to another object.
		/// </summary>
		/// <param name="obj">The other object to compare against.</param>
		/// <returns>True if equal, otherwise false.</returns>
		[MustUseReturnValue]
		[ThrowsNothing]
		public override bool Equals([CanBeNull] object obj)
		{
			// Null is never equal; the same reference is always equal.
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// The runtime types must match exactly, so a derived instance never equals an instance
			// of its base or of a sibling type, even when all the fields match. This keeps
			// equality symmetric.
			if (obj.GetType() != GetType())
				return false;
			// The cast cannot fail after the type check, and obj is non-null, so the protected
			// overload's null check always passes here.
			return Equals((EasySparkplugNotificationEventArgs)obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current <see cref="Object">Object</see>.</returns>
		[ThrowsNothing]
		public override int GetHashCode()
			=>
					(((((((((base.GetHashCode() * 397) ^ _deviceId.GetHashCode()) * 397) ^ _edgeNodeId.GetHashCode()) * 397) ^ _groupId.GetHashCode()) * 397) ^
					_systemDescriptor.GetHashCode()) * 397) ^ unchecked((int)NotificationType);

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A <see cref="String">String</see> describing the notification.</returns>
		[ThrowsNothing]
		public override string ToString()
		{
			// Joins group, edge node and, when present, device, e.g. "G1, N1, D1".
			string addressAsString = string.Join(", ", GetAddressElements());
			// With ComponentTypes Device and NotificationType Data this yields "Device(G1, N1, D1)
			// Data".
			string notificationText = $"{ComponentTypes}({addressAsString}) {NotificationType}";
			string resultText = base.ToString();
			// The base text is appended only when the operation failed, so successful
			// notifications show just the address and kind.
			return Succeeded ? notificationText : notificationText + " " + resultText;
		}

		#endregion

		#region ISerializable Members

		/// <summary>
		/// ISerializable method.
		/// </summary>
		/// <param name="info">The SerializationInfo object to be populated with data.</param>
		/// <param name="context">The StreamingContext containing the source and destination of the serialized stream.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="info"/> is a null reference (<b>Nothing</b> in Visual Basic).
		/// </exception>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Checked before the base writes anything into info.
			Always.RequiresNotNull(info, nameof(info));

			// The base entries are written first; the entries below use property names as keys and
			// must match the reads in the serialization constructor.
			base.GetObjectData(info, context);

			info.AddValue(nameof(ClientId), ClientId);
			info.AddValue(nameof(ComponentTypes), ComponentTypes);
			info.AddValue(nameof(DeviceId), DeviceId);
			info.AddValue(nameof(EdgeNodeId), EdgeNodeId);
			info.AddValue(nameof(GroupId), GroupId);
			info.AddValue(nameof(IsSynthesized), IsSynthesized);
			info.AddValue(nameof(NotificationType), NotificationType);
			info.AddValue(nameof(SystemDescriptor), SystemDescriptor);
		}

		#endregion

		#region IEquatable<EasySparkplugNotificationEventArgs> Members

		/// <summary>
		/// Returns whether this object is equal to another <see cref="EasySparkplugNotificationEventArgs"/>.
		/// </summary>
		/// <param name="other">The other given <see cref="EasySparkplugNotificationEventArgs">OperationEventArgs</see> to compare against.</param>
		/// <exception cref="ArgumentNullException"><paramref name="other"/> is a <see langword="null"/> reference (<c>Nothing</c> in Visual Basic).
		/// </exception>
		/// <returns>True if equal, otherwise false.</returns>
		[Throws(typeof(ArgumentNullException))]
		protected bool Equals([NotNull] EasySparkplugNotificationEventArgs other)
		{
			// Callers coming through Equals(object) have already filtered out null and mismatched
			// types.
			Always.RequiresNotNull(other, nameof(other));

			// GetHashCode combines only the base hash, the device, edge node and group IDs, the
			// descriptor and NotificationType. It leaves out ClientId, ComponentTypes and
			// IsSynthesized. That stays consistent because objects equal here agree on every
			// hashed field. Any field added to the hash must also be compared here.
			return base.Equals(other) &&
					_clientId == other._clientId &&
					_deviceId == other._deviceId &&
					_edgeNodeId == other._edgeNodeId &&
					_groupId == other._groupId &&
					_systemDescriptor.Equals(other._systemDescriptor) &&
					ComponentTypes == other.ComponentTypes &&
					IsSynthesized == other.IsSynthesized &&
					NotificationType == other.NotificationType;
		}

		#endregion

		#region Protected Instance Methods

		/// <summary>
		/// Yields the address parts in order: group, edge node, then device. Derived types may
		/// override this to change the address shown by ToString.
		/// </summary>
		[ItemNotNull]
		[NotNull]
		[ThrowsNothing]
		protected virtual IEnumerable<string> GetAddressElements()
		{
			yield return GroupId;
			yield return EdgeNodeId;
			// HasFlag is true whenever the Device bit is set, including in combinations with other
			// component types. Without it the device ID is omitted even when it is non-empty.
			if (ComponentTypes.HasFlag(SparkplugComponentTypes.Device))
			{
				yield return DeviceId;
			}
		}

		#endregion

		#region Private Void Type Methods

		[ThrowsNothing]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		/// <summary>
		/// Found by name through the System.ComponentModel Reset convention. It resets to
		/// SparkplugSystemDescriptor.Null rather than a null reference, which the setter would
		/// reject.
		/// </summary>
		[ThrowsNothing]
		private void ResetSystemDescriptor()
			=> SystemDescriptor = SparkplugSystemDescriptor.Null;

		[ThrowsNothing]
		private bool ShouldSerializeSystemDescriptor()
			=> SystemDescriptor != SparkplugSystemDescriptor.Null;

		#endregion
	}
}
