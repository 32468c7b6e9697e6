namespace BriviNex.EasyOpc.UA.Services.Internal;

/// <summary>
/// Provides methods and events to monitor the OPC UA subscription on the server side.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface IEasyUAServerSubscriptionMonitoring
{
	/// <summary>
	/// Reading the count never throws, so monitoring code can sample it freely.
	/// </summary>
	[BaseLib.Annotations.ThrowsNothing]
	int ClientSubscriptionCount
	{
		// The count reflects the client subscriptions currently known to the server, which created
		// and deleted events add to and remove from.
		get;
	}

	/// <summary>
	/// Raised when a client subscription is created in the server.
	/// </summary>
	[System.ComponentModel.Description("Raised when a client subscription is created in the server.")]
	event EasyUAClientSubscriptionLifecycleEventHandler ClientSubscriptionCreated;

	/// <summary>
	/// Raised when a client subscription is changed in the server.
	/// </summary>
	[System.ComponentModel.Description("Raised when a client subscription is changed in the server.")]
	event EasyUAClientSubscriptionLifecycleEventHandler ClientSubscriptionChanged;

	/// <summary>
	/// Raised when a client subscription is deleted from the server.
	/// </summary>
	[System.ComponentModel.Description("Raised when a client subscription is deleted from the server.")]
	event EasyUAClientSubscriptionLifecycleEventHandler ClientSubscriptionDeleted;
}
