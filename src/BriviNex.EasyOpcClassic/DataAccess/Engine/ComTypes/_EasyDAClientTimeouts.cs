using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{
/// <summary>
/// Specifies the maximum amount of time the various operations are allowed to take.
/// </summary>
[Guid("A4A4BBC8-F3CA-4AA6-8689-8B876B4AA1F6"), ComVisible(true)]
[CLSCompliant(false)]
[Description("Specifies the maximum amount of time the various operations are allowed to take.")]
[InterfaceKind(ComInterfaceKind.ComSpecific), MembersFrom(typeof(_Parameters))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _EasyDAClientTimeouts
{
	#region Miscellaneous

	// ReSharper disable UnusedMemberInSuper.Global
	// ReSharper disable UnassignedGetOnlyAutoProperty

	// These methods/properties have been inherited from the corresponding class,
	// the relevant code in the class does not need to be here.

	// METHODS

	[CanBeNull, Description("Returns a string that represents the current object.")]
	new string ToString();

	/// <summary>
	/// These Object members are redeclared so COM clients can reach them through this IUnknown
	/// interface.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	new bool Equals([CanBeNull] object obj);

	[Description("Returns a hash code for the current object.")]
	new int GetHashCode();

	[CanBeNull, ThrowsNothing]
	[Description("Gets the Type of the current instance.")]
	new Type GetType();

	// PROPERTIES

	[ImplementedThrough(typeof(object), "ToString")]
	[CanBeNull, DispId(0)]
	string DisplayString { [Description("The display string for the current object.")] get; }

	/// <summary>
	/// The copy is independent, so changing its timeouts does not affect the original instance.
	/// </summary>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	new object Clone();

	[NotNull]
	new string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }

	// ReSharper restore UnassignedGetOnlyAutoProperty
	// ReSharper restore UnusedMemberInSuper.Global

	#endregion


	// No additional methods


	#region Instance properties

	int BrowseAccessPaths { [Description("Browse access paths timeout. Number of milliseconds.")] get; set; }

	/// <summary>
	/// Every timeout here is in milliseconds; for example, 30000 allows 30 seconds.
	/// </summary>
	int BrowseNodes { [Description("Browse nodes timeout. Number of milliseconds.")] get; set; }

	int BrowseProperties { [Description("Browse properties timeout. Number of milliseconds.")] get; set; }

	int BrowseServers { [Description("Browse servers timeout. Number of milliseconds.")] get; set; }

	int GetProperty { [Description("Get property timeout. Number of milliseconds.")] get; set; }

	/// <summary>
	/// ReadItem and WriteItem are separate limits, so a slow write does not need a longer read
	/// timeout.
	/// </summary>
	int ReadItem { [Description("Read item timeout. Number of milliseconds.")] get; set; }

	int WriteItem { [Description("Write item timeout. Number of milliseconds.")] get; set; }

	#endregion


	// No additional events
}
}
