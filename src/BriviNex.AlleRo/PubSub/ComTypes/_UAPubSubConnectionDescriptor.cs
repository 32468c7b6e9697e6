using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Networking.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
#pragma warning disable 1591 // Disable missing XML comment warning
	/// <summary>
	/// Descriptor for a connection, exposed to COM as an IUnknown-based interface. The Guid fixes
	/// the COM identity, so changing it breaks existing clients. MembersFrom pulls in the base
	/// object descriptor members, which are repeated here because COM interfaces do not inherit
	/// members the way .NET interfaces do. Members are laid out in vtable order, so reordering,
	/// inserting or removing a member breaks binary compatibility with compiled COM clients.
	/// </summary>
	[CLSCompliant(false), ComVisible(true)]
	[Guid("4A0D460D-B71A-4009-9EB7-A081AC6AACEA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), InterfaceKind(ComInterfaceKind.Specific)]
	[MembersFrom(typeof(_UAPubSubObjectDescriptor))]
	[Description("Descriptor for a PubSub connection (using physical parameters, or logical name).")]
	public interface _UAPubSubConnectionDescriptor
	{
		/// <summary>
		///   Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		///   A string that represents the current object.
		/// </returns>
		[NotNull]
		[Description("Returns a string that represents the current object.")]
#pragma warning disable 109
		new string ToString();
#pragma warning restore 109

		/// <summary>
		///   Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <returns>
		///   true if the specified object is equal to the current object; otherwise, false.
		/// </returns>
		[Description("Determines whether the specified object is equal to the current object.")]
		new bool Equals([CanBeNull] object obj);

		/// <summary>
		///   Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		///   A hash code for the current object.
		/// </returns>
		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();

		/// <summary>
		///   Gets the <see cref="System.Type"/> of the current instance.
		/// </summary>
		/// <returns>
		///   The <see cref="System.Type"/> instance that represents the exact runtime type of the current instance.
		/// </returns>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
#pragma warning disable 109
		new Type GetType();
#pragma warning restore 109

		/// <summary>
		///   The display string for the current object.
		/// </summary>
		[CanBeNull]
		[ImplementedThrough(typeof(object), "ToString")]
		[DispId(0)]
		string DisplayString
		{
			// DispId 0 makes this the default member for late-bound clients, so a script that
			// prints the object shows this string. It is implemented through object.ToString, so
			// it must stay consistent with ToString.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		///   Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		///   A new object that is a copy of the current instance.
		/// </returns>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		object Clone();

		/// <summary>
		///   Specifies additional properties for the configured PubSub object.
		/// </summary>
		[NotNull]
		UAKeyValueDictionary CustomPropertyValueDictionary
		{
			[Description("Specifies additional properties for the configured PubSub object.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Determines whether there is a logical name configured.
		/// </summary>
		bool HasName
		{
			// This is true when a logical name is present. Resolution is then possible even if the
			// physical fields are empty.
			[Description("Determines whether there is a logical name in this PubSub object descriptor.")]
			get;
		}

		/// <summary>
		///   Determines whether this object represents a null PubSub object descriptor.
		/// </summary>
		bool IsNull
		{
			// A null descriptor is a valid object that describes nothing. Callers should test this
			// property rather than compare the reference with null.
			[Description("Determines whether this object represents a null PubSub object descriptor.")]
			get;
		}

		/// <summary>
		///   The logical name of the PubSub Object.
		/// </summary>
		[NotNull]
		string Name
		{
			// The getter is declared NotNull while the setter accepts null, so the implementation
			// is expected to normalize null into a non-null value.
			[Description("The logical name of the PubSub object, if available.")]
			get;
			// A null argument is allowed and clears the name.
			[param: CanBeNull]
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Determines whether this PubSub object descriptor is strictly physical with specified transport profile URI string.
		/// </summary>
		[Description("Determines whether this PubSub object descriptor is strictly physical with specified transport profile URI string.")]
		bool IsStrictlyPhysical([CanBeNull] string transportProfileUriString, bool assumeTopicTree);

		/// <summary>
		///   Physicalizes the PubSub object descriptor, by removing the logical information from it.
		/// </summary>
		/// <exception cref="InvalidOperationException">When operation is not supported in certain variant of the Basic Library.</exception>
		[Description("Physicalizes the PubSub object descriptor, by removing the logical information from it.")]
		[Throws(typeof(InvalidOperationException))]
		void Physicalize([CanBeNull] string transportProfileUriString, bool assumeTopicTree, bool force);

		/// <summary>
		///   Determines whether this PubSub object requires a resolution (in order to obtain the necessary physical information) with specified transport profile URI string.
		/// </summary>
		[Description("Determines whether this PubSub object requires a resolution (in order to obtain the necessary physical information) with specified transport profile URI string.")]
		bool RequiresResolution([CanBeNull] string transportProfileUriString, bool assumeTopicTree);

		/// <summary>
		///   Broker specific transport mapping specific parameters (optional).
		/// </summary>
		[CanBeNull]
		UABrokerConnectionTransportParameters BrokerConnectionTransportParameters
		{
			// At most one of the broker, datagram or generic transport parameter objects is
			// expected to matter for a given transport. EffectiveConnectionTransportParameters
			// exposes the one that is actually used.
			[Description("Broker specific transport mapping specific parameters (optional).")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Transport mapping specific parameters (optional).
		/// </summary>
		[CanBeNull]
		_UAConnectionTransportParameters ConnectionTransportParameters
		{
			[Description("Transport mapping specific parameters (optional).")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Datagram specific transport mapping specific parameters (optional).
		/// </summary>
		[CanBeNull]
		UADatagramConnectionTransportParameters DatagramConnectionTransportParameters
		{
			[Description("Datagram specific transport mapping specific parameters (optional).")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   The connection transport parameters that are effectively being used for this descriptor.
		/// </summary>
		[CanBeNull]
		_UAConnectionTransportParameters EffectiveConnectionTransportParameters
		{
			// This is derived rather than stored, so it has no setter. It can be null when no
			// transport parameters apply.
			[Description("The connection transport parameters that are effectively being used for this descriptor.")]
			get;
		}

		/// <summary>
		///   The effective transport profile URI string being used by this PubSub connection descriptor.
		/// </summary>
		[NotNull]
		string EffectiveTransportProfileUriString
		{
			// This is computed from the explicit TransportProfileUriString and from what the
			// network address implies or infers. It is NotNull, so an unknown profile comes back
			// as a non-null value rather than null.
			[Description("The effective transport profile URI string being used by this PubSub connection descriptor.")]
			get;
		}

		/// <summary>
		///     Determines whether the descriptor has a non-null network address specified.
		/// </summary>
		bool HasNetworkAddress
		{
			[Description("Determines whether the descriptor has a non-null network address specified.")]
			get;
		}

		/// <summary>
		///   The transport profile URI string implied by the network address, if achievable.
		/// </summary>
		[NotNull]
		string ImpliedTransportProfileUriString
		{
			// Implied and inferred are two separate derivations from the network address. Both are
			// NotNull, so "not achievable" is reported as a non-null value rather than null.
			[Description("The transport profile URI string implied by the network address, if achievable.")]
			get;
		}

		/// <summary>
		///   The transport profile URI string inferred from the network address, if possible.
		/// </summary>
		[NotNull]
		string InferredTransportProfileUriString
		{
			[Description("The transport profile URI string inferred from the network address, if possible.")]
			get;
		}

		/// <summary>
		///   Contains the network address information for the communication middleware.
		/// </summary>
		[NotNull]
		_NetworkAddress NetworkAddress
		{
			// This is declared NotNull, unlike ResourceAddress, so the two views of the address
			// differ in how they report absence.
			[Description("Contains the network address information for the communication middleware.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Network address information in the form of a resource descriptor (can be represented as URL string).
		/// </summary>
		[CanBeNull]
		// ReSharper disable once ReturnTypeCanBeNotNullable
		ResourceAddress? ResourceAddress
		{
			// This is a nullable value type, so null means that no resource address is set.
			[Description("Network address information in the form of a resource descriptor (can be represented as URL string).")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   The name of the transport profile.
		/// </summary>
		[NotNull]
		string TransportProfileName
		{
			[Description("The name of the transport profile.")]
			get;
			[param: CanBeNull]
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Indicates the transport protocol mapping and the message mapping used.
		/// </summary>
		[NotNull]
		string TransportProfileUriString
		{
			[Description("Indicates the transport protocol mapping and the message mapping used. A URI string.")]
			get;
			// A null argument is allowed. The getter still returns a non-null string.
			[param: CanBeNull]
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Logicalizes the PubSub connection descriptor, by removing the physical information from it.
		/// </summary>
		[Description("Logicalizes the PubSub connection descriptor, by removing the physical information from it.")]
		void Logicalize();

		/// <summary>
		///   Determines whether this connection descriptor requires resolution, using the effective transport profile URI string.
		/// </summary>
		[Description("Determines whether this connection descriptor requires resolution, using the effective transport profile URI string.")]
		bool SelfRequiresResolution(bool assumeTopicTree);

		/// <summary>
		///   Sets the PubSub connection descriptor to use Ethernet packet capture data from a given file.
		/// </summary>
		[Description("Sets the PubSub connection descriptor to use Ethernet packet capture data from a given file.")]
		void UseEthernetCaptureFile([CanBeNull] string captureFileName);

		/// <summary>
		///   Sets the PubSub connection descriptor to use UDP packet capture data from a given file.
		/// </summary>
		[Description("Sets the PubSub connection descriptor to use UDP packet capture data from a given file.")]
		void UseUdpCaptureFile([CanBeNull] string captureFileName);
	}
#pragma warning restore 1591
}
