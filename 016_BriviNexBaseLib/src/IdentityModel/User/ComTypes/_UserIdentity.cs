using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.IdentityModel.Subject;

namespace BriviNex.BaseLib.IdentityModel.User.ComTypes;

#region // File summary

// Summary:
//     Exposes the .NET Framework UserIdentity class to unmanaged code through COM interoperability.
//
// If you make changes in this interface, you need to:    Make same type changes in UserIdentity.
//

#endregion

/// <summary>
/// Specifies user's identity, using one or more token infos, such as anonymous, username,
/// Kerberos, or X.509 certificate.
/// </summary>

[CLSCompliant(false)]
[ComVisible(true)]
[Description("Specifies user's identity, using one or more token infos, such as anonymous, username, Kerberos, or X.509 certificate.")]
[Guid("540EFA45-46A8-4731-BB08-77012A0BE794")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _UserIdentity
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
		// changes in UserIdentity. DispId(0) makes this the default member. Its value comes from
		// ToString and can be null.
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
	/// Name of the alias to be used in place of this object. Empty string if the object is not aliased.
	/// </summary>

	[NotNull]
	string AliasName
	{
		// Never returns null. Because the value is empty when the object is not aliased, a
		// non-empty alias name means IsAliased is true.
		[Description("Name of the alias to be used in place of this object. Empty string if the object is not aliased.")]
		get;

		// Null is accepted by the setter, while the getter never returns null.
		[param: CanBeNull]
		set;
	}

	/// <summary>
	/// Determines whether this object is aliased.
	/// </summary>

	bool IsAliased
	{
		[Description("Determines whether this object is aliased.")]
		get;
	}

	/// <summary>
	/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
	/// </summary>

	[NotNull]
	string StandardName
	{
		// Never throws and never returns null. The value is empty when no standard name applies.
		[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
		[ThrowsNothing]
		get;

		// Null is accepted. A name that is rejected raises ArgumentException.
		[param: CanBeNull]
		[Throws(typeof(ArgumentException))]
		set;
	}

	/// <summary>
	/// An anonymous token info.
	/// </summary>

	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	AnonymousTokenInfo AnonymousTokenInfo
	{
		// Never throws and never returns null, so the anonymous slot always holds an instance.
		[Description("An anonymous token info.")]
		[ThrowsNothing]
		get;

		// Null raises ArgumentNullException. To leave this token kind unused, deconfigure the
		// token info instead of assigning null.
		[Throws(typeof(ArgumentNullException))]
		set;
	}

	/// <summary>
	/// The number of configured token infos in this user identity.
	/// </summary>

	int ConfiguredTokenInfoCount
	{
		// Never throws. The value is zero when no token info in this identity is configured.
		[Description("The number of configured token infos in this user identity.")]
		[ThrowsNothing]
		get;
	}

	/// <summary>
	/// A Kerberos (issued) token info.
	/// </summary>

	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	KerberosTokenInfo KerberosTokenInfo
	{
		// Never throws and never returns null. The Kerberos slot always holds an instance.
		[Description("A Kerberos (issued) token info.")]
		[ThrowsNothing]
		get;

		// Null raises ArgumentNullException. The token info's own Deconfigure is the way to reset
		// it.
		[Throws(typeof(ArgumentNullException))]
		set;
	}

	/// <summary>
	/// A collection of token infos (TokenInfo) for this user identity.
	/// </summary>

	[NotNull, ItemNotNull]
	TokenInfoCollection TokenInfos
	{
		// Read-only and never throws. Neither the collection nor any of its items is null.
		// DefaultTo and OverrideBy both modify this identity in place and return a non-null
		// identity. Passing them null raises ArgumentNullException, and passing an object of
		// another type raises InvalidCastException.
		[Description("A collection of token infos (TokenInfo) for this user identity.")]
		[ThrowsNothing]
		get;
	}

	/// <summary>
	/// A username token info (with optional password).
	/// </summary>

	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	UserNameTokenInfo UserNameTokenInfo
	{
		// Never throws and never returns null. The username slot always holds an instance.
		[Description("A username token info (with optional password).")]
		[ThrowsNothing]
		get;

		// Null raises ArgumentNullException. To clear the credentials, deconfigure the token info
		// instead of assigning null.
		[Throws(typeof(ArgumentNullException))]
		set;
	}

	/// <summary>
	/// A token info represented by an X.509 certificate.
	/// </summary>

	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	X509CertificateTokenInfo X509CertificateTokenInfo
	{
		// Never throws and never returns null. The certificate slot always holds an instance.
		[Description("A token info represented by an X.509 certificate.")]
		[ThrowsNothing]
		get;

		// Null raises ArgumentNullException. The token info's own Deconfigure is the way to reset
		// it.
		[Throws(typeof(ArgumentNullException))]
		set;
	}

	/// <summary>
	/// Defaults this UserIdentity to other. Modifies this user identity.
	/// </summary>

	[NotNull]
	[Description("Defaults this UserIdentity to other. Modifies this user identity.")]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidCastException))]
	UserIdentity DefaultTo([NotNull] object other);

	/// <summary>
	/// Overrides this UserIdentity by other. Modifies this user identity.
	/// </summary>

	[NotNull]
	[Description("Overrides this UserIdentity by other. Modifies this user identity.")]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidCastException))]
	UserIdentity OverrideBy([NotNull] object other);

}
