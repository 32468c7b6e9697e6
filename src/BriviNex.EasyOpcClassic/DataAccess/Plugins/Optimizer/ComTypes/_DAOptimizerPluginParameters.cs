/*
 * Declares the COM-facing contract for the OPC-DA optimizer plug-in's parameters. It holds eight
 * independent on/off switches, one per optimization feature, and four parameter objects named
 * after four of those features (auto-subscribing, parameter bucketing, parameter restricting,
 * request chunking). Every member is declared on an IUnknown-based interface, so COM clients reach
 * it by vtable slot in declaration order. The interface also redeclares the Object members, Clone
 * and StandardName, which recur in the other parameter interfaces here.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.DataAccess.Optimization;
using ComInterfaceType = System.Runtime.InteropServices.ComInterfaceType;

#pragma warning disable 1591

// ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.DataAccess.Plugins.Optimizer.ComTypes
{

/// <summary>
/// Because the interface type is InterfaceIsIUnknown, existing COM clients call members by their
/// position in this declaration, and the GUID is the identity they ask for. Reordering, inserting
/// or removing members, or changing the GUID, breaks clients built against the current layout; new
/// members belong at the end.
/// </summary>
[CLSCompliant(false), ComVisible(true)]
[Description("Contains parameters for OPC-DA Optimizer plug-in.")]
[Guid("62BCF798-6430-438A-84D4-ABCF93F5F9C9")]
[InterfaceKind(ComInterfaceKind.Primary)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _DAOptimizerPluginParameters
{
	// + Object members

	[NotNull]
	[Description("Returns a string that represents the current object.")]
	string ToString();

	/// <summary>
	/// The Object members are redeclared so a COM client can call them through this interface,
	/// which it could not otherwise reach.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	[CanBeNull]
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	Type GetType();

	/// <summary>
	/// DispId 0 is the COM default-member id, so a late-bound client that uses the object as a
	/// plain value gets this string. ImplementedThrough points it at Object.ToString.
	/// </summary>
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

	/// <summary>
	/// The getter is annotated never to return null even though the setter accepts null. The setter
	/// is also declared to throw ArgumentException, so not every string is accepted as a standard
	/// name.
	/// </summary>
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

	[NotNull]
	DAAutoSubscribingParameters AutoSubscribingParameters
	{
		[Description("Contains parameters for OPC-DA auto-subscribing client.")]
		get;
		set;
	}

	/// <summary>
	/// None of the Enable switches carries a declared exception or range, so any combination of
	/// true and false can be assigned.
	/// </summary>
	bool EnableAutoSubscribing
	{
		[Description("Determines whether auto-subscribing is enabled.")]
		get;
		set;
	}

	bool EnableItemCaching
	{
		[Description("Determines whether item caching is enabled.")]
		get;
		set;
	}

	bool EnableParameterBucketing
	{
		[Description("Determines whether parameter bucketing is enabled.")]
		get;
		set;
	}

	bool EnableParameterRestricting
	{
		[Description("Determines whether parameter restricting is enabled.")]
		get;
		set;
	}

	bool EnableServerDatabase
	{
		[Description("Determines whether ProgID database is enabled.")]
		get;
		set;
	}

	bool EnableRequestChunking
	{
		[Description("Determines whether request chunking is enabled.")]
		get;
		set;
	}

	bool EnableRequestMerging
	{
		[Description("Determines whether request merging is enabled.")]
		get;
		set;
	}

	bool EnableSubscriptionBlending
	{
		[Description("Determines whether subscription blending is enabled.")]
		get;
		set;
	}

	/// <summary>
	/// The parameter objects are annotated non-null on read, and each is exposed with both get and
	/// set.
	/// </summary>
	[NotNull]
	DAParameterBucketingParameters ParameterBucketingParameters
	{
		[Description("Contains parameters for OPC-DA parameter bucketing client.")]
		get;
		set;
	}

	[NotNull]
	DAParameterRestrictingParameters ParameterRestrictingParameters
	{
		[Description("Contains parameters for OPC-DA parameter restricting client.")]
		get;
		set;
	}

	[NotNull]
	DARequestChunkingParameters RequestChunkingParameters
	{
		[Description("Contains parameters for OPC-DA request chunking client.")]
		get;
		set;
	}

}

}
