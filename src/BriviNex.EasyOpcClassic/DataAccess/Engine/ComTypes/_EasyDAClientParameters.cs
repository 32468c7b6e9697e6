/*
 * Declares the COM-visible view of the parameters that apply to one OPC server as a whole. COM
 * clients reach the object's members through this interface rather than through the .NET class.
 * The first group re-declares object's ToString, Equals, GetHashCode and GetType with new,
 * alongside Clone and StandardName, so that COM callers can reach them. The second group holds the
 * server-level settings: delays, periods and timeouts in milliseconds, three queue sizes, a browse
 * chunk count, a case-sensitivity flag and the COM instantiation settings. Because the interface
 * is IUnknown-based, members are laid out in declaration order, so reordering or inserting members
 * changes the layout that compiled COM clients depend on.
 */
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
/// Contains parameters that influence operations that target a specific OPC server a whole.
/// </summary>
[Guid("01B11212-1C62-4CCE-A841-602B13200F15"), ComVisible(true)]
[CLSCompliant(false)]
[Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
[InterfaceKind(ComInterfaceKind.ComSpecific)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_EasyClientParameters))]
public interface _EasyDAClientParameters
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
	/// The argument may be null; new hides object.Equals so that the method becomes part of this
	/// interface's own member list.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	new bool Equals([CanBeNull] object obj);

	/// <summary>
	/// By the .NET contract, objects that Equals reports as equal must return equal hash codes.
	/// </summary>
	[Description("Returns a hash code for the current object.")]
	new int GetHashCode();

	/// <summary>
	/// ThrowsNothing marks GetType as not throwing, while CanBeNull still allows a null result.
	/// </summary>
	[CanBeNull, ThrowsNothing]
	[Description("Gets the Type of the current instance.")]
	new Type GetType();

	// PROPERTIES

	[ImplementedThrough(typeof(object), "ToString")]
	[CanBeNull, DispId(0)]
	string DisplayString { [Description("The display string for the current object.")] get; }

	/// <summary>
	/// The copy comes back typed as object, so a COM caller must query it for the interface it
	/// needs.
	/// </summary>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	new object Clone();

	/// <summary>
	/// The getter never returns null, but the setter accepts null, as the CanBeNull on set shows.
	/// </summary>
	[NotNull]
	new string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }

	// ReSharper restore UnassignedGetOnlyAutoProperty
	// ReSharper restore UnusedMemberInSuper.Global

	#endregion


	#region Methods and properties

	int ClientReconnectDelay { [Description("Client reconnect delay. Number of milliseconds.")] get; set; }

	/// <summary>
	/// Both the stored value and any assigned value are marked NotNull.
	/// </summary>
	[NotNull]
	ComInstantiationParameters ComInstantiationParameters { [Description("Contains parameters that influence instantiation of OPC servers.")] get; set; }

	/// <summary>
	/// This delay and the next one are kept separate, one for failure and one for shutdown, so each
	/// cause can wait a different time before reconnecting.
	/// </summary>
	int ServerFailedReconnectDelay { [Description("Server failed reconnect delay. Number of milliseconds.")] get; set; }

	int ServerShutdownReconnectDelay { [Description("Server shutdown reconnect delay. Number of milliseconds.")] get; set; }

	int ServerStatusCheckPeriod { [Description("Server status check period. Number of milliseconds.")] get; set; }

	/// <summary>
	/// The configuration argument is untyped object and must not be null; the result is marked as
	/// never null.
	/// </summary>
	[Description("Determines the effective COM instantiation parameters.")]
	[NotNull]
	ComInstantiationParameters GetEffectiveComInstantiationParameters([NotNull] object comConfiguration);

	/// <summary>
	/// This is the per-interval limit; the next property is the limit on the whole processing.
	/// </summary>
	int TopicProcessingIntervalTimeout { [Description("Topic processing interval timeout. Number of milliseconds.")] get; set; }

	int TopicProcessingTotalTimeout { [Description("Topic processing total timeout. Number of milliseconds.")] get; set; }

	bool ElementNameCaseSensitive { [Description("Indicates whether the element names in the OPC server are case sensitive.")] get; set; }

	/// <summary>
	/// Unlike the millisecond settings around it, the three queue sizes are counts with no time
	/// unit.
	/// </summary>
	int RequestQueueSize { [Description("Size of the internal queue that holds requests related to operations on OPC items.")] get; set; }

	int LinkCallbackQueueSize { [Description("Size of the internal queue that holds callback data from the OPC server.")] get; set; }

	int ResponseQueueSize { [Description("Size of the internal queue that holds responses related to operations on OPC items.")] get; set; }

	/// <summary>
	/// The number of nodes asked for in each browse call, not a time value.
	/// </summary>
	int BrowseNodesChunk { [Description("Number of nodes requested in one call when browsing for OPC branches or leaves.")] get; set; }

	int TopicRetrialPeriod { [Description("Topic retrial period. Number of milliseconds.")] get; set; }

	#endregion


	#region Events

	// No events

	#endregion
}
}
