namespace BriviNex.BaseLib.ComTypes;

#region Using directives

using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Networking.ValueDomains;
using BriviNex.BaseLib.ValueDomains;

#endregion

/// <summary>
/// Contains information necessary to identify and connect to an object, such as the object's ProgID.
/// </summary>
[ComVisible(true)]
[Description("Contains information necessary to identify and connect to an object, such as the object's ProgID.")]
[Guid("36A62926-929A-4FA4-9107-3E71FEC44EB1")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Annotations.InterfaceKind(Annotations.ComInterfaceKind.Object)]
[Annotations.MembersFrom(typeof(_EndpointDescriptor))]
public interface _ObjectDescriptor
{
	#region Public Methods

	/// <override>
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	/// <returns>
	/// A string that represents the current object.
	/// </returns>
	/// </override>
	[NotNull]
	[Description("Returns a string that represents the current object.")]
	string ToString();

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	/// <summary>
	/// Returns a hash code for the current object.
	/// </summary>
	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	/// <summary>
	/// Returns the exact <see cref="Type"/> of the current instance.
	/// </summary>
	/// <returns>
	/// A <see cref="Type"/> object representing the exact runtime type of the current instance.
	/// </returns>
	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	// ReSharper disable once Annotations.ComOverride
	Type GetType();

	#endregion

	#region Public Properties

	/// <summary>
	/// The display string for the current object.
	/// </summary>
	[DispId(0)]
	[CanBeNull]
	[ImplementedThrough(typeof(object), nameof(ToString))]
	[Description("The display string for the current object.")]
	// ReSharper disable once Annotations.ComOverride
	string DisplayString { get; }

	#endregion Public Properties

	#region Public Methods

	/// <summary>
	/// Create a new object that is a copy of the current instance.
	/// </summary>
	/// <returns>
	/// A new object that is a copy of this instance.
	/// </returns>
	[NotNull]
	[Description("Creates a new object that is a copy of the current instance.")]
	object Clone();

	#endregion

	#region Public Properties

	/// <summary>
	/// Name of the alias to be used in place of this object. Empty string if the object is not aliased.
	/// </summary>
	[NotNull]
	[Description("Name of the alias to be used in place of this object. Empty string if the object is not aliased.")]
	string AliasName { get; [param: CanBeNull]set; }

	/// <summary>
	/// Determines whether this object is aliased.
	/// </summary>
	[Description("Determines whether this object is aliased.")]
	bool IsAliased { get; }

	/// <summary>
	/// An authority part of the resource URI.
	/// </summary>
	[Description("An authority part of the resource URI.")]
	[CanBeNull]
	string Authority { get; set; }

	/// <summary>
	/// A string that represents the resource descriptor or its relevant parts.
	/// </summary>
	[NotNull]
	[Description("A string that represents the resource descriptor or its relevant parts.")]
	string DescriptorString { get; [param: CanBeNull]set; }

	/// <summary>
	/// Gets the concatenated Path and Query properties.
	/// </summary>
	[CanBeNull]
	[Description("Gets the concatenated Path and Query properties.")]
	string PathAndQuery { get; set; }

	/// <summary>
	/// Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.
	/// </summary>
	[CanBeNull]
	[Description("Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.")]
	string SchemeAndAuthority { get; set; }

	/// <summary>
	/// Gets the UserName and Password properties separated by a colon (:). Not normally used with OPC UA - see the documentation!
	/// </summary>
	[CanBeNull]
	[Description("Gets the UserName and Password properties separated by a colon (:). Not normally used with OPC UA - see the documentation!")]
	string UserInfo { get; set; }

	/// <summary>
	/// A URL string of the resource.
	/// </summary>
	[NotNull]
	[Description("A URL string of the resource.")]
	string UrlString { get; [param: CanBeNull]set; }

	/// <summary>
	/// The fragment portion of the URI.
	/// </summary>
	[CanBeNull]
	[Description("The fragment portion of the URI.")]
	string Fragment { get; set; }

	/// <summary>
	/// The Domain Name System (DNS) host name or IP address of a server.
	/// </summary>
	[CanBeNull]
	[ValueDomain(typeof(DnsComputerNameValueDomain))]
	[Description("The Domain Name System (DNS) host name or IP address of a server.")]
	string Host { get; set; }

	/// <summary>
	/// Determines whether the resource descriptor is null.
	/// </summary>
	[Description("Determines whether the resource descriptor is null.")]
	bool IsNull { get; }

	/// <summary>
	/// The password associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!
	/// </summary>
	[CanBeNull]
	[Description("The password associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!")]
	string Password { get; set; }

	/// <summary>
	/// The path to the resource referenced by the URI.
	/// </summary>
	[CanBeNull]
	[Description("The path to the resource referenced by the URI.")]
	string Path { get; set; }

	/// <summary>
	/// The port number of the URI.
	/// </summary>
	[Description("The port number of the URI.")]
	int Port { get; set; }

	/// <summary>
	/// A scheme name followed by a colon. An empty string if there is no scheme.
	/// </summary>
	[NotNull]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[Description("A scheme name followed by a colon. An empty string if there is no scheme.")]
	string Prefix { get; [param: CanBeNull]set; }

