namespace BriviNex.EasyOpc.UA.Toolkit.Client;

/// <summary>
/// What a smart disconnect does with a client session.
/// </summary>
internal enum SmartDisconnectTransition
{
	/// <summary>The session is left as it is.</summary>
	None,

	/// <summary>The session is disconnected, and kept for a later reconnection.</summary>
	Disconnect,

	/// <summary>The session is removed from the engine and disposed of.</summary>
	RemoveAndDispose,
}
