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
//     Exposes the .NET Framework TokenInfoPolicy class to unmanaged code through COM
//     interoperability.
//
// If you make changes in this interface, you need to:    Make same type changes in TokenInfoPolicy.
//

#endregion

/// <summary>
/// Token info policy.
/// </summary>

[CLSCompliant(false)]
[ComVisible(true)]
[Description("Token info policy.")]
[Guid("3CCB0358-3F81-4A3F-9EA5-0BE74B41F28E")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Info))]
public interface _TokenInfoPolicy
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
		// changes in TokenInfoPolicy. DispId(0) makes this the default member. Its value comes
		// from ToString and can be null.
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
	/// URI string of the security policy.
	/// </summary>

	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	string SecurityPolicyUriString
	{
		// Never returns null.
		[Description("URI string of the security policy.")]
		get;

		// The setter parameter is annotated as accepting null, while the property is declared
		// never to hold null.
		[param: CanBeNull]
		set;
	}

	/// <summary>
	/// The name of the service principal.
	/// </summary>

	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	string ServicePrincipalName
	{
		// Never returns null.
		[Description("The name of the service principal.")]
		get;

		[param: CanBeNull]
		set;
	}

	/// <summary>
	/// The URI string of a token profile of this token info.
	/// </summary>

	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	string TokenProfileUriString
	{
		// Never returns null. Unlike on token infos, the token profile of a policy can be
		// assigned.
		[Description("The URI string of a token profile of this token info.")]
		get;

		[param: CanBeNull]
		set;
	}

}
