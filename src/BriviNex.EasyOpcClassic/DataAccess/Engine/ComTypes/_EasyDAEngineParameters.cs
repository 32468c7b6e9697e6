using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.Engine.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{
/// <summary>
/// Contains parameters that are perpetually shared among all instances of the OPC Data Access client object.
/// </summary>
[Guid("D13AF090-3CB0-4066-8D8D-C43E3D73A2DD"), ComVisible(true)]
[CLSCompliant(false)]
[Description("Contains parameters that are perpetually shared among all instances of the OPC Data Access client object.")]
[InterfaceKind(ComInterfaceKind.ComSpecific), MembersFrom(typeof(_EasyEngineParameters))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _EasyDAEngineParameters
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
	/// These Object members are redeclared for COM clients; equality compares the parameter values.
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
	/// Because these engine parameters are shared by all client instances, modifying a clone does
	/// not change the shared settings.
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

	int GarbageCollectionPeriod { [Description("Garbage collection period. Number of milliseconds.")] get; set; }

	/// <summary>
	/// WorkerSleepDelay and GarbageCollectionPeriod are in milliseconds; DefaultEventQueueSize is a
	/// count, not a time.
	/// </summary>
	int WorkerSleepDelay { [Description("Worker sleep delay. Number of milliseconds.")] get; set; }

	int DefaultEventQueueSize { [Description("Default event queue size.")] get; set; }

	/// <summary>
	/// MaxClientAge and MaxTopicAge are limits in milliseconds.
	/// </summary>
	int MaxClientAge { [Description("Maximum client age. Number of milliseconds.")] get; set; }

	int MaxTopicAge { [Description("Maximum topic age. Number of milliseconds.")] get; set; }

	#endregion


	// No additional events
}
}
