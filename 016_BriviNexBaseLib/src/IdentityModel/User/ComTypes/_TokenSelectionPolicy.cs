using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.IdentityModel.User.ComTypes;

#region // File summary

// Summary:
//     Exposes the .NET Framework TokenSelectionPolicy class to unmanaged code through
//     COM interoperability.
//
// If you make changes in this interface, you need to:    Make same type changes in TokenSelectionPolicy.
//

#endregion

/// <summary>
/// Determines how the client chooses the user identity for communication with the server.
/// </summary>

[CLSCompliant(false)]
[ComVisible(true)]
[Description("Determines how the client chooses the user identity for communication with the server.")]
[Guid("BDE1B622-5CB3-4FC9-8BB2-E08D7D69DA1A")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _TokenSelectionPolicy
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
		// changes in TokenSelectionPolicy. DispId(0) makes this the default member, and its value
		// comes from ToString, so it can be null.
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
		// Never returns null. The value is empty when the parameter combination has no standard
		// name.
		[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
		get;

		// Null is accepted. Unlike the token infos, this setter declares no exception.
		[param: CanBeNull]
		set;
	}

}
