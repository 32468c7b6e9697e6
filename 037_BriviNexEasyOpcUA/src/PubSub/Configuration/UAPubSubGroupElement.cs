using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BriviNex.EasyOpc.UA.Toolkit;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using Opc.Ua;  // Stack
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
	/// <summary>
	/// Represents a PubSub group element in the PubSub configuration.
	/// </summary>
	/// <remarks>
	/// For information about the relationship of the PubSub group to other elements in the OPC UA
	/// Architecture and PubSub configuration, see the summary of the
	/// <see cref="UAPubSubConfigurationDescriptor"/> type.
	/// </remarks>
	/// <seealso cref="UAPubSubConfigurationDescriptor"/>
	[CLSCompliant(true)]
	[ComVisible(false)]

	[Serializable]
	[DisplayName("OPC UA PubSub Group Element")]
	[BriviNex.BaseLib.Annotations.Designable]
	[Description("Represents a PubSub group element in the PubSub configuration.")]
	[ComDefaultInterface(typeof(_UAPubSubGroupElement))]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("E37C035E-1726-442C-9AEA-AAD44CDA06A6")]
    public class UAPubSubGroupElement : UAPubSubComponentElement, _UAPubSubGroupElement
    {
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		internal UAPubSubGroupElement()
		{
		}

		/// <summary>
		/// Constructor with a name parameter.
		/// </summary>
		/// <param name="name">
		/// (optional) Name.
		/// </param>
		internal UAPubSubGroupElement([NotNull] string name) : base(Check.PassThroughNonNull(name, "name"))
		{
		}

		/// <summary>
		/// Internal constructor.
		/// </summary>
		/// <param name="sdkPubSubGroupDataType">
		/// Corresponding SDK type.
		/// </param>
		/// <param name="converter">
		/// UA data types <see cref="UAConverter">converter</see>.
		/// </param>
		/// <param name="sdkNamespaceTable">
		/// SDK namespace table of which this instance will become a part.
		/// </param>
		internal UAPubSubGroupElement(
			[NotNull] PubSubGroupDataType sdkPubSubGroupDataType,
			[NotNull] UAConverter converter,
			[NotNull] StringTable sdkNamespaceTable
			)
			: base(
				Check.PassThroughNonNull(sdkPubSubGroupDataType, "sdkPubSubGroupDataType").Name,
				Check.PassThroughNonNull(sdkPubSubGroupDataType, "sdkPubSubGroupDataType").GroupProperties,
				Check.PassThroughNonNull(converter, "converter"), Check.PassThroughNonNull(sdkNamespaceTable, "sdkNamespaceTable"),
				Check.PassThroughNonNull(sdkPubSubGroupDataType, "sdkPubSubGroupDataType").Enabled
				)
		{
			// The stack's security mode is translated to this library's enum before the setter
			// checks it.
			SecurityMode = UAMessageSecurityModesUtilities.FromSdkMessageSecurityMode(sdkPubSubGroupDataType.SecurityMode);
			// A null security group id from the stack becomes empty, keeping the field non-null.
			_securityGroupId = sdkPubSubGroupDataType.SecurityGroupId ?? string.Empty;
			// When the stack gives no key services, the field keeps its empty collection.
			if (sdkPubSubGroupDataType.SecurityKeyServices != null)
			{
				_securityKeyServices = UADiscoverySession.MakeDiscoveryElementCollection(sdkPubSubGroupDataType.SecurityKeyServices);
			}
			// The stack's unsigned size always falls within the 0 to 4294967295 range, so the
			// field is assigned directly without the setter's check.
			_maximumNetworkMessageSize = sdkPubSubGroupDataType.MaxNetworkMessageSize;
		}
		#endregion

		#region More Constructors
		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="pubSubGroupElement">
		/// The source.
		/// </param>
		internal UAPubSubGroupElement([NotNull] UAPubSubGroupElement pubSubGroupElement)
			: this((UAPubSubComponentElement)Check.PassThroughNonNull(pubSubGroupElement, "pubSubGroupElement"))
		{
			// The conversion constructor copies only the base part, so group-specific fields are
			// copied here after it.
			this.MaximumNetworkMessageSize = pubSubGroupElement.MaximumNetworkMessageSize;
			// Each key service element is copied so the new collection shares no elements with the
			// source.
			pubSubGroupElement.SecurityKeyServices.ForAll((UADiscoveryElement element) =>
			{
				_securityKeyServices.Add(new UADiscoveryElement(element));
			});
			_securityGroupId = pubSubGroupElement.SecurityGroupId;
			// The setter checks the mode again; a source holding a valid mode always passes.
			this.SecurityMode = pubSubGroupElement.SecurityMode;
		}
		
		/// <summary>
		/// Conversion constructor.
		/// </summary>
		/// <param name="pubSubComponentElement">
		/// The source.
		/// </param>
		internal UAPubSubGroupElement([NotNull] UAPubSubComponentElement pubSubComponentElement)
			: base(Check.PassThroughNonNull(pubSubComponentElement, "pubSubComponentElement"))
		{
		}
		#endregion


		#region Object Comparison
		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <param name="left">
		/// Left operand
		/// </param>
		/// <param name="right"></param>
		/// <returns>
		/// Result.
		/// </returns>
		public static bool operator ==([CanBeNull] UAPubSubGroupElement? left, [CanBeNull] UAPubSubGroupElement? right)
		{
			// Static object.Equals handles null on either side, then calls the overridden Equals.
			return object.Equals(left, right);
		}
		/// <summary>
		/// Inequality operator.
		/// </summary>
		/// <param name="left">
		/// Left operand
		/// </param>
		/// <param name="right"></param>
		/// <returns>
		/// Result.
		/// </returns>
		public static bool operator !=([CanBeNull] UAPubSubGroupElement? left, [CanBeNull] UAPubSubGroupElement? right)
		{
			return !object.Equals(left, right);
		}
		#endregion


		#region MaximumNetworkMessageSize

		/// <summary>
		/// Indicates the maximum size in bytes for network messages created by the writer group.
		/// </summary>
		[DefaultValue(0L)]
		[DisplayName(@"Maximum Network Message Size")]
		[Display(AutoGenerateField = true, ShortName = @"Maximum Network Message Size", Order = 204)]
		[Description(@"Indicates the maximum size in bytes for network messages created by the writer group.")]
		[ColumnDisplay(MaximumWidth = 10)]
		[ValueLimits(0L, 4294967295L)]
		[PropertyBehavior(isEngineOffSemantics: true)]
		public long MaximumNetworkMessageSize
		{
			get => _maximumNetworkMessageSize;
			[Throws(typeof(ArgumentOutOfRangeException))]
			set
			{
				// The range matches an unsigned 32-bit value; for example 4294967296 throws, while
				// 0 and 4294967295 are accepted.
				Always.Requires<ArgumentOutOfRangeException>((0 <= value) && (value <= 4294967295), nameof(value));
				_maximumNetworkMessageSize = value;
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _maximumNetworkMessageSize;

		/// <summary>
		/// Indicates the maximum size in bytes for network messages, as 32-bit signed integer.
		/// </summary>
		[DefaultValue(0)]
		[DisplayName(@"Maximum Network Message Size Int32")]
		[Display(AutoGenerateField = false, ShortName = @"Maximum Network Message Size Int32", Order = 205)]
		[Description(@"Indicates the maximum size in bytes for network messages, as 32-bit signed integer.")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[ColumnDisplay(MaximumWidth = 10, RefinementRank = 2)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ValueLimits(0, 2147483647)]
		[PropertyBehavior(isEngineOffSemantics: true)]
		[XmlIgnore]
		public int MaximumNetworkMessageSizeInt32
		{
			get
			{
				// Values above 2147483647 cannot be shown as a 32-bit signed integer, so reading
				// throws instead of wrapping to a negative number.
				if (MaximumNetworkMessageSize > int.MaxValue)
				{
					throw (new OverflowException()).SetErrorId("BriviNex.{2AED3E95}");
				}
				return (int) _maximumNetworkMessageSize;
			}
			[Throws(typeof(ArgumentOutOfRangeException))]
			set
			{
				// Negative values are rejected; every non-negative int fits the long range, so the
				// long setter accepts it.
				Always.Requires<ArgumentOutOfRangeException>((0 <= value), nameof(value));
				
				this.MaximumNetworkMessageSize = value;
			}
		}
		#endregion
		
		
		#region SecurityGroupId

		/// <summary>
		/// The identifier for a security group in the security key server (SKS).
		/// </summary>
		/// <seealso cref="SecurityKeyServices"/>
		[DefaultValue("")]
		[DisplayName(@"Security Group Id")]
		[Display(AutoGenerateField = true, ShortName = @"Security Group Id", Order = 203)]
		[Description(@"The identifier for a security group in the security key server (SKS).")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(isEngineOffSemantics: true)]
		public string SecurityGroupId
		{
			get => _securityGroupId;
			// Null is rejected; an empty string means no security group.
			set => _securityGroupId = value.PassThroughNonNull(nameof(value));
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _securityGroupId = string.Empty;
		#endregion
		
		
		#region SecurityKeyServices

		/// <summary>
		/// Defines one or more security key servers (SKS) that manage the security keys for the security
		/// group assigned to the PubSub group.
		/// </summary>
		[DisplayName(@"Security Key Services")]
		[Display(AutoGenerateField = false, ShortName = @"Security Key Services", Order = 202)]
		[Description(@"Defines one or more security key servers (SKS) that manage the security keys for the security group assigned to the PubSub group.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(isEngineOffSemantics: true)]
		public UADiscoveryElementCollection SecurityKeyServices
		{
			get => _securityKeyServices;
			// Both the collection and each of its items must be non-null.
			set => _securityKeyServices = value.PassThroughAllNonNull(nameof(value));
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[ItemNotNull]
		private UADiscoveryElementCollection _securityKeyServices = new UADiscoveryElementCollection();

		/// <summary>
		/// Resets the <see cref="SecurityKeyServices"/> to the default value (empty list).
		/// </summary>
		private void ResetSecurityKeyServices()
		{
			// The collection is cleared in place rather than replaced, so any caller holding it
			// sees it emptied.
			this.SecurityKeyServices.Clear();
		}

		/// <summary>
		/// Indicates whether the <see cref="SecurityKeyServices"/> has a value different from the default one.
		/// </summary>
		/// <returns>True if the value is to be serialized.</returns>
		private bool ShouldSerializeSecurityKeyServices()
		{
			// An empty collection is the default and is not serialized.
			return SecurityKeyServices.Count > 0;
		}
		#endregion


		#region SecurityMode

		/// <summary>
		/// Indicates the level of security applied to the network messages published by a writer group or
		/// received by a reader group.
		/// </summary>
		[DefaultValue(UAMessageSecurityModes.None)]
		[DisplayName(@"Security Mode")]
		[Display(AutoGenerateField = true, ShortName = @"Security Mode", Order = 201)]
		[Description(@"Indicates the level of security applied to the network messages published by a writer group or received by a reader group.")]
		[PropertyBehavior(isEngineOffSemantics: true)]
		public UAMessageSecurityModes SecurityMode
		{
			get => _securityMode;
			set
			{
				// Only a single precise mode or None is accepted; a value combining several flags
				// is rejected.
				Always.Requires(value.ArePrecise() || value == UAMessageSecurityModes.None, nameof(value));
				_securityMode = value;
			}
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UAMessageSecurityModes _securityMode;
		#endregion


		#region Object Equality
		/// <summary>
		/// Equals.
		/// </summary>
		/// <param name="obj">
		/// Comparand
		/// </param>
		/// <returns>
		/// Result.
		/// </returns>
		public override bool Equals(object? obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// An exact type match is required, so equality stays symmetric across derived types.
			if (obj.GetType() != this.GetType())
			{
				return false;
			}
			return Equals((UAPubSubGroupElement) obj);
		}

		/// <summary>
		/// Retrieves the hash code for this instance.
		/// </summary>
		/// <returns>The hash code.</returns>
		/// <remarks>
		/// Two objects that are considered equal (via <see cref="Equals(object)"/> method)
		/// return the same hash code.
		/// Any change to the difference-determining properties of the instance, syntactically disallowing
		/// it to equal to its original value, should lead to a change of the hash code.
		/// </remarks>
		public override int GetHashCode()
		{
			// Message size and key services are left out of the hash but are in equality, so equal
			// objects still hash alike; the SecurityMode cast to int adds the enum value into the
			// hash.
			return ((base.GetHashCode() * 397) ^ _securityGroupId.GetHashCode()) * 397 ^ (int) this.SecurityMode;
		}
		#endregion


		#region More Conversions
		/// <summary>
		/// Formats the instance value into a string, using the format specification and format provider.
		/// </summary>
		/// <param name="format">
		/// Format specification. Can be empty or one of the uppercase or lowercase characters defined below,
		/// or a clone of such uppercase or lowercase character (that is a character repeated multiple times).
		/// The available format characters are G.
		/// </param>
		/// <param name="formatProvider">
		/// The format provider.
		/// </param>
		/// <returns>
		/// A string representation of the instance value.
		/// </returns>
		/// <remarks>
		/// The function is typically called indirectly, using <c>String.Format</c> method.
		/// </remarks>
		public override string ToString(string? format, IFormatProvider? formatProvider)
		{
			// Only the base text and the security mode are shown; other group fields are not in
			// the display string.
			return ((FormattableString)$"{base.ToString(format, formatProvider)}, SecurityMode={this.SecurityMode}").ToString(formatProvider);
		}
		#endregion


		#region ComTypes._UAPubSubGroupElement interface implementation
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAPubSubGroupElement.DisplayString => this.ToString();
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAPubSubGroupElement.Name
		{
			get => this.Name;
			set => this.Name = value ?? "";
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAPubSubGroupElement.SecurityGroupId
		{
			get => this.SecurityGroupId;
			// A null string from the COM side becomes empty, since the property rejects null.
			set => this.SecurityGroupId = value ?? "";
		}
		Type _UAPubSubGroupElement.GetType() => base.GetType();
		#endregion


		#region Non-public Implementation
		/// <summary>
		/// Equals.
		/// </summary>
		/// <param name="other">
		/// Comparand - another instance of this type.
		/// </param>
		/// <returns>
		/// Result.
		/// </returns>
		protected bool Equals([NotNull] UAPubSubGroupElement other)
		{
			other.RequiresNotNull(nameof(other));

			return base.Equals(other)
				&& _maximumNetworkMessageSize == other._maximumNetworkMessageSize
				&& string.Equals(_securityGroupId, other._securityGroupId)
				&& _securityKeyServices.SequenceEqual(other._securityKeyServices)
				&& SecurityMode == other.SecurityMode
				;
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}
		#endregion
	}
}
