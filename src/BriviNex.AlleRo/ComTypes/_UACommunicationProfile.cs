/*
 * Declares the COM-visible contract describing how a client talks to an OPC-UA endpoint: message
 * security modes, security policy, data encoding, protocol and transport profile. The same
 * settings are reachable both as separate named properties and as the combined Specifier string.
 * StandardName names a recognized combination. Each writable string property is declared never
 * null when read, yet accepts null when written. As an IUnknown-based interface, its vtable
 * follows declaration order, so members must not be reordered.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.ComTypes
{
	#region Interface _UACommunicationProfile

	/// <summary>
	/// Describes the communication profile of an OPC-UA endpoint.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[Description("Describes the communication profile of an OPC-UA endpoint.")]
	[Guid("6438E3EB-68FD-4867-B306-834433578586")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[InterfaceKind(ComInterfaceKind.Standard)]
	[MembersFrom(typeof(_Parameters))]
	public interface _UACommunicationProfile
	{
		[NotNull]
		[Description("Returns a string that represents the current object.")]
		string ToString();
	
		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);
	
		[Description("Returns a hash code for the current object.")]
		int GetHashCode();
		
		// "For applications using late binding, we recommend that System.Runtime.InteropServices.DispIdAttribute should
		// be explicitly applied to the get and set accessor methods of properties." http://msdn.microsoft.com/en-us/library/dd409393.aspx
		
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
		Type GetType();
	
		[ImplementedThrough(typeof(object), "ToString")]
		[CanBeNull, DispId(0)]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		[NotNull]
		string StandardName
		{
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			[ThrowsNothing]
			get;

			[CanBeNull]
			[Throws(typeof(ArgumentException))]
			set;
		}

		/// <summary>
		/// This is the only enum-typed setting here, and its setter is marked to throw
		/// InvalidEnumArgumentException for an undefined value.
		/// </summary>
		UAMessageSecurityModes MessageSecurityModes
		{
			[Description("Specifies which message security modes are allowed or used.")]
			get;

			[Throws(typeof(InvalidEnumArgumentException))]
			set;
		}

		/// <summary>
		/// ArgumentException is marked on the whole property rather than on the setter alone, and
		/// the setter accepts null even though reading never yields null.
		/// </summary>
		[NotNull]
		[Throws(typeof(ArgumentException))]
		string Specifier
		{
			[Description("Communication profile specifier in string form, <MessageSecurityMode>:<SecurityPolicy>:<DataEncoding>.")]
			get;

			[CanBeNull]
			set;
		}

		[NotNull]
		string DataEncodingName
		{
			[Description("Specifies the name of the data encoding of the endpoint.")]
			get;

			[CanBeNull]
			set;
		}

		/// <summary>
		/// Among the name setters, only this one is marked to throw ArgumentException.
		/// DataEncodingName and ProtocolName carry no such marking.
		/// </summary>
		[NotNull]
		string MessageSecurityModeName
		{
			[Description("Specifies the name of the message security mode of the endpoint.")]
			get;

			[CanBeNull]
			[Throws(typeof(ArgumentException))]
			set;
		}

		[NotNull]
		string ProtocolName
		{
			[Description("Specifies the name of the protocol of the endpoint.")]
			get;

			[CanBeNull]
			set;
		}

		/// <summary>
		/// Security policy and transport profile are each exposed as a display-name and URI-string
		/// pair, and each half has its own setter.
		/// </summary>
		[NotNull]
		string SecurityPolicyDisplayName
		{
			[Description("When not an empty string, specifies the display name of the security policy of the endpoint.")]
			get;

			[CanBeNull]
			set;
		}

		[NotNull]
		string SecurityPolicyUriString
		{
			[Description("When not an empty string, specifies the security policy URI string of the endpoint.")]
			get;

			[CanBeNull]
			set;
		}

		[NotNull]
		string TransportProfileDisplayName
		{
			[Description("When not an empty string, specifies the display name of the transport profile of the endpoint.")]
			get;

			[CanBeNull]
			set;
		}

		[NotNull]
		string TransportProfileUriString
		{
			[Description("When not an empty string, specifies the transport profile string of the endpoint.")]
			get;

			[CanBeNull]
			set;
		}
	}

	#endregion
}
