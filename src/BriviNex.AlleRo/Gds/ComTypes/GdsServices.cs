using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;

namespace BriviNex.EasyOpc.UA.Gds.ComTypes
{
	#region Interfaces related to UAApplicationRecordDataType

	/// <summary>
	/// Represents a record in the GDS (OPC UA Global Discovery Server).
	/// </summary>
	/// <remarks>
	/// <para>
	/// The single-record manipulation GDS services (e.g.
	/// <see cref="_EasyUAGlobalDiscoveryClient.RegisterApplication"/>,
	/// <see cref="_EasyUAGlobalDiscoveryClient.GetApplication"/>,
	/// <see cref="_EasyUAGlobalDiscoveryClient.UpdateApplication"/>)
	/// use a structure to represent an application record. This is the interface specification for this class.
	/// </para>
	/// </remarks>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("Represents a record in the GDS (OPC UA Global Discovery Server).")]
	[Guid("DC2726E7-1704-45E3-885B-F8F414CD483F")]
	[InterfaceKind(ComInterfaceKind.Object)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(_UAApplicationElement))]
#pragma warning disable IDE1006 // Naming Styles
	public interface _UAApplicationRecordDataType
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
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// A descriptive name for the application (not necessarily unique).
		/// </summary>
		[NotNull]
		string ApplicationName { [Description("A descriptive name for the application (not necessarily unique).")] get; [param: CanBeNull] set; }

		/// <summary>
		/// The type of application.
		/// </summary>
		UAApplicationTypes ApplicationType { [Description("The type of application.")] get; set; }

		/// <summary>
		/// A unique identifier for the application instance.
		/// </summary>
		[NotNull]
		string ApplicationUriString { [Description("A unique identifier for the application instance.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// The URL that can be used to reach the application, using discovery.
		/// </summary>
		[NotNull]
		string DiscoveryUriString { [Description("The URL that can be used to reach the application, using discovery.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// The URLs that can be used to reach the application, using discovery.
		/// </summary>
		[NotNull, ItemNotNull]
		StringCollection DiscoveryUriStrings { [Description("The URLs that can be used to reach the application, using discovery.")] get; set; }

		/// <summary>
		/// A unique identifier for the product.
		/// </summary>
		[NotNull]
		string ProductUriString { [Description("A unique identifier for the product.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// The Server capabilities supported by the Server.
		/// </summary>
		[NotNull, ItemNotNull]
		StringCollection ServerCapabilities { [Description("The Server capabilities supported by the Server.")] get; set; }

		/// <summary>
		/// The set of Server capabilities supported by the Server.
		/// </summary>
		[CanBeNull, ItemNotNull]
		StringSet ServerCapabilitySet { [Description("The set of Server capabilities supported by the Server.")] get; }

		/// <summary>
		/// Converts an application element returned by discovery to an endpoint descriptor.
		/// </summary>
		[Description("Converts an application element returned by discovery to an endpoint descriptor.")]
		[NotNull]
		UAEndpointDescriptor ToUAEndpointDescriptor();

		/// <summary>
		/// The unique identifier assigned by the GDS to the record.
		/// </summary>
		[NotNull]
		UANodeId ApplicationId { [Description("The unique identifier assigned by the GDS to the record.")] get; set; }

	}

	#endregion

	#region Interfaces related to UACertificateGroupElement

	/// <summary>
	/// Represents a certificate group element in the Certificate Management information model.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("Represents a certificate group element in the Certificate Management information model.")]
	[Guid("62DEFC9F-9E02-4C17-9790-3502A45ED5AE")]
	[InterfaceKind(ComInterfaceKind.Object)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(_Info))]
#pragma warning disable IDE1006 // Naming Styles
	public interface _UACertificateGroupElement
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
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// The node Id of the certificate group.
		/// </summary>
		[NotNull]
		UANodeId CertificateGroupId { [Description("The node Id of the certificate group.")] get; set; }

		/// <summary>
		/// A collection of node Ids of certificate types which may be assigned to applications that belong to this
		/// certificate group.
		/// </summary>
		[NotNull, ItemNotNull]
		UANodeIdCollection CertificateTypeIds { [Description("A collection of node Ids of certificate types which may be assigned to applications that belong to this certificate group.")] get; }

		/// <summary>
		/// Determines whether the element represents a built-in certificate group.
		/// </summary>
		bool IsBuiltIn { [Description("Determines whether the element represents a built-in certificate group.")] get; set; }

		/// <summary>
		/// The name of the certificate group.
		/// </summary>
		[NotNull]
		string Name { [Description("The name of the certificate group.")] get; [param: CanBeNull] set; }

	}

	/// <summary>
	/// A collection of OPC-UA certificate groups.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("A collection of OPC-UA certificate groups.")]
	[Guid("73732AA9-0086-4073-8CE4-BE4A590D9F14")]
	[InterfaceKind(ComInterfaceKind.KeyedCollection, AllowWiderInputs = true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[KeyedCollection(typeof(UANodeId), typeof(UACertificateGroupElement))]
#pragma warning disable IDE1006 // Naming Styles
	public interface _UACertificateGroupElementCollection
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
		[ImplementedThrough(typeof(object), nameof(ToString))]
		string DisplayString { [Description("The display string for the current object.")] get; }

		/// <summary>
		/// Gets the element with the specified key.
		/// </summary>
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		UACertificateGroupElement this[[NotNull] object key] { [Description("Gets the element with the specified key.")] get; }

		/// <summary>
		/// Gets the number of elements actually contained in the collection.
		/// </summary>
		int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		[Description("Returns an enumerator that iterates through a collection.")]
		[NotNull]
		IEnumerator GetEnumerator();

		/// <summary>
		/// Adds an object to the end of the collection.
		/// </summary>
		[Description("Adds an object to the end of the collection.")]
		void Add([NotNull] object item);

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		[Description("Removes all elements from the collection.")]
		void Clear();

		/// <summary>
		/// Determines whether the collection contains an element with the specified key.
		/// </summary>
		[Description("Determines whether the collection contains an element with the specified key.")]
		bool Contains([NotNull] object item);

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first occurrence within the entire
		/// collection.
		/// </summary>
		[Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
		int IndexOf([NotNull] object item);

		/// <summary>
		/// Removes the element with the specified key from the keyed collection.
		/// </summary>
		[Description("Removes the element with the specified key from the keyed collection.")]
		bool Remove([NotNull] object key);

		/// <summary>
		/// Removes the element at the specified index of the collection.
		/// </summary>
		[Description("Removes the element at the specified index of the collection.")]
		void RemoveAt(int index);

		/// <summary>
		/// Creates a list from a keyed collection.
		/// </summary>
		[Description("Creates a list from a keyed collection.")]
		[ElementsNotNull]
		[NotNull]
		_ElasticVector ToList();

		/// <summary>
		/// Tries to get an item from the collection using the specified key.
		/// </summary>
		[Description("Tries to get an item from the collection using the specified key.")]
		bool TryGetValue([NotNull] object key, [CanBeNull] out object item);

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();
	}

	#endregion
}
