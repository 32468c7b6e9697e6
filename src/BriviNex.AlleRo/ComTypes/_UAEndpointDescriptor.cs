namespace BriviNex.EasyOpc.UA.ComTypes
{
	/// <summary>
	/// Contains data defining a connection to the OPC-UA Server (mainly, its URL string).
	/// </summary>
	[System.CLSCompliant(false)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
	[System.Runtime.InteropServices.Guid("39E66E2C-2192-414C-86D8-41022342C186")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.ImportOnly)]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._EndpointDescriptor))]
	public interface _UAEndpointDescriptor
	{
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description("Returns a string that represents the current object.")]
		// ReSharper disable once BuiltInTypeReferenceStyle
		string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj"> Another object to compare to. </param>
		/// <returns> <c>True</c> if the specified object is equal to the current object; otherwise, <c>false</c>. </returns>
		[System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		/// <returns> A hash code for the current object. </returns>
		[System.ComponentModel.Description("Returns a hash code for the current object.")]
		int GetHashCode();

		/// <summary>
		/// Gets the System.Type of the current instance.
		/// </summary>
		/// <returns> The exact runtime type of the current instance. </returns>
		[JetBrains.Annotations.CanBeNull]
		[System.ComponentModel.Description("Gets the Type of the current instance.")]
		[BriviNex.BaseLib.Annotations.ThrowsNothing]
		new System.Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[System.Runtime.InteropServices.DispId(0)]
		[BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
		string DisplayString
		{
			// DispId 0 makes this the default member for late-bound COM clients; its text comes
			// from ToString.
			[System.ComponentModel.Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns> A copy of this EasyOPC.UA.UAEndpointDescriptor object. </returns>
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
		object Clone();

		/// <summary>
		/// Name of the alias to be used in place of this object. Empty string if the object is not aliased.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		string AliasName
		{
			// The getter never returns null: an object that is not aliased reports an empty
			// string, and IsAliased reflects whether this is non-empty.
			[System.ComponentModel.Description("Name of the alias to be used in place of this object. Empty string if the object is not aliased.")]
			get;
			// The setter accepts null although the getter never returns it, so null is normalised
			// on assignment.
			[JetBrains.Annotations.CanBeNull]
			set;
		}

		/// <summary>
		/// Determines whether this object is aliased.
		/// </summary>
		bool IsAliased
		{
			[System.ComponentModel.Description("Determines whether this object is aliased.")]
			get;
		}

		/// <summary>
		/// An authority part of the resource URI.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string Authority
		{
			[System.ComponentModel.Description("An authority part of the resource URI.")]
			get;
			set;
		}

		/// <summary>
		/// A string that represents the resource descriptor or its relevant parts.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[BriviNex.BaseLib.Annotations.ValueDomain(typeof(BriviNex.EasyOpc.UA.ValueDomains.UAEndpointDescriptorStringValueDomain))]
		string DescriptorString
		{
			// The getter never returns null even though the setter accepts null.
			[System.ComponentModel.Description("A string that represents the resource descriptor or its relevant parts.")]
			get;
			// Setting this string sets the whole descriptor, so the URI parts such as Scheme,
			// Host, Port and Path change with it.
			[JetBrains.Annotations.CanBeNull]
			set;
		}

		/// <summary>
		/// Gets the concatenated Path and Query properties.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string PathAndQuery
		{
			[System.ComponentModel.Description("Gets the concatenated Path and Query properties.")]
			get;
			set;
		}

		/// <summary>
		/// Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string SchemeAndAuthority
		{
			// Built from Scheme and Authority, so setting it changes both of them.
			[System.ComponentModel.Description("Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.")]
			get;
			set;
		}

		/// <summary>
		/// Gets the UserName and Password properties separated by a colon (:). Not normally used with OPC UA - see the documentation!
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string UserInfo
		{
			// Made from UserName and Password joined by a colon, so setting it changes both of
			// them.
			[System.ComponentModel.Description("Gets the UserName and Password properties separated by a colon (:). Not normally used with OPC UA - see the documentation!")]
			get;
			set;
		}

		/// <summary>
		/// A URL string of the resource.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		string UrlString
		{
			// The getter never returns null even though the setter accepts null.
			[System.ComponentModel.Description("A URL string of the resource.")]
			get;
			// Setting the URL string re-derives the URI parts such as Scheme, Host, Port, Path and
			// Query.
			[JetBrains.Annotations.CanBeNull]
			set;
		}

		/// <summary>
		/// The fragment portion of the URI.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string Fragment
		{
			[System.ComponentModel.Description("The fragment portion of the URI.")]
			get;
			set;
		}

		/// <summary>
		/// The Domain Name System (DNS) host name or IP address of a server.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[BriviNex.BaseLib.Annotations.ValueDomain(typeof(BriviNex.BaseLib.Networking.ValueDomains.DnsComputerNameValueDomain))]
		string Host
		{
			[System.ComponentModel.Description("The Domain Name System (DNS) host name or IP address of a server.")]
			get;
			set;
		}

		/// <summary>
		/// Determines whether the resource descriptor is null.
		/// </summary>
		bool IsNull
		{
			[System.ComponentModel.Description("Determines whether the resource descriptor is null.")]
			get;
		}

		/// <summary>
		/// The password associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string Password
		{
			[System.ComponentModel.Description("The password associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!")]
			get;
			set;
		}

		/// <summary>
		/// The path to the resource referenced by the URI.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string Path
		{
			[System.ComponentModel.Description("The path to the resource referenced by the URI.")]
			get;
			set;
		}

		/// <summary>
		/// The port number of the URI.
		/// </summary>
		[BriviNex.BaseLib.Annotations.ValueLimits(-1, 65535)]
		int Port
		{
			[System.ComponentModel.Description("The port number of the URI.")]
			get;
			// ValueLimits(-1, 65535) declares the accepted range, and values outside it throw
			// ArgumentOutOfRangeException. Given the lower limit of -1, -1 is presumably the value
			// that means no explicit port.
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// A scheme name followed by a colon. An empty string if there is no scheme.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
		string Prefix
		{
			// The getter returns an empty string when there is no scheme, and the text includes
			// the trailing colon, for example "opc.tcp:".
			[System.ComponentModel.Description("A scheme name followed by a colon. An empty string if there is no scheme.")]
			get;
			// The setter accepts null, but the InvalidValue(null, ArgumentNullException) attribute
			// on the property declares null as an invalid value expected to throw.
			[JetBrains.Annotations.CanBeNull]
			set;
		}

		/// <summary>
		/// The query information included in the URI.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string Query
		{
			[System.ComponentModel.Description("The query information included in the URI.")]
			get;
			set;
		}

		/// <summary>
		/// The scheme name of the URI.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[BriviNex.BaseLib.Annotations.ValueDomain(typeof(BriviNex.EasyOpc.UA.ValueDomains.UAEndpointSchemeValueDomain))]
		string Scheme
		{
			[System.ComponentModel.Description("The scheme name of the URI.")]
			get;
			// Only schemes accepted by the scheme value domain are allowed; any other scheme
			// throws ArgumentException.
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
			set;
		}

		/// <summary>
		/// The user name associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string UserName
		{
			[System.ComponentModel.Description("The user name associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!")]
			get;
			set;
		}

		/// <summary>
		/// Security settings used when connecting to the endpoint.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
		BriviNex.BaseLib.Security.NetworkSecurity NetworkSecurity
		{
			[System.ComponentModel.Description("Security settings used when connecting to the endpoint.")]
			get;
			// Null is rejected with ArgumentNullException, so the getter always returns a security
			// settings object.
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
			set;
		}

		/// <summary>
		/// Determines which server certificates are accepted.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		BriviNex.EasyOpc.UA.Engine.UACertificateAcceptancePolicy CertificateAcceptancePolicy
		{
			// May be null, in which case the effective policy must come from somewhere other than
			// this descriptor.
			[System.ComponentModel.Description("Determines which server certificates are accepted.")]
			get;
			set;
		}

		/// <summary>
		/// The sub-id of the certificate. Normally an empty string.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string CertificateSubId
		{
			[System.ComponentModel.Description("The sub-id of the certificate. Normally an empty string.")]
			get;
			set;
		}

		/// <summary>
		/// An arbitrary string that differentiates the selected object from others with the same parameters.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		string Differentiator
		{
			[System.ComponentModel.Description("An arbitrary string that differentiates the selected object from others with the same parameters.")]
			get;
			set;
		}

		/// <summary>
		/// Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		BriviNex.EasyOpc.UA.Engine.UAEndpointSelectionPolicy EndpointSelectionPolicy
		{
			// May be null, in which case the effective policy is supplied from outside, as the
			// effective arguments of DemandsPreselection show.
			[System.ComponentModel.Description("Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
			get;
			set;
		}

		/// <summary>
		/// Determines whether the server's instance certificate is included with the endpoint descriptor.
		/// </summary>
		bool HasServerCertificate
		{
			// Reflects whether ServerCertificate or ServerCertificateByteArray holds a
			// certificate.
			[System.ComponentModel.Description("Determines whether the server's instance certificate is included with the endpoint descriptor.")]
			get;
		}

		/// <summary>
		/// The application instance certificate issued to the server.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes._PkiCertificate ServerCertificate
		{
			[System.ComponentModel.Description("The application instance certificate issued to the server.")]
			get;
			set;
		}

		/// <summary>
		/// The encoded application instance certificate issued to the server.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		object ServerCertificateByteArray
		{
			[System.ComponentModel.Description("The encoded application instance certificate issued to the server.")]
			get;
			// The setter is declared to throw InvalidCastException when the object given cannot be
			// taken as a byte array, and is marked as not VB6-compatible;
			// SetServerCertificateByteArray gives a method-based alternative.
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.InvalidCastException))]
			[BriviNex.BaseLib.Annotations.VB6Compatible(false)]
			set;
		}

		/// <summary>
		/// Specifies user's identity info, using one or more user token infos.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
		BriviNex.BaseLib.IdentityModel.Subject.UserIdentityInfo UserIdentityInfo
		{
			[System.ComponentModel.Description("Specifies user's identity info, using one or more user token infos.")]
			get;
			// Null is rejected with ArgumentNullException, so the getter always returns an
			// identity object.
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
			set;
		}

		/// <summary>
		/// The server-specific policy Id to which the user identity token conforms to. Only used with synthesized endpoints.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		string UserTokenPolicyId
		{
			// The getter never returns null; it is only used for synthesized endpoints and is
			// ignored otherwise.
			[System.ComponentModel.Description("The server-specific policy Id to which the user identity token conforms to. Only used with synthesized endpoints.")]
			get;
			[JetBrains.Annotations.CanBeNull]
			set;
		}

		/// <summary>
		/// Determines whether the endpoint descriptor demands preselection (discovery/GetEndpoints call) before establishing a connection.
		/// </summary>
		/// <param name="effectiveEndpointSelectionPolicy">Effective endpoint selection policy.</param>
		/// <param name="effectiveUserIdentityInfo">Effective user identity information.</param>
		/// <returns>
		/// <c>True</c> if the endpoint descriptor demands preselection before establishing a connection; <c>false</c> otherwise.
		/// </returns>
		[System.ComponentModel.Description("Determines whether the endpoint descriptor demands preselection (discovery/GetEndpoints call) before establishing a connection.")]
		bool DemandsPreselection([JetBrains.Annotations.NotNull] object effectiveEndpointSelectionPolicy, [JetBrains.Annotations.NotNull] object effectiveUserIdentityInfo);

		/// <summary>
		/// Sets the encoded application instance certificate issued to the server.
		/// </summary>
		/// <param name="value">Certificate value.</param>
		[System.ComponentModel.Description("Sets the encoded application instance certificate issued to the server.")]
		void SetServerCertificateByteArray([JetBrains.Annotations.CanBeNull] object value);
	}
}
