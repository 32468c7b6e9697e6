using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{
/// <summary>
/// Contains optimization parameters that reduce the load on the OPC server by keeping the connections open should
/// they be soon needed again.
/// </summary>
[Guid("2BB466D5-E213-480F-8966-47AC99AAA5CF"), ComVisible(true)]
[CLSCompliant(false)]
[Description("Contains optimization parameters that reduce the load on the OPC server by keeping the connections open should they be soon needed again.")]
[InterfaceKind(ComInterfaceKind.ComSpecific)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _EasyDAClientHoldPeriods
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
	/// Equals and GetHashCode are redeclared together so COM clients see both; any change to how
	/// one compares values must keep the other consistent.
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
	/// Clone returns object rather than the concrete type because the interface mirrors the class
	/// surface; callers must cast the result.
	/// </summary>
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	new object Clone();

	/// <summary>
	/// The getter is declared NotNull while the setter accepts null, so assigning null is expected
	/// to read back as a non-null value.
	/// </summary>
	[NotNull]
	new string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [CanBeNull] set; }

	// ReSharper restore UnassignedGetOnlyAutoProperty
	// ReSharper restore UnusedMemberInSuper.Global

	#endregion


	// No additional methods


	#region Instance properties

	int ItemDetach { [Description("After an Item object is detached (UnsubscribeItem after SubscribeItem), connection to the OPC item will be maintained at least for the time period specified here.")] get; set; }

	/// <summary>
	/// The hold periods are minimums, not exact times: a connection may stay open longer than the
	/// value set here.
	/// </summary>
	int ServerDetach { [Description("After a server object is detached, connection to the OPC server will be maintained at least for the time period specified here.")] get; set; }

	/// <summary>
	/// TopicRead and TopicWrite are kept separate, so a connection used by both reads and writes
	/// can be held for different periods depending on the last call.
	/// </summary>
	int TopicRead { [Description("After an item read call, connection to an OPC item will be maintained at least for the time period specified here.")] get; set; }

	int TopicWrite { [Description("After an item write call, connection to an OPC item will be maintained at least for the time period specified here.")] get; set; }

	#endregion


	// No additional events
}
}
