using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
#pragma warning disable 1591 // Disable missing XML comment warning
	/// <summary>
	/// Describes where logical names are resolved from, exposed to COM. The Guid and member order
	/// fix the COM binary contract.
	/// </summary>
	[CLSCompliant(false), ComVisible(true)]
	[Guid("6160E016-5591-48AC-8BD1-499459DDE6A4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), MembersFrom(typeof(_Info))]
	[InterfaceKind(ComInterfaceKind.Specific)]
	[Description("Describes how the PubSub logical information should be resolved to physical.")]
	public interface _UAPubSubResolverDescriptor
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
			// DispId 0 makes this the default member for late-bound COM callers. It is backed by
			// object.ToString.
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
		///   Determines whether this PubSub resolver descriptor is a null descriptor.
		/// </summary>
		bool IsNull
		{
			// A null resolver descriptor is a valid instance meaning that no resolver is
			// configured.
			[Description("Determines whether this PubSub resolver descriptor is a null descriptor.")]
			get;
		}

		/// <summary>
		///   Endpoint descriptor of an OPC UA server that contains the publisher information.
		/// </summary>
		[NotNull]
		UAEndpointDescriptor PublisherEndpointDescriptor
		{
			// This is declared NotNull even when ResolverKind selects a file, so the unused source
			// is left empty rather than set to null.
			[Description("Endpoint descriptor of an OPC UA server that contains the publisher information.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Resource descriptor specifying the location of the PubSub configuration file.
		/// </summary>
		[NotNull]
		ResourceDescriptor PublisherFileResourceDescriptor
		{
			[Description("Resource descriptor specifying the location of the PubSub configuration file.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   The type of PubSub resolution to be used.
		/// </summary>
		UAPubSubResolverKind ResolverKind
		{
			// This selects which of the endpoint and file descriptors is used for resolution.
			[Description("The kind of PubSub resolution to be used.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}
	}
#pragma warning restore 1591
}
