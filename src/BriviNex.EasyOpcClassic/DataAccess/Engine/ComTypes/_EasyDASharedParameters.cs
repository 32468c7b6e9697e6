/*
 * Declares the COM-visible, IUnknown-based view of the parameters that all component instances
 * share. It groups four nested parameter objects: client, engine, machine and topic. Each of these
 * is marked non-null, with null recorded as an invalid value paired with ArgumentNullException. A
 * Reset method restores defaults. The re-declared object members, Clone and StandardName come
 * first, and the declaration order fixes the layout that COM clients bind to.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{
/// <summary>
/// Parameters that are always shared by all instances of the component.
/// </summary>
[Guid("5650C287-F671-48AC-AFBE-949CD3CD4A28"), ComVisible(true)]
[CLSCompliant(false)]
[Description("Parameters that are always shared by all instances of the component.")]
[InterfaceKind(ComInterfaceKind.ComSpecific)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _EasyDASharedParameters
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
	/// The argument may be null; new makes the method part of this interface's own member list.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	new bool Equals([CanBeNull] object obj);

	/// <summary>
	/// Objects that Equals reports as equal must return equal hash codes.
	/// </summary>
	[Description("Returns a hash code for the current object.")]
	new int GetHashCode();

	/// <summary>
	/// ThrowsNothing marks the call as not throwing; the returned Type may be null.
	/// </summary>
	[CanBeNull, ThrowsNothing]
	[Description("Gets the Type of the current Link.")]
	new Type GetType();

	// PROPERTIES

	[ImplementedThrough(typeof(object), "ToString")]
	[CanBeNull, DispId(0)]
	string DisplayString { [Description("The display string for the current object.")] get; }

	/// <summary>
	/// The copy is typed as object, so COM callers must query it for the interface they need.
	/// </summary>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	new object Clone();

	/// <summary>
	/// Never null when read; the setter accepts null.
	/// </summary>
	[NotNull]
	new string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }

	// ReSharper restore UnassignedGetOnlyAutoProperty
	// ReSharper restore UnusedMemberInSuper.Global

	#endregion


	#region Instance properties

	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	EasyDAClientParameters ClientParameters { [Description("Contains parameters that influence operations that target a specific OPC server as a whole.")] get; set; }

	/// <summary>
	/// Typed as the class EasyDAEngineParameters, and the InvalidValue attribute pairs null with
	/// ArgumentNullException.
	/// </summary>
	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	EasyDAEngineParameters EngineParameters { [Description("Contains parameters that influence the behavior of the component on the engine (global) level.")] get; set; }

	/// <summary>
	/// This object comes from the BriviNex.EasyOpc.Engine namespace rather than the DataAccess one,
	/// and like the others it is marked non-null.
	/// </summary>
	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	EasyMachineParameters MachineParameters { [Description("Contains parameters related to operations that target a specific computer but not a specific OPC server, such as browsing for OPC servers using various methods.")] get; set; }

	/// <summary>
	/// Typed as the class EasyDATopicParameters; the InvalidValue attribute pairs null with
	/// ArgumentNullException.
	/// </summary>
	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	EasyDATopicParameters TopicParameters { [Description("Contains parameters that influence operations that target a specific OPC item.")] get; set; }

	/// <summary>
	/// Restores the defaults of the shared parameters declared here.
	/// </summary>
	[Description("Sets the object properties back to their defaults.")]
	void Reset();

	#endregion


	// No additional events
}
}
