using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
#if false // the namespace of the older constructor's ToNetworkAddressNotNull; see below
using BriviNex.EasyOpc.UA.Core.Utilities;
#endif
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using Opc.Ua;  // Stack
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
	/// <summary>
	/// Represents a PubSub connection element in the PubSub configuration.
	/// </summary>
	/// <remarks>
	/// For information about the relationship of the PubSub connection to other elements in the OPC UA
	/// Architecture and PubSub configuration, see the summary of the
	/// <see cref="UAPubSubConfigurationDescriptor"/> type.
	/// </remarks>
	/// <seealso cref="UAPubSubConfigurationDescriptor"/>
	[CLSCompliant(true)]
	[ComVisible(true)]

	[Serializable]
	[DisplayName("OPC UA PubSub Connection Element")]
	[BriviNex.BaseLib.Annotations.Designable]
	[Description("Represents a PubSub connection element in the PubSub configuration.")]
	[ComDefaultInterface(typeof(_UAPubSubConnectionElement))]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("BCDB627F-658A-4888-9AC6-5D44D84F7894")]
	public class UAPubSubConnectionElement : UAPubSubComponentElement, _UAPubSubConnectionElement
	{
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public UAPubSubConnectionElement()
		{
		}
		
		/// <summary>
		/// Constructor with a name parameter.
		/// </summary>
		/// <param name="name">
		/// (optional) Name.
		/// </param>
		public UAPubSubConnectionElement([NotNull] string name) : base(name.PassThroughNonNull("name"))
		{
		}
		
		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="pubSubConnectionElement">
		/// The source.
		/// </param>
		public UAPubSubConnectionElement([NotNull] UAPubSubConnectionElement pubSubConnectionElement)
			: base(pubSubConnectionElement.PassThroughNonNull("pubSubConnectionElement"))
		{
			// The network address is cloned so that edits to the copy never reach the source
			// element.
			_networkAddress = pubSubConnectionElement.NetworkAddress.TypedClone();
			// A new publisher id instance is built from the source rather than sharing the same
			// reference.
			_publisherId = new UAPublisherId(pubSubConnectionElement.PublisherId);
			// Transport parameters may be null; the null-conditional keeps a null source as null
			// in the copy instead of throwing.
			TransportParameters = pubSubConnectionElement.TransportParameters?.TypedClone();
			// Strings are immutable, so sharing the reference is enough for an independent copy.
			_transportProfileUriString = pubSubConnectionElement.TransportProfileUriString;
		}
		
		/// <summary>
		/// Conversion constructor.
		/// </summary>
		/// <param name="pubSubComponentElement">
		/// The source.
		/// </param>
		public UAPubSubConnectionElement([NotNull] UAPubSubComponentElement pubSubComponentElement)
			: base(pubSubComponentElement.PassThroughNonNull("pubSubComponentElement"))
		{
		}

#if false // The older form of this constructor; UAPubSubConnectionElementUtilities.CreateFrom builds the element instead, on a base without the matching constructor.
		/// <summary>
		/// Internal constructor.
		/// </summary>
		/// <param name="sdkPubSubConnectionData">
		/// Corresponding SDK type.
		/// </param>
		/// <param name="converter">
		/// UA data types <see cref="UAConverter">converter</see>.
		/// </param>
		/// <param name="sdkNamespaceTable">
		/// SDK namespace table of which this instance will become a part.
		/// </param>
		internal UAPubSubConnectionElement(
			[NotNull] PubSubConnectionDataType sdkPubSubConnectionData,
			[NotNull] UAConverter converter,
			[NotNull] StringTable sdkNamespaceTable
			)
			: base(Check.PassThroughNonNull(sdkPubSubConnectionData, "sdkPubSubConnectionData").Name, Check.PassThroughNonNull(sdkPubSubConnectionData, "sdkPubSubConnectionData").ConnectionProperties, Check.PassThroughNonNull(converter, "converter"), Check.PassThroughNonNull(sdkNamespaceTable, "sdkNamespaceTable"), Check.PassThroughNonNull(sdkPubSubConnectionData, "sdkPubSubConnectionData").Enabled)
		{
			// The address is converted with a variant that never yields null, keeping the non-null
			// rule on the network address field.
			_networkAddress = sdkPubSubConnectionData.Address.ToNetworkAddressNotNull();
			// The publisher id arrives as a raw variant value whose type is checked before use.
			var publisherIdValue = sdkPubSubConnectionData.PublisherId.Value;
			// A value that is not a valid publisher id becomes the Null publisher id instead of
			// failing construction.
			_publisherId = UAPublisherId.IsValidInternalValue(publisherIdValue, true) ? UAPublisherId.FromInternalValue(publisherIdValue, true) : UAPublisherId.Null;
			// Only broker and datagram transport settings are recognized; a missing body or any
			// other settings type leaves the transport parameters null.
			switch (sdkPubSubConnectionData.TransportSettings?.Body)
			{
				case BrokerConnectionTransportDataType sdkBrokerConnectionTransportDataType:
					TransportParameters = new UABrokerConnectionTransportParameters(sdkBrokerConnectionTransportDataType, sdkNamespaceTable);
					break;

				case DatagramConnectionTransportDataType sdkDatagramConnectionTransportDataType:
					TransportParameters = new UADatagramConnectionTransportParameters(sdkDatagramConnectionTransportDataType, sdkNamespaceTable);
					break;
			}

			// The stack may give a null profile URI, while the field must never be null, so null
			// becomes an empty string.
			_transportProfileUriString = sdkPubSubConnectionData.TransportProfileUri ?? string.Empty;
		}
#endif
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
			// An exact type match is required, so an instance never equals an instance of a
			// derived type, keeping equality symmetric.
			if (obj.GetType() != this.GetType())
			{
				return false;
			}
			return Equals((UAPubSubConnectionElement) obj);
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
			// Only the base part, network address and publisher id are hashed; the profile string
			// and transport parameters still take part in equality, so equal objects keep equal
			// hashes. Multiplying by 397 before each XOR keeps the field order significant.
			return (((base.GetHashCode() * 397) ^ _networkAddress.GetHashCode()) * 397) ^ _publisherId.GetHashCode();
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
		public static bool operator ==([CanBeNull] UAPubSubConnectionElement? left, [CanBeNull] UAPubSubConnectionElement? right)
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
		public static bool operator !=([CanBeNull] UAPubSubConnectionElement? left, [CanBeNull] UAPubSubConnectionElement? right)
		{
			return !object.Equals(left, right);
		}
		#endregion


		#region More Conversions
		/// <summary>
		/// Converts to <see cref="UAPubSubConnectionDescriptor"/>.
		/// </summary>
		/// <remarks>
		/// All properties that can be represented in the descriptor get copied. Those that cannot get ignored.
		/// </remarks>
		/// <param name="pubSubConnectionElement">
		/// The element to convert.
		/// </param>
		/// <returns>
		/// The converted instance.
		/// </returns>
		[CanBeNull]
		[ContractAnnotation("null => null; notnull => notnull")]
		public static implicit operator UAPubSubConnectionDescriptor?([CanBeNull] UAPubSubConnectionElement? pubSubConnectionElement)
		{
			// A null element converts to a null descriptor, matching the contract annotation.
			return pubSubConnectionElement?.ToUAPubSubConnectionDescriptor();
		}

		/// <summary>
		/// Converts to a <see cref="UAPubSubConnectionDescriptor"/>.
		/// </summary>
		/// <returns>The result.</returns>
		/// <remarks>
		/// All properties that can be represented in the descriptor get copied. Those that cannot get ignored.
		/// </remarks>
		public UAPubSubConnectionDescriptor ToUAPubSubConnectionDescriptor()
		{
			return new UAPubSubConnectionDescriptor(this);
		}
		#endregion


		#region Implementation of ICloneable
		/// <summary>
		/// Creates a deep copy.
		/// </summary>
		/// <returns>A deep copy of the instance.</returns>
		public override object Clone()
		{
			return DeepClone();
		}
		#endregion


		#region More Conversions
		/// <summary>
		/// Formats the instance value into a string, using the format specification and format provider.
		/// </summary>
		/// <param name="format">
		/// Format specification. Can be empty or one of the uppercase or lowercase characters defined below,
		/// or a clone of such uppercase or lowercase character (that is a character repeated multiple times).
		/// The available format characters are G, C, D and W.
		/// </param>
		/// <param name="formatProvider">The format provider.</param>
		/// <returns>A string representation of the instance value.</returns>
		/// <remarks>
		/// <para>
		/// The function is typically called indirectly, using String.Format method.
		/// </para>
		/// </remarks>
		public override string ToString(string? format, IFormatProvider? formatProvider)
		{
			// The FormattableString cast lets the format provider apply to every interpolated
			// part, not only the base text.
			return ((FormattableString)$"{base.ToString(format, formatProvider)}, {this.NetworkAddress}, PublisherId={this.PublisherId}").ToString(formatProvider);
		}
		#endregion


		#region NetworkAddress
		/// <summary>
		/// Contains the network address information for the communication middleware.
		/// </summary>
		[DisplayName(@"Network Address")]
		[Display(AutoGenerateField = true, ShortName = @"Network Address", Order = 201)]
		[Description(@"Contains the network address information for the communication middleware.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(isEngineOffSemantics: true)]
		public NetworkAddress NetworkAddress
		{
			get => _networkAddress;
			// Null is rejected so the getter can always return an address.
			set => _networkAddress = value.PassThroughNonNull(nameof(value));
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private NetworkAddress _networkAddress = ResourceAddress.Null;

		/// <summary>
		/// Resets the <see cref="NetworkAddress"/> to the default value.
		/// </summary>
		private void ResetNetworkAddress()
		{
			// Assigning through the property keeps the same non-null check as any other set.
			this.NetworkAddress = ResourceAddress.Null;
		}

		/// <summary>
		/// Indicates whether the <see cref="NetworkAddress"/> has a value different from the default one.
		/// </summary>
		/// <returns>True if the value is to be serialized.</returns>
		private bool ShouldSerializeNetworkAddress()
		{
			// Serialization is skipped while the address still equals the null resource address,
			// so only a changed address is written.
			return NetworkAddress != (NetworkAddress)ResourceAddress.Null;
		}
		#endregion


		#region PublisherId
		/// <summary>
		/// A unique identifier for a publisher within a message oriented middleware.
		/// </summary>
		[DisplayName(@"Publisher Id")]
		[Display(AutoGenerateField = true, ShortName = @"Publisher Id", Order = 202)]
		[Description(@"A unique identifier for a publisher within a message oriented middleware.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(isEngineOffSemantics: true)]
		public UAPublisherId PublisherId
		{
			get => _publisherId;
			// Null is rejected; an absent publisher id is represented by UAPublisherId.Null
			// instead.
			set => _publisherId = value.PassThroughNonNull(nameof(value));
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private UAPublisherId _publisherId = UAPublisherId.Null;

		/// <summary>
		/// Resets the <see cref="PublisherId"/> to the default value (Null).
		/// </summary>
		private void ResetPublisherId()
		{
			this.PublisherId = UAPublisherId.Null;
		}

		/// <summary>
		/// Indicates whether the <see cref="PublisherId"/> has a value different from the default one.
		/// </summary>
		/// <returns>True if the value is to be serialized.</returns>
		private bool ShouldSerializePublisherId()
		{
			// Only a publisher id other than the Null value gets serialized.
			return !PublisherId.IsNull;
		}
		#endregion


		#region TransportParameters
		/// <summary>
		/// Transport mapping specific PubSub connection parameters.
		/// </summary>
		[DisplayName(@"Transport Parameters")]
		[Display(AutoGenerateField = true, ShortName = @"Transport Parameters", Order = 205)]
		[Description(@"Transport mapping specific PubSub connection parameters.")]
		[DefaultValue(null)]
		[PropertyBehavior(isEngineOffSemantics: true)]
		[CanBeNull]
		public UAConnectionTransportParameters? TransportParameters { get; set; }
		#endregion


		#region TransportProfileUri
		/// <summary>
		/// Indicates the transport protocol mapping and the message mapping used. A URI string.
		/// </summary>
		[DisplayName(@"Transport Profile URI")]
		[Display(AutoGenerateField = true, ShortName = @"Transport Profile URI", Order = 203)]
		[Description(@"Indicates the transport protocol mapping and the message mapping used. A URI string.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ColumnDisplay(Categorized = true)]
		[PropertyBehavior(isEngineOffSemantics: false)]
		[CanBeNull]
		public Uri? TransportProfileUri
		{
			// The URI is rebuilt from the stored string on each read; SafeCreate is used so a
			// string that is not a valid URI does not make the getter throw.
			get => UriUtilities.SafeCreate(_transportProfileUriString);
			set
			{
				// Assigning null is ignored and leaves the stored string unchanged; clearing goes
				// through the string property or the reset method.
				if (value is not null) 
					_transportProfileUriString = value.OriginalString;
			}
		}

		/// <summary>
		/// Resets the <see cref="TransportProfileUri"/> to the default value.
		/// </summary>
		private void ResetTransportProfileUri()
		{
			// The URI property has no field of its own, so resetting it clears the string it is
			// read from.
			this.TransportProfileUriString = "";
		}

		/// <summary>
		/// Indicates whether the <see cref="TransportProfileUri"/> has a value different from the default one.
		/// </summary>
		/// <returns>True if the value is to be serialized.</returns>
		private bool ShouldSerializeTransportProfileUri()
		{
			// The URI is serialized only when the underlying string is non-empty; the string
			// property itself is hidden from designer serialization on the URI side.
			return !string.IsNullOrEmpty(TransportProfileUriString);
		}
		#endregion


		#region TransportProfileUriString
		/// <summary>
		/// Indicates the transport protocol mapping and the message mapping used. A URI string.
		/// </summary>
		[DisplayName(@"Transport Profile URI String")]
		[Display(AutoGenerateField = false, ShortName = @"Transport Profile URI String", Order = 204)]
		[Description(@"Indicates the transport protocol mapping and the message mapping used. A URI string.")]
		[DefaultValue("")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(isEngineOffSemantics: true)]
		public string TransportProfileUriString
		{
			get => _transportProfileUriString;
			// Null is rejected; the empty string stands for no profile.
			set => _transportProfileUriString = value.PassThroughNonNull(nameof(value));
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private string _transportProfileUriString = string.Empty;
		#endregion


		#region ComTypes._UAPubSubConnectionElement interface implementation
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAPubSubConnectionElement.DisplayString => this.ToString();
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAPubSubConnectionElement.Name
		{
			get => this.Name;
			// Callers through the COM interface may pass null, which becomes an empty name instead
			// of an exception.
			set => this.Name = value ?? "";
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		BriviNex.BaseLib.Networking.ComTypes._NetworkAddress _UAPubSubConnectionElement.NetworkAddress
		{
			get => this.NetworkAddress;
			// The COM interface type is cast back to the concrete network address; a value of
			// another implementing type will throw on the cast.
			set => this.NetworkAddress = (NetworkAddress) value.PassThroughNonNull(nameof(value));
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		ComTypes._UAConnectionTransportParameters? _UAPubSubConnectionElement.TransportParameters
		{
			get => this.TransportParameters;
			set => this.TransportParameters = (UAConnectionTransportParameters?) value;
		}
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _UAPubSubConnectionElement.TransportProfileUriString
		{
			get => this.TransportProfileUriString;
			// A null string from the COM side becomes empty, since the property rejects null.
			set => this.TransportProfileUriString = value ?? "";
		}
		/// <summary>
		/// This implements the COM GetType by returning the runtime type.
		/// </summary>
		Type _UAPubSubConnectionElement.GetType() => base.GetType();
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
		protected bool Equals([NotNull] UAPubSubConnectionElement other)
		{
			other.RequiresNotNull(nameof(other));

			// All five fields take part, including transport parameters compared by their own
			// Equals with null allowed on both sides.
			return base.Equals(other)
				&& _networkAddress.Equals(other._networkAddress)
				&& _publisherId.Equals(other._publisherId)
				&& string.Equals(_transportProfileUriString, other._transportProfileUriString)
				&& Equals(this.TransportParameters, other.TransportParameters)
				;
		}

		/// <summary>
		/// Creates a deep copy.
		/// </summary>
		/// <returns>A deep copy of the instance.</returns>
		[NotNull]
		private UAPubSubConnectionElement DeepClone()
		{
			// Cloning goes through the copy constructor, so a clone copies exactly what that
			// constructor copies.
			return new UAPubSubConnectionElement(this);
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}
		#endregion
	}
}
