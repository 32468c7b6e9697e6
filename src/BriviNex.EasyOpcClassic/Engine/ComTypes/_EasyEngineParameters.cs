/*
 * Declares the COM contract for engine-wide parameters, described as shared by all engine object
 * instances. They are a garbage collection period and a worker sleep delay, both in milliseconds,
 * and a default event queue size. Each is an integer with a declared range, and its setter is
 * annotated to throw when a value is outside that range. The Object members, Clone and
 * StandardName follow the same pattern as the other parameter interfaces.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using ComInterfaceType = System.Runtime.InteropServices.ComInterfaceType;

#pragma warning disable 1591

// ReSharper disable InconsistentNaming
namespace BriviNex.EasyOpc.Engine.ComTypes
{

[CLSCompliant(false), ComVisible(true)]
[Description("Contains parameters that are perpetually shared among all instances of engine objects.")]
[Guid("E3F3B427-05D2-4552-A4A2-989DC1652C00")]
[InterfaceKind(ComInterfaceKind.Primary)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _EasyEngineParameters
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
	/// The lower limit is -1, not 0. The setter lists ArgumentException as well as
	/// ArgumentOutOfRangeException, so it has two declared failure kinds.
	/// </summary>
	[ValueLimits(-1, Int32.MaxValue)]
	int GarbageCollectionPeriod
	{
		[Description("Garbage collection period. Number of milliseconds.")]
		get;
		[Throws(typeof(ArgumentException))]
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// The lower limit is 1, so zero is out of range. Assigning 0 falls below the interval 1 to
	/// Int32.MaxValue, which is the case the setter's declared ArgumentOutOfRangeException covers.
	/// </summary>
	[ValueLimits(1, Int32.MaxValue)]
	int WorkerSleepDelay
	{
		[Description("Worker sleep delay. Number of milliseconds.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// Also limited to at least 1, so a queue size of 0 or any negative size is outside the
	/// declared range.
	/// </summary>
	[ValueLimits(1, Int32.MaxValue)]
	int DefaultEventQueueSize
	{
		[Description("Default event queue size.")]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

}

}
