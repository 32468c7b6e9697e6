/*
 * Declares the COM contract for parameters of operations that target a computer rather than one
 * OPC server, such as browsing for servers. It holds the instantiation parameters for OPCEnum, a
 * machine reconnect delay in milliseconds, and two switches choosing which browse routes are
 * allowed. GetEffectiveComInstantiationParameters combines a caller-supplied configuration object
 * into the parameters actually used, with the same signature as on the client parameters
 * interface.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Runtime.InteropServices;
using ComInterfaceType = System.Runtime.InteropServices.ComInterfaceType;

#pragma warning disable 1591

// ReSharper disable InconsistentNaming
namespace BriviNex.EasyOpc.Engine.ComTypes
{

[CLSCompliant(false), ComVisible(true)]
[Description("Contains parameters related to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.")]
[Guid("EB7EA73A-4088-4A54-9623-940F76199F9F")]
[InterfaceKind(ComInterfaceKind.Primary)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _EasyMachineParameters
{
	// + Object members

	[NotNull]
	[Description("Returns a string that represents the current object.")]
	string ToString();

	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	Type GetType();

	[DispId(0)]
	[ImplementedThrough(typeof(object), nameof(ToString))]
	[CanBeNull]
	string DisplayString
	{
		[Description("The display string for the current object.")]
		get;
	}

	// - Object members

	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	object Clone();

	[NotNull]
	string StandardName
	{
		[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
		[ThrowsNothing]
		get;
		[Throws(typeof(ArgumentException))]
		[param: CanBeNull]
		set;
	}

	/// <summary>
	/// Here the instantiation parameters govern creating OPCEnum, whereas on _EasyClientParameters
	/// they govern creating OPC servers. Null is rejected with a declared ArgumentNullException.
	/// </summary>
	[NotNull]
	ComInstantiationParameters ComInstantiationParameters
	{
		[Description("Contains parameters that influence instantiation of OPCEnum.")]
		get;
		[Throws(typeof(ArgumentNullException))]
		set;
	}

	/// <summary>
	/// The range is 0 to Int32.MaxValue, matching the client reconnect delays, so zero is valid and
	/// negatives fall under the declared ArgumentOutOfRangeException.
	/// </summary>
	[ValueLimits(0, Int32.MaxValue)]
	int MachineReconnectDelay
	{
		[Description("Machine reconnect delay. Number of milliseconds.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// BrowseViaCategories and BrowseFromRegistry switch the two browse routes, the OPCEnum object
	/// and direct registry access, independently of each other.
	/// </summary>
	bool BrowseViaCategories
	{
		[Description("Allows use of OPCEnum object (local or remote) when browsing for OPC servers.")]
		get;
		set;
	}

	bool BrowseFromRegistry
	{
		[Description("Allows direct registry access (local or remote) when browsing for OPC servers.")]
		get;
		set;
	}

	/// <summary>
	/// The argument and the result are annotated non-null, and the argument is typed as object so
	/// any COM client can pass its configuration.
	/// </summary>
	[Description("Determines the effective COM instantiation parameters.")]
	[NotNull]
	ComInstantiationParameters GetEffectiveComInstantiationParameters([NotNull] object comConfiguration);

}

}
