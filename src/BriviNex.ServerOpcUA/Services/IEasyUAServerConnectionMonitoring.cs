using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Services;

/// <summary>
/// Provides methods and events to monitor the OPC UA client connections on the server side.
/// </summary>
[System.ComponentModel.Description("Provides methods and events to monitor the OPC UA client connections on the server side.")]
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[PublicAPI]
[BaseLib.Annotations.ExceptionContractAnnotation(true)]
public interface IEasyUAServerConnectionMonitoring : BaseLib.ComponentModel.IReadOnlyStartable
{
	/// <summary>
	/// Reading the count never throws, so it can be polled from monitoring code at any time.
	/// </summary>
	[BaseLib.Annotations.ThrowsNothing]
	int ClientSessionCount
	{
		get;
	}

	/// <summary>
	/// The connected and disconnected events share one handler type. Subscribers should expect
	/// either event to have no handlers attached.
	/// </summary>
	event EasyUAClientSessionConnectionEventHandler? ClientSessionConnected;

	event EasyUAClientSessionConnectionEventHandler? ClientSessionDisconnected;
}
