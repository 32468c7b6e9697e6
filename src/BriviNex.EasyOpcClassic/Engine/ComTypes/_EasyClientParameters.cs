/*
 * Declares the COM contract for parameters that apply to one OPC server as a whole. These are
 * three reconnect delays and a status-check period, all in milliseconds, plus the COM
 * instantiation parameters used to create servers. Each integer property declares its allowed
 * range by attribute, and its setter is annotated to throw when a value falls outside it.
 * GetEffectiveComInstantiationParameters takes a separate configuration object and returns the
 * instantiation parameters to apply.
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
[Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
[Guid("9883E930-D681-4466-B0FC-3C8D12209B6E")]
[InterfaceKind(ComInterfaceKind.Primary)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _EasyClientParameters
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
	/// The range is 0 to Int32.MaxValue, so zero is accepted and any negative value, such as -1,
	/// falls under the setter's declared ArgumentOutOfRangeException.
	/// </summary>
	[ValueLimits(0, Int32.MaxValue)]
	int ClientReconnectDelay
	{
		[Description("Client reconnect delay. Number of milliseconds.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// Non-null on read, and the setter is declared to throw ArgumentNullException, so null cannot
	/// be assigned.
	/// </summary>
	[NotNull]
	ComInstantiationParameters ComInstantiationParameters
	{
		[Description("Contains parameters that influence instantiation of OPC servers.")]
		get;
		[Throws(typeof(ArgumentNullException))]
		set;
	}

	/// <summary>
	/// Same range and exception contract as ClientReconnectDelay.
	/// </summary>
	[ValueLimits(0, Int32.MaxValue)]
	int ServerFailedReconnectDelay
	{
		[Description("Server failed reconnect delay. Number of milliseconds.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	[ValueLimits(0, Int32.MaxValue)]
	int ServerShutdownReconnectDelay
	{
		[Description("Server shutdown reconnect delay. Number of milliseconds.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// Unlike the delays, the lower limit here is -1 rather than 0, so it admits one value the
	/// delays reject. The setter also lists ArgumentException besides ArgumentOutOfRangeException.
	/// </summary>
	[ValueLimits(-1, Int32.MaxValue)]
	int ServerStatusCheckPeriod
	{
		[Description("Server status check period. Number of milliseconds.")]
		get;
		[Throws(typeof(ArgumentException))]
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// The argument is typed as object so any COM client can pass its configuration. Both the
	/// argument and the result are annotated non-null.
	/// </summary>
	[Description("Determines the effective COM instantiation parameters.")]
	[NotNull]
	ComInstantiationParameters GetEffectiveComInstantiationParameters([NotNull] object comConfiguration);

}

}
