namespace BriviNex.BaseLib.Communication;

/// <summary>
/// Indicates the state of a communication connection.
/// </summary>
/// <remarks>
/// The first four values are those of the older <see cref="ConnectionState"/>, so that stored or
/// compared integers keep their meaning.
/// </remarks>
[CLSCompliant(true)]
[ComVisible(true)]
[Description("Indicates the state of a communication connection.")]
[Designable(true)]
public enum CommunicationConnectionState
{
	/// <summary>
	/// Disconnected. The default, so an unset state reads as disconnected.
	/// </summary>
	[Description("Disconnected.")]
	Disconnected = 0,

	/// <summary>
	/// Connecting.
	/// </summary>
	[Description("Connecting.")]
	Connecting = 1,

	/// <summary>
	/// Connected.
	/// </summary>
	[Description("Connected.")]
	Connected = 2,

	/// <summary>
	/// Disconnecting.
	/// </summary>
	[Description("Disconnecting.")]
	Disconnecting = 3,

	/// <summary>
	/// Disconnected, and waiting for the retrial delay before the connection is checked again.
	/// </summary>
	[Description("Waiting before the connection is checked again.")]
	ConnectionCheckingDelay = 4,

	/// <summary>
	/// Not connected; the same as <see cref="Disconnected"/>.
	/// </summary>
	[Description("Not connected.")]
	NotConnected = Disconnected,

	/// <summary>
	/// Closed; the same as <see cref="Disconnected"/>.
	/// </summary>
	[Description("Closed.")]
	Closed = Disconnected,

	/// <summary>
	/// Opening; the same as <see cref="Connecting"/>.
	/// </summary>
	[Description("Opening.")]
	Opening = Connecting,

	/// <summary>
	/// The state is not settled yet (the connection is being established or re-established); the same as
	/// <see cref="Connecting"/>.
	/// </summary>
	[Description("Unknown (connecting or reconnecting).")]
	Unknown = Connecting,

	/// <summary>
	/// Open; the same as <see cref="Connected"/>.
	/// </summary>
	[Description("Open.")]
	Open = Connected,

	/// <summary>
	/// Opened; the same as <see cref="Connected"/>.
	/// </summary>
	[Description("Opened.")]
	Opened = Connected,

	/// <summary>
	/// Closing; the same as <see cref="Disconnecting"/>.
	/// </summary>
	[Description("Closing.")]
	Closing = Disconnecting,
}
