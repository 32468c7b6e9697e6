using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using Opc.Ua;
using Opc.Ua.Client;


namespace BriviNex.EasyOpc.UA.Toolkit
{
	// ReSharper disable once PartialTypeWithSinglePart
	internal partial class UAClientMonitoredItemBase
	{
		#region CreateSdkMonitoredItem()

		/// <summary>
		/// Creates new SDK monitored item.
		/// </summary>
		/// <param name="sdkMonitoredItemTemplate">Template SDK monitored item to take the configuration parameters from.</param>
		/// <param name="clientSession"></param>
		/// <param name="updateContextItem"></param>
		/// <returns></returns>
		[NotNull]
		// ReSharper disable once SuggestBaseTypeForParameter
		private ToolkitMonitoredItem CreateSdkMonitoredItem([NotNull] MonitoredItem sdkMonitoredItemTemplate, [NotNull] UAClientSession clientSession,
			[NotNull] UAUpdateContextItem updateContextItem)
		{
			// Validate arguments using CodeContracts
			ContractUtils.RequiresNotNull(sdkMonitoredItemTemplate, "sdkMonitoredItemTemplate");
			ContractUtils.RequiresNotNull(clientSession, "clientSession");
			ContractUtils.RequiresNotNull(updateContextItem, "updateContextItem");

			// Validate the result using CodeContracts
			ContractUtils.EnsuresNotNullResult<MonitoredItem>();

            return null;
        }
		#endregion


		#region DestroySdkMonitoredItem()

		/// <summary>
		/// Destroys SDK monitored item.
		/// </summary>
		/// <param name="sdkMonitoredItem">SDK monitored item to destroy.</param>
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private void DestroySdkMonitoredItem([NotNull] MonitoredItem sdkMonitoredItem)
		{
			// Validate arguments using CodeContracts
			ContractUtils.RequiresNotNull(sdkMonitoredItem, "sdkMonitoredItem");


		}
		#endregion


		#region InternalDisconnect()
		/// <summary>
		/// Disconnect from the SDK subscription to disable the monitored item from the monitoring process.
		/// </summary>
		/// <param name="sdkSubscription">SDK subscription to disconnect from, or null if no such subscription exists.</param>
		/// <param name="affectSdkMonitoredItem">True to affect the SDK monitored item, false to just release the reference.</param>
		private void InternalDisconnect([CanBeNull] Subscription sdkSubscription, bool affectSdkMonitoredItem)

		{
			// The same contract as Disconnect: a subscription is required only when the SDK item
			// is affected, and afterwards no SDK item is attached.
			Contract.Requires(!affectSdkMonitoredItem || (sdkSubscription != null));
			Contract.Ensures(this.SdkMonitoredItem == null);
		}
		#endregion


		#region MonitoredItem_Notification()
		/// <summary>
		/// Called when monitored item notification arrives.
		/// </summary>
		/// <param name="sdkMonitoredItem">SDK monitored item.</param>
		/// <param name="sdkMonitoredItemNotificationEventArgs"></param>
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private void MonitoredItem_Notification([NotNull] MonitoredItem sdkMonitoredItem,
			[NotNull] MonitoredItemNotificationEventArgs sdkMonitoredItemNotificationEventArgs)
		{
			// Validate arguments using CodeContracts
			ContractUtils.RequiresNotNull(sdkMonitoredItem, "sdkMonitoredItem");
			ContractUtils.RequiresNotNull(sdkMonitoredItemNotificationEventArgs, "sdkMonitoredItemNotificationEventArgs");

			// Call the specialized method
			this.OnSdkNotification(sdkMonitoredItem, sdkMonitoredItemNotificationEventArgs);
		}
		#endregion


		#region RemoveFromSdkSubscriptionAndDestroy()
		/// <summary>
		/// Removes the SDK monitored item from the SDK subscription and destroys it.
		/// </summary>
		/// <param name="sdkSubscription">SDK subscription to remove the item from. If null, the specified SDK subscription is ignored.</param>
		/// <param name="sdkMonitoredItem">Item to remove.</param>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"),
		SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"),
		SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		private void RemoveFromSdkSubscriptionAndDestroy([CanBeNull] Subscription sdkSubscription, [NotNull] MonitoredItem sdkMonitoredItem)
		{
			// Validate arguments using CodeContracts
			// The item must be non-null; when a subscription is given, the item is removed from
			// the collection of the given SDK subscription.
			ContractUtils.RequiresNotNull(sdkMonitoredItem, "sdkMonitoredItem");

            // Remove the SDK monitored item from the collection
            if (sdkSubscription != null)
                sdkSubscription.RemoveItem(sdkMonitoredItem);
        }
        #endregion


    }
}
