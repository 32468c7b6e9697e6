using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.IdentityModel.User.ComTypes;

#region // File summary

// Summary:
//     Exposes the .NET Framework TokenInfo class to unmanaged code through COM interoperability.
//
// If you make changes in this interface, you need to:    Make same type changes in TokenInfo.
//

#endregion

/// <summary>
/// Information describing the security token.
/// </summary>

[CLSCompliant(false)]
[ComVisible(true)]
[Description("Information describing the security token.")]
[Guid("5AEEBF6C-D83B-45F2-8FBC-AA0C722D0D04")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _TokenInfo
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
		// This is the common token info contract. Clients bind to the IUnknown interface by member
		// order, so keep the order and make the same changes in TokenInfo. DispId(0) makes this
		// the default member. Its value comes from ToString and can be null.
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
	/// Determines whether the token info is (sufficiently) configured and can be used as
	/// user identity.
	/// </summary>

	bool IsConfigured
	{
		// Only a token info that reports true here is meant to serve as the user identity.
		[Description("Determines whether the token info is (sufficiently) configured and can be used as user identity.")]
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
		// Never null, and read-only on token infos. The token info policy is where a token profile
		// can be assigned.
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

}
