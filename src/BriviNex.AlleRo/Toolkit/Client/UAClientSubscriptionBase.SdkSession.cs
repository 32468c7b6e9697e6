using System.Globalization;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

// The calls that bring the SDK subscription in line with the server: creating it in the SDK session, and
// applying the monitored item changes made on it.
partial class UAClientSubscriptionBase
{
	/// <summary>
	/// Applies the pending changes of the SDK subscription (monitored items deleted, modified and added) to the
	/// server, in one transaction of the SDK.
	/// </summary>
	/// <param name="sdkSubscription">The SDK subscription.</param>
	/// <returns>An exception if the changes could not be applied, <c>null</c> on success.</returns>
	/// <remarks>
	/// Failures of individual monitored items are not reported here; the SDK stores them in the status of each
	/// monitored item.
	/// </remarks>
	[CanBeNull]
	internal Exception ApplySdkSubscriptionChanges([NotNull] Opc.Ua.Client.Subscription sdkSubscription)
	{
		sdkSubscription.RequiresNotNull(nameof(sdkSubscription));

		return InternalClientSession.ClientEngine.PerformSdkAction(UASdkCallType.Target, "Subscription.ApplyChanges",
			diagnostics => diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "subscription.Id = {0}", sdkSubscription.Id),
			_ => { },
			sdkSubscription.ApplyChanges);
	}

	/// <summary>
	/// Creates a new SDK subscription from the default subscription of the virtual session, adds it to the SDK
	/// session, creates it on the server and checks the values that the server has revised.
	/// </summary>
	/// <param name="virtualSession">The virtual session.</param>
	/// <param name="sdkSubscription">The SDK subscription created, or <c>null</c> on failure.</param>
	/// <param name="warnings">The warnings that setting up the subscription has produced, or <c>null</c> on failure.</param>
	/// <returns>An exception if the subscription could not be created, <c>null</c> on success.</returns>
	[CanBeNull]
	private Exception CreateAndAddToSdkSession([NotNull] UAVirtualSession virtualSession,
		[CanBeNull] out Opc.Ua.Client.Subscription sdkSubscription,
		[CanBeNull, ItemNotNull] out List<Exception> warnings)
	{
		virtualSession.RequiresNotNull(nameof(virtualSession));

		sdkSubscription = null;
		warnings = null;

		CreateSdkSubscription(virtualSession.DefaultSdkSubscription, out var sdkTempSubscription, out var tempWarnings);
		InternalClientSession.AddSdkSubscription(sdkTempSubscription, virtualSession);

		// Creating on the server gives the subscription its Id and the revised values, which are then checked.
		var exception = InternalClientSession.ClientEngine.PerformSdkAction(UASdkCallType.Target, "Subscription.Create",
			_ => { },
			diagnostics => diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "subscription.Id = {0}", sdkTempSubscription.Id),
			sdkTempSubscription.Create)
			?? TryCheckSdkSubscription(sdkTempSubscription);
		if (exception is not null)
		{
			// The subscription does not stay in the SDK session when it could not be created or is not acceptable.
			RemoveFromSdkSessionAndDestroy(sdkTempSubscription, virtualSession);
			return exception;
		}

		sdkSubscription = sdkTempSubscription;
		warnings = tempWarnings;
		return null;
	}
}
