using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Communication.ComTypes;

/// <summary>
/// Provides data for events that describe a change in a connected condition.
/// </summary>
/// <exclude/>
[ComVisible(true)]
[CLSCompliant(false)]
[Description("Provides data for events that describe a change in a connected condition.")]
[Guid("E7334EA9-B0B2-4360-B9D7-6CC2978F3211")]
[InterfaceKind(ComInterfaceKind.Object)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_OperationEventArgs))]
public interface _ConnectedConditionChangedEventArgs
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
	/// The state of the connection.
	/// </summary>
	[ValidValues(typeof(CommunicationConnectionState))]
	CommunicationConnectionState ConnectionState { [Description("Indicates the state of the connection.")] get; set; }

	/// <summary>
	/// Whether the connection state is connected.
	/// </summary>
	bool IsConnected { [Description("Indicates whether the object is now connected.")] get; }

	/// <summary>
	/// When disconnected, the time to the next reconnection attempt, in milliseconds.
	/// </summary>
	int RetrialDelay { [Description("When disconnected, time to next reconnection attempt. In milliseconds.")] get; set; }

	/// <summary>
	/// The statistics of the connected condition.
	/// </summary>
	[NotNull]
	ConnectedConditionStatistics Statistics { [Description("Statistics of the connected condition.")] get; }

	/// <summary>
	/// Status information corresponding to the contents of the event arguments.
	/// </summary>
	StatusInfo StatusInfo { [Description("Status information corresponding to the contents of the event arguments.")] get; }
}
