/*
 * Declares internal handler signatures for session creation, activation and closing; the create
 * and activate handlers receive the request together with an exception that can be null.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{
	internal delegate void ActivateSessionEventHandler([JetBrains.Annotations.NotNull] Opc.Ua.ActivateSessionRequest activateSessionRequest, [JetBrains.Annotations.CanBeNull] Exception exception);

	/// <summary>
	/// Handlers get only the session ID, which can be null, so they must check it before use.
	/// </summary>
	internal delegate void CloseSessionEventHandler([JetBrains.Annotations.CanBeNull] Opc.Ua.NodeId? sessionId);

	internal delegate void CreateSessionEventHandler([JetBrains.Annotations.NotNull] Opc.Ua.CreateSessionRequest createSessionRequest, [JetBrains.Annotations.CanBeNull] Exception exception);
}
