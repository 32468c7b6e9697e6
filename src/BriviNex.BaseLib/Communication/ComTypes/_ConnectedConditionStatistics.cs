using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Communication.ComTypes;

/// <summary>
/// Contains statistics for a connected condition.
/// </summary>
/// <exclude/>
[ComVisible(true)]
[CLSCompliant(false)]
[Description("Contains statistics for a connected condition.")]
[Guid("1B6FEBE2-3553-4F44-9539-EC61F4657AC1")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Info))]
public interface _ConnectedConditionStatistics
{
	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	[NotNull, Description("Returns a string that represents the current object.")]
	string ToString();

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	[Description("Determines whether the specified object is equal to the current object.")]
	bool Equals([CanBeNull] object obj);

	/// <summary>
	/// Returns a hash code for the current object.
	/// </summary>
	[Description("Returns a hash code for the current object.")]
	int GetHashCode();

	/// <summary>
	/// Gets the Type of the current instance.
	/// </summary>
	[CanBeNull, ThrowsNothing, Description("Gets the Type of the current instance.")]
	Type GetType();

	/// <summary>
	/// The display string for the current object.
	/// </summary>
	[DispId(0)]
	[ImplementedThrough(typeof(object), nameof(ToString))]
	[CanBeNull]
	string DisplayString { [Description("The display string for the current object.")] get; }

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	[NotNull, Description("Creates a new object that is a copy of the current instance.")]
	object Clone();

	/// <summary>
	/// Statistics of the connected state.
	/// </summary>
	[NotNull]
	AutomatonStateStatistics ConnectedState { [Description("Statistics of the connected state.")] get; }

	/// <summary>
	/// Statistics of the connecting state.
	/// </summary>
	[NotNull]
	AutomatonStateStatistics ConnectingState { [Description("Statistics of the connecting state.")] get; }

	/// <summary>
	/// The number of connection attempts since the connected state was last left.
	/// </summary>
	int CurrentConnectionAttemptCount { [Description("The number of connection attempts since the connected state was last left.")] get; }

	/// <summary>
	/// Statistics of the disconnected state.
	/// </summary>
	[NotNull]
	AutomatonStateStatistics DisconnectedState { [Description("Statistics of the disconnected state.")] get; }

	/// <summary>
	/// Statistics of the disconnecting state.
	/// </summary>
	[NotNull]
	AutomatonStateStatistics DisconnectingState { [Description("Statistics of the disconnecting state.")] get; }

	/// <summary>
	/// A dictionary of statistics for the states, keyed by the state name.
	/// </summary>
	[NotNull]
	System.Collections.IDictionary StateDictionary { [Description("A dictionary of statistics for the states, keyed by the state name.")] get; }

	/// <summary>
	/// Statistics of the unconnected state (any state other than connected).
	/// </summary>
	[NotNull]
	AutomatonStateStatistics UnconnectedState { [Description("Statistics of the unconnected state (any state other than connected).")] get; }
}
