namespace BriviNex.BaseLib.ComTypes;

#region Using directives

using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Networking.ValueDomains;
using BriviNex.BaseLib.ValueDomains;

#endregion

/// <summary>
/// Contains data defining a resource (mainly, its URL string).
/// </summary>
[ComVisible(true)]
[Description("Contains data defining a resource (mainly, its URL string).")]
[Guid("605FE27E-BF82-4214-96C7-A1DE7A49348C")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Annotations.InterfaceKind(Annotations.ComInterfaceKind.Object)]
[Annotations.MembersFrom(typeof(_Info))]
[Annotations.MembersFrom(typeof(Aliasing.ComTypes._Aliasable))]
public interface _ResourceDescriptor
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
	[ValueLimits(-1, 65535)]
	[Description("The port number of the URI.")]
	int Port
	{
		// Port is declared to stay within -1 to 65535. The top value is the largest 16-bit TCP or
		// UDP port. The bottom value, -1, is the value System.UriBuilder uses to mean that the
		// scheme's default port applies. A port of -1 therefore means no explicit port, not port
		// zero. Code that builds an authority or URL string from this value should leave the port
		// out when it is -1. For example, host "plc1" with port -1 gives "plc1", while port 4840
		// gives "plc1:4840". Keep the ValueLimits attribute in sync with the setter check, since
		// tooling and tests read the attribute rather than the code.
		get;

		// Values below -1 or above 65535, for example 70000, make the setter throw
		// ArgumentOutOfRangeException. The port is then left as it was rather than clamped. A COM
		// or script caller sees this as a failed call.
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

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
		// This is the same slot-ordering rule as the rest of this IUnknown interface. These
		// accessors must keep their position, because compiled clients reach them by vtable index.
		// A null result means the descriptor has no scheme, and Prefix then reads as an empty
		// string.
		get;
		// An assignment outside UriSchemeValueDomain is declared to raise ArgumentException. Code
		// that sets the scheme from user input should expect the call to fail.
		[Throws(typeof(ArgumentException))]
		set;
	}

	/// <summary>
	/// The user name associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!
	/// </summary>
	[CanBeNull]
	[Description("The user name associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!")]
	string UserName { get; set; }

	#endregion
}
