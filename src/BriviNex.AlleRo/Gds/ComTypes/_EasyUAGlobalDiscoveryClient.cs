using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Gds.ComTypes
{
	/// <summary>
	/// A specialized OPC UA client object for global discovery.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This is the interface specification for the specialized client in COM. Its members include those of
	/// <see cref="_EasyUASpecializedClient"/>.
	/// </para>
	/// </remarks>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("A specialized OPC UA client object for global discovery.")]
	[Guid("9832BE91-FBD4-40A5-99DF-7BE9222E9A80")]
	[InterfaceKind(ComInterfaceKind.Object)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(_EasyUASpecializedClient))]
#pragma warning disable IDE1006 // Naming Styles
	public interface _EasyUAGlobalDiscoveryClient
#pragma warning restore IDE1006 // Naming Styles
	{
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[NotNull]
		[Description("Returns a string that represents the current object.")]
		new string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		new bool Equals([CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();


		/// <summary>
		/// Gets the <see cref="System.Type"/> of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
		new Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[CanBeNull]
		[DispId(0)]
		[ImplementedThrough(typeof(object), nameof(ToString))]
		string DisplayString { [Description("The display string for the current object.")] get; }

		/// <summary>
		/// Can be used to distinguish otherwise equal widgets.
		/// </summary>
		[NotNull]
		string CustomReference { [Description("Can be used to distinguish otherwise equal widgets.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// Gets the service object of the specified type.
		/// </summary>
		/// <param name="serviceType">The type of the service object to get.</param>
		[CanBeNull]
		[Description("Gets the service object of the specified type.")]
		[Throws(typeof(ArgumentNullException))]
		object GetService([NotNull] Type serviceType);

		/// <summary>
		/// Gets the service object of the specified type, given by type name.
		/// </summary>
		/// <param name="serviceTypeName">The name of the type of the service object to get.</param>
		[CanBeNull]
		[Description("Gets the service object of the specified type, given by type name.")]
		object GetServiceByName([CanBeNull] string serviceTypeName);

		/// <summary>
		/// Determines whether this instance has the same value as a given other instance.
		/// </summary>
		/// <param name="other">The other instance.</param>
		[Description("Determines whether this instance has the same value as a given other instance.")]
		bool ValueEquals([CanBeNull] object other);

		/// <summary>
		/// The selector of the client object that is used for the specialized client operations.
		/// </summary>
		[CanBeNull]
		EasyUAClientSelector ClientSelector
		{
			// The getter is declared to throw nothing, and the CanBeNull on the property covers
			// what it returns, so a caller reading the selector must be ready for null instead of
			// catching an exception. The description is attached to the getter here, as on the
			// other properties in these interfaces, rather than to the property as a whole.
			[Description("The selector of the client object that is used for the specialized client operations.")]
			[ThrowsNothing]
			get;
			// Unlike the getter, the setter is declared to raise ArgumentNullException, so null is
			// not an accepted value on assignment even though a read may yield null. A null read
			// from the getter therefore cannot simply be written back. Only a non-null selector
			// can replace the one used for the specialized client operations. The two accessors
			// carry different contracts, so keep their annotations separate when editing either
			// one.
			[Throws(typeof(ArgumentNullException))]
			set;
		}

		/// <summary>
		/// Determines whether this specialized client has been derived from an OPC UA client object.
		/// </summary>
		bool IsDerived { [Description("Determines whether this specialized client has been derived from an OPC UA client object.")] get; }

		/// <summary>
		/// Returns the client object upon which this specialized client is built.
		/// </summary>
		[Description("Returns the client object upon which this specialized client is built.")]
		[NotNull]
		[Throws(typeof(NotSupportedException))]
		_EasyUAClient AsClient();

		/// <summary>
		/// Finds the application records for an OPC UA application known to the GDS.
		/// </summary>
		/// <param name="gdsEndpointDescriptor">Endpoint descriptor of the GDS.</param>
		/// <param name="applicationUriString">The application URI string.</param>
		[Description("Finds the application records for an OPC UA application known to the GDS.")]
		[ItemNotNull]
		[NotNull]
		object[] FindApplications([NotNull] object gdsEndpointDescriptor, [CanBeNull] string applicationUriString);

		/// <summary>
		/// Gets a specific application record for an OPC UA application known to GDS.
		/// </summary>
		/// <param name="gdsEndpointDescriptor">Endpoint descriptor of the GDS.</param>
		/// <param name="applicationId">The identifier assigned by the GDS to the application record.</param>
		[Description("Gets a specific application record for an OPC UA application known to GDS.")]
		[NotNull]
		UAApplicationRecordDataType GetApplication([NotNull] object gdsEndpointDescriptor, [NotNull] object applicationId);

		/// <summary>
		/// Finds client or server applications that meet the specified filters.
		/// </summary>
		/// <param name="gdsEndpointDescriptor">Endpoint descriptor of the GDS.</param>
		/// <param name="startingRecordId">The identifier of the record to start with.</param>
		/// <param name="maximumRecordsToReturn">The maximum number of records to return.</param>
		/// <param name="applicationName">The application name filter.</param>
		/// <param name="applicationUriString">The application URI string filter.</param>
		/// <param name="applicationTypes">The application types filter.</param>
		/// <param name="productUriString">The product URI string filter.</param>
		/// <param name="serverCapabilities">The server capabilities filter.</param>
		/// <param name="lastCounterResetTime">Receives the time of the last counter reset.</param>
		/// <param name="nextRecordId">Receives the identifier of the next record.</param>
		/// <param name="applications">Receives the applications found.</param>
		[Description("Finds client or server applications that meet the specified filters.")]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(UAException))]
		void QueryApplications(
			[NotNull] object gdsEndpointDescriptor,
			int startingRecordId,
			int maximumRecordsToReturn,
			[CanBeNull] string applicationName,
			[CanBeNull] string applicationUriString,
			UAApplicationTypes applicationTypes,
			[CanBeNull] string productUriString,
			[NotNull] object serverCapabilities,
			out DateTime lastCounterResetTime,
			out int nextRecordId,
			[NotNull] out object applications);

		/// <summary>
		/// (Depreciated) Finds server applications that meet the specified filters.
		/// </summary>
		/// <param name="gdsEndpointDescriptor">Endpoint descriptor of the GDS.</param>
		/// <param name="startingRecordId">The identifier of the record to start with.</param>
		/// <param name="maximumRecordsToReturn">The maximum number of records to return.</param>
		/// <param name="applicationName">The application name filter.</param>
		/// <param name="applicationUriString">The application URI string filter.</param>
		/// <param name="productUriString">The product URI string filter.</param>
		/// <param name="serverCapabilities">The server capabilities filter.</param>
		/// <param name="lastCounterResetTime">Receives the time of the last counter reset.</param>
		/// <param name="serverOnNetworkArray">Receives the servers found.</param>
		[Description("(Depreciated) Finds server applications that meet the specified filters.")]
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(UAException))]
		void QueryServers(
			[NotNull] object gdsEndpointDescriptor,
			int startingRecordId,
			int maximumRecordsToReturn,
			[CanBeNull] string applicationName,
			[CanBeNull] string applicationUriString,
			[CanBeNull] string productUriString,
			[NotNull] object serverCapabilities,
			out DateTime lastCounterResetTime,
			[NotNull] out object serverOnNetworkArray);

		/// <summary>
		/// Registers a new application instance with a Global Directory Server.
		/// </summary>
		/// <param name="gdsEndpointDescriptor">Endpoint descriptor of the GDS.</param>
		/// <param name="applicationRecord">The application record to register.</param>
		[Description("Registers a new application instance with a Global Directory Server.")]
		[NotNull]
		UANodeId RegisterApplication([NotNull] object gdsEndpointDescriptor, [NotNull] object applicationRecord);

		/// <summary>
		/// Removes an application from a Global Discovery Server.
		/// </summary>
		/// <param name="gdsEndpointDescriptor">Endpoint descriptor of the GDS.</param>
		/// <param name="applicationId">The identifier assigned by the GDS to the application record.</param>
		[Description("Removes an application from a Global Discovery Server.")]
		void UnregisterApplication([NotNull] object gdsEndpointDescriptor, [NotNull] object applicationId);

		/// <summary>
		/// Updates an existing application in a Global Discovery Server.
		/// </summary>
		/// <param name="gdsEndpointDescriptor">Endpoint descriptor of the GDS.</param>
		/// <param name="applicationRecord">The updated application record.</param>
		[Description("Updates an existing application in a Global Discovery Server.")]
		void UpdateApplication([NotNull] object gdsEndpointDescriptor, [NotNull] object applicationRecord);
	}
}
