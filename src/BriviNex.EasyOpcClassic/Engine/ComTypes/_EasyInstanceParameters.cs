/*
 * Declares the COM contract for parameters that affect only one component instance. These are the
 * plug-in configuration and setup collections, switches for cache persistence and for three client
 * implementations, and a persistence key that keeps persisted data of different instances apart.
 * Unlike the other parameter interfaces in this group, its member set comes from
 * _ComponentParameters, and it adds Reset to restore defaults. Collection properties reject null
 * on assignment, while the string key accepts null and still reads back non-null.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Testing;
using ComInterfaceType = System.Runtime.InteropServices.ComInterfaceType;

#pragma warning disable 1591

// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.Engine.ComTypes
{

[CLSCompliant(false), ComVisible(true)]
[Description("Contains parameters that influence the behavior of just this instance of the component.")]
[Guid("DC7C6223-9248-476F-B514-8824569AF7A1")]
[InterfaceKind(ComInterfaceKind.Primary)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_ComponentParameters))]
public interface _EasyInstanceParameters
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
	/// The InvalidValue attribute names null as the rejected value, paired with
	/// ArgumentNullException. ItemNotNull declares that no element of the collection is null.
	/// </summary>
	[ItemNotNull]
	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	ConfigurationPartCollection PluginConfigurations
	{
		[Description("Configurations of plug-ins for the client object instance.")]
		[ThrowsNothing]
		get;
		[Throws(typeof(ArgumentNullException))]
		set;
	}

	/// <summary>
	/// Follows the same null rules as PluginConfigurations: the getter is declared not to throw,
	/// and assigning null is declared to raise ArgumentNullException.
	/// </summary>
	[ItemNotNull]
	[NotNull]
	[InvalidValue(null, typeof(ArgumentNullException))]
	PluginSetupCollection PluginSetups
	{
		[Description("Setups of plug-ins for the client object instance.")]
		[ThrowsNothing]
		get;
		[Throws(typeof(ArgumentNullException))]
		set;
	}

	/// <summary>
	/// Declared not to throw, unlike several setters on this interface.
	/// </summary>
	[Description("Sets the object properties back to their defaults.")]
	[ThrowsNothing]
	void Reset();

	bool EnableCachePersistence
	{
		[Description("Determines whether information cached by the client will be persisted.")]
		get;
		set;
	}

	/// <summary>
	/// The three client switches (native, NET API, service) are independent bools with no declared
	/// exceptions, so any combination, including all false, can be assigned.
	/// </summary>
	bool EnableNativeClient
	{
		[Description("Determines whether the OPC client implemented in native code is enabled.")]
		get;
		set;
	}

	bool EnableNetApiClient
	{
		[Description("Determines whether the client implemented using OPC NET API is enabled.")]
		get;
		set;
	}

	bool EnableServiceClient
	{
		[Description("Determines whether the OPC client implemented through service provider is enabled.")]
		get;
		set;
	}

	/// <summary>
	/// The getter is annotated non-null while the setter accepts null. Unlike StandardName, no
	/// exception is declared for the setter.
	/// </summary>
	[NotNull]
	string PersistenceKey
	{
		[Description("Allows to separate persistent data for different instances of the object.")]
		get;
		[param: CanBeNull]
		set;
	}

}

}
