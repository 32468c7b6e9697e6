using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Security;
using BriviNex.EasyOpc.UA.Administration;

#pragma warning disable 618
namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
	// ------------------------------------------------------------------------
	// _UAClientServerApplicationParameters
	// ------------------------------------------------------------------------

	/// <summary>COM visible interface for the <see cref="T:BriviNex.EasyOpc.UA.Engine.ClientServerApplicationParameters" />
	/// class.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("Contains parameters that define the OPC UA client/server application and its behavior.")]
	[Guid("4EBB9E50-E292-4D01-A182-8345BC293D21")]
	[InterfaceKind(ComInterfaceKind.FriendlyName)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(_Parameters))]
	public interface _UAClientServerApplicationParameters
	{

		// Base members

		/// <summary>
		/// <seealso cref="M:System.Object.ToString" />
		/// </summary>
		[Description("Returns a string that represents the current object.")]
		[NotNull]
		string ToString();

		/// <summary>
		/// <seealso cref="M:System.Object.Equals(System.Object)" />
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);

		/// <summary>
		/// <seealso cref="M:System.Object.GetHashCode" />
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		int GetHashCode();

		/// <summary>
		/// <seealso cref="M:System.Object.GetType" />
		/// </summary>
		[Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
		[CanBeNull]
		Type GetType();

		/// <summary>
		/// Display string
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		[ImplementedThrough(typeof(Object), nameof(ToString))]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Clones the current object.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		// Class properties

		/// <summary>
		/// Standard name assigned to the current parameter combination.
		/// Writing may throw ArgumentException.
		/// </summary>
		[NotNull]
		string StandardName
		{
			[Description(
				"A symbolic name of the current parameter combination if it has a standard name. Empty otherwise."
				)]
			[ThrowsNothing]
			get;

			[CanBeNull]
			[Throws(typeof(ArgumentException))]
			set;
		}

		// Object properties

		/// <summary>
		/// Determines whether alternative endpoints will be generated with the host expanded to FQDNs.
		/// </summary>
		[ThrowsNothing]
		bool AllowHostExpansionToFqdn
		{
			[Description("Determines whether alternative endpoints will be generated with the host expanded to FQDNs.")]
			get;

			set;
		}

		/// <summary>
		/// Determines whether alternative endpoints will be generated with the host expanded to IP addresses.
		/// </summary>
		[ThrowsNothing]
		bool AllowHostExpansionToIPAddress
		{
			[Description("Determines whether alternative endpoints will be generated with the host expanded to IP addresses.")]
			get;

			set;
		}

		/// <summary>
		/// The OPC UA application manifest, i.e. the application registration information together with data related
		/// to PKI administration, such as paths to the certificate stores used.
		/// Writing an <c>null</c> value throws an <see cref="T:System.ArgumentNullException" />.
		/// </summary>
		[NotNull]
		UAApplicationManifest ApplicationManifest
		{
			[Description(
				"The OPC UA application manifest, i.e. the application registration information together with data related to PKI administration, such as paths to the certificate stores used."
				)]
			get;

			[Throws(typeof(ArgumentNullException))]
			set;
		}

		/// <summary>
		/// Specifies the application URI template string, which is used unless the application URI string is given
		/// in the application manifest.
		/// Getting a value will never return <c>null</c> (empty string is returned instead).
		/// </summary>
		[NotNull]
		string ApplicationUriTemplateString
		{
			[Description(
				"Specifies the application URI template string, which is used unless the application URI string is given in the application manifest."
				)]
			get;

			[CanBeNull]
			set;
		}

		/// <summary>
		/// Determines whether the application will automatically generate its instance certificate when not present.
		/// </summary>
		bool AutoGenerateInstanceCertificate
		{
			[Description("Determines whether the application will automatically generate its instance certificate when not present.")]
			get;

			set;
		}

		/// <summary>
		/// Determines whether the newly created application instance certificate will also be placed into the trusted peers certificate store.
		/// </summary>
		bool AutoTrustInstanceCertificate
		{
			[Description("Determines whether the newly created application instance certificate will also be placed into the trusted peers certificate store.")]
			get;

			set;
		}

		/// <summary>
		/// A collection of host names for the application instance.
		/// Writing a <c>null</c> throws an <see cref="T:System.ArgumentNullException" />.
		/// </summary>
		[NotNull]
		[ItemNotNull]
		StringCollection HostNames
		{
			[Description("A collection of host names for the application instance.")]
			get;

			[Throws(typeof(ArgumentNullException))]
			set;
		}

		/// <summary>
		/// A comma-separated list of host names for the application instance.
		/// Getting a value will never return a <c>null</c> (empty string is returned instead).
		/// </summary>
		[NotNull]
		string HostNamesString
		{
			[Description("A comma-separated list of host names for the application instance.")]
			get;

			[CanBeNull]
			set;
		}

		/// <summary>
		/// Contains parameters that determine how application instance certificates are generated.
		/// </summary>
		[NotNull]
		CertificateGenerationParameters InstanceCertificateGenerationParameters
		{
			[Description("Contains parameters that determine how application instance certificates are generated.")]
			get;

			[Throws(typeof(ArgumentNullException))]
			set;
		}

		/// <summary>
		/// The password for the private key of the default application instance certificate.
		/// Getting a value will never return <c>null</c> (empty string is returned instead).
		/// </summary>
		[NotNull]
		string InstanceCertificatePrivateKeyPassword
		{
			[Description("The password for the private key of the default application instance certificate.")]
			get;

			[CanBeNull]
			set;
		}

		/// <summary>
		/// Dictionary of passwords for the private keys of instance certificates,
		/// keyed by the certificate sub-id.
		/// Getting a value will never return <c>null</c>.
		/// Writing <c>null</c> throws ArgumentNullException.
		/// </summary>
		[NotNull]
		[ElementsNotNull]
		StringStringDictionary InstanceCertificatePrivateKeyPasswordDictionary
		{
			[Description("Dictionary of passwords for the private keys of instance certificates, keyed by the certificate sub-id.")]
			get;

			[Throws(typeof(ArgumentNullException))]
			set;
		}

		/// <summary>
		/// Determines whether it will be allowed to find the certificate just by its common name.
		/// </summary>
		bool RelaxedCertificateSearch
		{
			[Description("Determines whether it will be allowed to find the certificate just by its common name.")]
			get;

			set;
		}

		/// <summary>
		/// Determines whether the application will validate its own instance certificate before
		/// a connection with the other party is established.
		/// When <c>true</c>, errors in the application certificate will cause connection to not be made.
		/// When <c>false</c>, no such check is made.
		/// </summary>
		bool ValidateOwnInstanceCertificate
		{
			[Description("Determines whether the application will validate its own instance certificate before a connection with the other party is established.")]
			get;

			set;
		}
		// Methods

		/// <summary>
		/// Finds the private key password configured for the given instance certificate sub-id.
		/// </summary>
		[Description("Finds the private key password configured for the given instance certificate sub-id.")]
		[NotNull]
		string FindInstanceCertificatePrivateKeyPassword([CanBeNull] string certificateSubId);

		/// <summary>
		/// Sets the object properties back to their defaults.
		/// </summary>
		[Description("Sets the object properties back to their defaults.")]
		void Reset();

	} // _UAClientServerApplicationParameters
}
