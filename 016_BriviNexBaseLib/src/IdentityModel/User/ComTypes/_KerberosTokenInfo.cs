using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User.ComTypes;

#region // File summary

// Summary:
//     Exposes the .NET Framework KerberosTokenInfo class to unmanaged code through COM
//     interoperability.
//
// If you make changes in this interface, you need to:    Make same type changes in KerberosTokenInfo.
//

#endregion

/// <summary>
/// A Kerberos (issued) token info.
/// </summary>

[CLSCompliant(false)]
[ComVisible(true)]
[Description("A Kerberos (issued) token info.")]
[Guid("640E8379-8450-464B-9A92-4FA29CBDEB9A")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_TokenInfo))]
public interface _KerberosTokenInfo
{
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>

	[CanBeNull]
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
	/// Gets the Type of the current instance.
	/// </summary>

	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	Type GetType();

	/// <summary>
	/// The display string for the current object.
	/// </summary>

	[CanBeNull]
	[DispId(0)]
	[ImplementedThrough(typeof(object), nameof(ToString))]
	string DisplayString
	{
		// Clients bind to this IUnknown interface by member order, so keep the order and mirror
		// changes in KerberosTokenInfo. DispId(0) makes this the default member. It takes its
		// value from ToString, so it can be null.
		[Description("The display string for the current object.")]
		get;
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>

	[NotNull]
	[Description("Creates a new object that is a copy of the current instance.")]
	object Clone();

	/// <summary>
	/// A symbolic name of the current parameter combination if it has a standard name.
	/// Empty otherwise.
	/// </summary>

	[NotNull]
	string StandardName
	{
		// Never throws and never returns null. The value is empty when the parameter combination
		// has no standard name.
		[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
		[ThrowsNothing]
		get;

		// Null is accepted. A name that is rejected raises ArgumentException.
		[param: CanBeNull]
		[Throws(typeof(ArgumentException))]
		set;
	}

	/// <summary>
	/// Determines whether this token represents an anonymous user token.
	/// </summary>

	bool IsAnonymous
	{
		[Description("Determines whether this token represents an anonymous user token.")]
		get;
	}

	/// <summary>
	/// Determines whether the token info is (sufficiently) configured.
	/// </summary>

	bool IsConfigured
	{
		[Description("Determines whether the token info is (sufficiently) configured.")]
		get;
	}

	/// <summary>
	/// The URI string of a token profile of this token info.
	/// </summary>

	[NotNull]
	[DisplayName("Token Profile URI String")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	string TokenProfileUriString
	{
		[Description("The URI string of a token profile of this token info.")]
		get;
	}

	/// <summary>
	/// Deconfigures the token info.
	/// </summary>

	[Description("Deconfigures the token info.")]
	void Deconfigure();

	/// <summary>
	/// Determines whether this token info can be used with a given token info policy.
	/// </summary>

	[Description("Determines whether this token info can be used with a given token info policy.")]
	bool IsApplicable([NotNull] object tokenInfoPolicy);

	/// <summary>
	/// Determines whether this Kerberos token info is a null token info.
	/// </summary>

	bool IsNull
	{
		// A null token info is an actual instance. Check this property rather than testing the
		// reference for null.
		[Description("Determines whether this Kerberos token info is a null token info.")]
		get;
	}

	/// <summary>
	/// Security settings representing the identity of the token info.
	/// </summary>

	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	NetworkSecurity NetworkSecurity
	{
		// Never returns null, so callers can read the security settings without a null check.
		[Description("Security settings representing the identity of the token info.")]
		get;

		// Assigning null is declared invalid and raises ArgumentNullException. The token info
		// therefore always carries security settings.
		set;
	}

}