	/// <summary>
	/// The query information included in the URI.
	/// </summary>
	[CanBeNull]
	[Description("The query information included in the URI.")]
	string Query { get; set; }

	/// <summary>
	/// The scheme name of the URI.
	/// </summary>
	[CanBeNull]
	[ValueDomain(typeof(UriSchemeValueDomain))]
	[Description("The scheme name of the URI.")]
	string Scheme
	{
		// Because this interface is InterfaceIsIUnknown, COM clients bind to members by their
		// position in the vtable, not by name. These two accessors therefore occupy fixed slots.
		// Adding, removing or reordering any member above or below them, or splitting the
		// property, shifts the slots. Compiled clients would then call the wrong member without
		// any error. A new member must go at the end, or the interface needs a new Guid. The
		// getter may return null, meaning no scheme is set. Callers that need a string should read
		// Prefix instead: Prefix is NotNull and holds the scheme name plus a colon, or an empty
		// string. For example, a Scheme of "http" gives a Prefix of "http:", and a null Scheme
		// gives an empty Prefix. Values are expected to fall within UriSchemeValueDomain.
		// Scripting tools that read the ValueDomain attribute use it to validate or offer values.
		// Keep the attribute on the property itself, because it does not move with the setter.
		get;
		// The setter is declared to throw ArgumentException, so an assignment from script or COM
		// can fail and surface as a COM error rather than a silent no-op. Callers should not
		// assume a set always succeeds, and should treat the descriptor as unchanged when it
		// throws. Unlike Prefix, no InvalidValue test entry says that null is rejected, and the
		// property is CanBeNull, so null is a value a caller may pass when clearing the scheme.
		// Port in this interface carries no ValueLimits attribute, while the same property on
		// _ResourceDescriptor declares the range -1 to 65535 and ArgumentOutOfRangeException. Keep
		// that difference in mind when copying members between the two contracts. These members
		// are listed here as well as through MembersFrom(_EndpointDescriptor), so the declarations
		// here must keep the same names, types and order as the members they mirror.
		[Throws(typeof(ArgumentException))]
		set;
	}

	/// <summary>
	/// The user name associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!
	/// </summary>
	[CanBeNull]
	[Description("The user name associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!")]
	string UserName { get; set; }

	/// <summary>
	/// Security settings used when connecting to the endpoint.
	/// </summary>
	[NotNull]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[Description("Security settings used when connecting to the endpoint.")]
	Security.NetworkSecurity NetworkSecurity { get; set; }

	/// <summary>
	/// Contains the CLSID of the object.
	/// </summary>
	[Description("Contains the CLSID of the object.")]
	[VBScriptCompatible(false)]
	Guid Clsid { get; set; }

	/// <summary>
	/// Contains the CLSID string of the object.
	/// </summary>
	[NotNull]
	[Description("Contains the CLSID string of the object.")]
	string ClsidString { get; [param: CanBeNull]set; }

	/// <summary>
	/// Determines whether CLSID for the object is given in this descriptor.
	/// </summary>
	[Description("Determines whether CLSID for the object is given in this descriptor.")]
	bool HasClsid { get; }

	/// <summary>
	/// Determines whether ProgID for the object is given in this descriptor.
	/// </summary>
	[Description("Determines whether ProgID for the object is given in this descriptor.")]
	bool HasProgId { get; }

	/// <summary>
	/// The object's location.
	/// </summary>
	[NotNull]
	[ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
	[Description("The object's location.")]
	string Location { get; [param: CanBeNull]set; }

	/// <summary>
	/// Name of the machine. Determines the computer on which the object is located.
	/// </summary>
	[NotNull]
	[ValueDomain(typeof(UncOrDnsComputerNameValueDomain))]
	[Description("Name of the machine. Determines the computer on which the object is located.")]
	string MachineName { get; [param: CanBeNull]set; }

	/// <summary>
	/// Contains the object ID, i.e. ProgID, {CLSID}, or ProgID/{CLSID}.
	/// </summary>
	[NotNull]
	[Description("Contains the object ID, i.e. ProgID, {CLSID}, or ProgID/{CLSID}.")]
	string ObjectId { get; [param: CanBeNull]set; }

	/// <summary>
	/// Contains ProgID of the object.
	/// </summary>
	[NotNull]
	[Description("Contains ProgID of the object.")]
	string ProgId { get; [param: CanBeNull]set; }

	/// <summary>
	/// Contains {CLSID} (if given), or ProgID of the object.
	/// </summary>
	[NotNull]
	[Description("Contains {CLSID} (if given), or ProgID of the object.")]
	string ServerClass { get; [param: CanBeNull]set; }

	/// <summary>
	/// Contains ProgID (if given) or {CLSID} of the object.
	/// </summary>
	[NotNull]
	[Description("Contains ProgID (if given) or {CLSID} of the object.")]
	string ServerProgram { get; [param: CanBeNull]set; }

	/// <summary>
	/// A short URL string of the resource.
	/// </summary>
	[NotNull]
	[Description("A short URL string of the resource.")]
	string ShortUrlString { get; }

	#endregion
}
