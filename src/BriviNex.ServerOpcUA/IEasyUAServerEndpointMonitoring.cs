namespace BriviNex.EasyOpc.UA;

/// <summary>
/// Provides methods and events to monitor OPC UA endpoints on the server side.
/// </summary>
[System.ComponentModel.Description("Provides methods and events to monitor OPC UA endpoints on the server side.")]
[JetBrains.Annotations.PublicAPI]
[BaseLib.Annotations.ExceptionContractAnnotation(true)]
public interface IEasyUAServerEndpointMonitoring : BaseLib.ComponentModel.IReadOnlyStartable
{
	/// <summary>
	/// Raised when the state of the OPC server endpoint has changed.
	/// </summary>
	[System.ComponentModel.Description("Raised when the state of the OPC server endpoint has changed.")]
	[System.ComponentModel.DisplayName("Endpoint State Changed")]
	event EasyUAServerEndpointStateChangedEventHandler EndpointStateChanged;
}
