/*
 * Declares the COM-visible, IUnknown-based view of the parameters owned by a single OPC-DA client
 * instance. Besides the re-declared object members, Clone and StandardName, it holds three
 * switches that enable the native, OPC NET API and service-provider clients. It also holds two
 * plug-in collections, three nested parameter objects for hold periods, mode and timeouts, and a
 * Reset that restores defaults. Members are laid out in declaration order, so their order must
 * stay fixed for existing COM clients.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.Engine.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{
/// <summary>
/// Contains parameters that influence the behavior of just this instance of the OPC-DA client component.
/// </summary>
[Guid("6ADD0BDF-1390-423D-992C-4E78A6FE91BF"), ComVisible(true)]
[CLSCompliant(false)]
[Description("Contains parameters that influence the behavior of just this instance of the OPC-DA client component.")]
[InterfaceKind(ComInterfaceKind.ComSpecific), MembersFrom(typeof(_EasyInstanceParameters))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _EasyDAInstanceParameters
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
	/// The argument may be null; new hides object.Equals so that it becomes part of the interface's
	/// own member list.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	new bool Equals([CanBeNull] object obj);

	/// <summary>
	/// Objects that Equals reports as equal must return equal hash codes.
	/// </summary>
	[Description("Returns a hash code for the current object.")]
	new int GetHashCode();

	/// <summary>
	/// ThrowsNothing marks the call as not throwing, though the result may be null.
	/// </summary>
	[CanBeNull, ThrowsNothing]
	[Description("Gets the Type of the current instance.")]
	new Type GetType();

	// PROPERTIES

	[ImplementedThrough(typeof(object), "ToString")]
	[CanBeNull, DispId(0)]
	string DisplayString { [Description("The display string for the current object.")] get; }

	/// <summary>
	/// The result is typed as object, so COM callers must query it for the interface they need.
	/// </summary>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	new object Clone();

	/// <summary>
	/// Never null when read; null is accepted on set.
	/// </summary>
	[NotNull]
	new string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }

	// ReSharper restore UnassignedGetOnlyAutoProperty
	// ReSharper restore UnusedMemberInSuper.Global

	#endregion


	bool EnableCachePersistence { [Description("Determines whether information cached by the client will be persisted.")] get; set; }

	/// <summary>
	/// Each client-implementation switch is a separate boolean, so any combination of the three can
	/// be set.
	/// </summary>
	bool EnableNativeClient { [Description("Determines whether the OPC client implemented in native code is enabled.")] get; set; }

	bool EnableNetApiClient { [Description("Determines whether the client implemented using OPC NET API is enabled.")] get; set; }

	bool EnableServiceClient { [Description("Determines whether the OPC client implemented through service provider is enabled.")] get; set; }

	/// <summary>
	/// Both the collection and every element in it are marked non-null, and the InvalidValue
	/// attribute records null as an invalid value paired with ArgumentNullException.
	/// </summary>
	[NotNull, ElementsNotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	ConfigurationPartCollection PluginConfigurations { [Description("Configurations of plug-ins for the client object instance.")] get; set; }

	/// <summary>
	/// The same non-null rules as for the plug-in configurations apply to the collection and to
	/// each element.
	/// </summary>
	[NotNull, ElementsNotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	PluginSetupCollection PluginSetups { [Description("Setups of plug-ins for the client object instance.")] get; set; }

	/// <summary>
	/// Restores the defaults of the properties declared here.
	/// </summary>
	[Description("Sets the object properties back to their defaults.")]
	void Reset();

	/// <summary>
	/// Typed as the class EasyDAClientHoldPeriods rather than an interface, and the InvalidValue
	/// attribute pairs a null value with ArgumentNullException.
	/// </summary>
	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	EasyDAClientHoldPeriods HoldPeriods { [Description("Specifies optimization parameters that reduce the load on the OPC server.")] get; set; }

	/// <summary>
	/// Typed as the class EasyDAClientMode; the InvalidValue attribute pairs null with
	/// ArgumentNullException.
	/// </summary>
	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	EasyDAClientMode Mode { [Description("Specifies common parameters.")] get; set; }

	/// <summary>
	/// Typed as the class EasyDAClientTimeouts; the InvalidValue attribute pairs null with
	/// ArgumentNullException.
	/// </summary>
	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	EasyDAClientTimeouts Timeouts { [Description("Specifies the maximum amount of time the various operations are allowed to take.")] get; set; }


	// No additional events
}
}
