using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User.ComTypes;

#region // File summary

// Summary:
//     Exposes the .NET Framework UserNameTokenInfo class to unmanaged code through COM
//     interoperability.
//
// If you make changes in this interface, you need to:    Make same type changes in UserNameTokenInfo.
//

#endregion

/// <summary>
/// A username token info (with optional password).
/// </summary>

[CLSCompliant(false)]
[ComVisible(true)]
[Description("A username token info (with optional password).")]
[Guid("1EF84C5C-9F88-4A8D-A1C4-8FEED34A6A78")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_TokenInfo))]
public interface _UserNameTokenInfo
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
		// changes in UserNameTokenInfo. DispId(0) makes this the default member. Its value comes
		// from ToString, so it can be null.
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
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidCastException))]
	bool IsApplicable([NotNull] object tokenInfoPolicy);

	/// <summary>
	/// Determines whether this user name token info is a null token info.
	/// </summary>

	bool IsNull
	{
		// A null token info is still an object. Test this property rather than comparing the
		// reference with null.
		[Description("Determines whether this user name token info is a null token info.")]
		get;
	}

	/// <summary>
	/// Gets or sets the password.
	/// </summary>

	[NotNull]
	string Password
	{
		// Never returns null, even when no password has been given.
		[Description("Gets or sets the password.")]
		get;

		// Null is accepted by the setter. The password is optional, as UserInfo reflects.
		[param: CanBeNull]
		set;
	}

	/// <summary>
	/// Username, and an optional password preceded by a colon (:).
	/// </summary>

	[NotNull]
	string UserInfo
	{
		// Never returns null. In the form the description gives, user name op with password pw
		// reads op:pw, and op with no password has no colon.
		[Description("Username, and an optional password preceded by a colon (:).")]
		get;

		// Null is accepted. The value holds both the username and the optional password, so it
		// overlaps UserName and Password.
		[param: CanBeNull]
		set;
	}

	/// <summary>
	/// Gets or sets the username.
	/// </summary>

	[NotNull]
	string UserName
	{
		// Never returns null.
		[Description("Gets or sets the username.")]
		get;

		// Null is accepted by the setter, while the getter never returns null.
		[param: CanBeNull]
		set;
	}

}
