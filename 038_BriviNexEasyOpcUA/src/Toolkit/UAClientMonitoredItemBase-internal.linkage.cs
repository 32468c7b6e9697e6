using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using Opc.Ua;
using Opc.Ua.Client;


namespace BriviNex.EasyOpc.UA.Toolkit
{
	// ReSharper disable once PartialTypeWithSinglePart
	internal partial class UAClientMonitoredItemBase
	{
		#region Connect()
		/// <summary>
		/// Connect to the SDK subscription to enable the monitored item in the monitoring process.
		/// </summary>
		/// <param name="sdkSubscription">SDK subscription to connect to.</param>
		[SecuritySafeCritical]
		internal void Connect([NotNull] Subscription sdkSubscription)
		{
			// Validate arguments using CodeContracts
			ContractUtils.RequiresNotNull(sdkSubscription, "sdkSubscription");
		}
		#endregion


		#region CreateAndAddToSdkSubscription()
		/// <summary>
		/// Create the SDK monitored item and add it to the SDK subscription.
		/// </summary>
		/// <param name="clientSession"></param>
		/// <param name="sdkSubscription"></param>
		/// <param name="updateContextItem"></param>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"),
		SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		internal void CreateAndAddToSdkSubscription([NotNull] UAClientSession clientSession, [NotNull] Subscription sdkSubscription,
			[NotNull] UAUpdateContextItem updateContextItem)
		{
			// Validate arguments using CodeContracts
			ContractUtils.RequiresNotNull(clientSession, "clientSession");
			ContractUtils.RequiresNotNull(sdkSubscription, "sdkSubscription");
			ContractUtils.RequiresNotNull(updateContextItem, "updateContextItem");
			Contract.Requires<ArgumentException>(sdkSubscription.DefaultItem != null, "The DefaultItem must be specified in the Subscription.");
			Contract.Requires<InvalidOperationException>(SdkMonitoredItem == null);
			ContractUtils.RequiresNotNullState(this.ClientSubscription, Resource1.UAClientMonitoredItemBase_CreateAndAddToSdkSubscription_ClientSubscriptionNull);
			Contract.Ensures(this.SdkMonitoredItem != null);
		}
		#endregion


		#region Disconnect()
		/// <summary>
		/// Disconnect from the SDK subscription to disable the monitored item from the monitoring process.
		/// </summary>
		/// <param name="sdkSubscription">SDK subscription to disconnect from, or null if no such subscription exists.</param>
		/// <param name="affectSdkMonitoredItem">True to affect the SDK monitored item, false to just release the reference.</param>
		internal void Disconnect([CanBeNull] Subscription sdkSubscription, bool affectSdkMonitoredItem)

		{
			// Affecting the SDK item requires a subscription to remove it from; with false, a null
			// subscription is allowed and only the reference is dropped. Either way, no SDK item
			// remains attached afterwards.
			Contract.Requires(!affectSdkMonitoredItem || (sdkSubscription != null));
			Contract.Ensures(this.SdkMonitoredItem == null);
		}
		#endregion


		#region FinalizeInternalDisconnect()
		/// <summary>
		/// Finalizes the INTERNAL disconnect from the subscription. Additional work done at inner levels of inheritance (such as the client monitored item)
		/// most likely need to be released after this method is called.
		/// </summary>
		internal void FinalizeInternalDisconnect()
		{
			// Release the reference
			this.InternalClientSubscription = null;
		}
		#endregion


        #region Refresh()
        /// <summary>
        /// Refreshes the SDK monitored item with a new configuration. Either no SDK monitored item exists or it exists and all changes must be applied.
        /// </summary>
        /// <param name="updateContext"></param>
        internal void Refresh([NotNull] UAUpdateContext updateContext)
        {
	        // Validate arguments using CodeContracts
	        ContractUtils.RequiresNotNull(updateContext, "updateContext");
        }

        #endregion


        #region ResetAttributesModified()
		/// <summary>
		/// Resets the AttributesModified property of the SDK monitored item.
		/// </summary>
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		internal void ResetAttributesModified()
		{
			// With no SDK item attached this does nothing, so it may be called in any state.
			if (this.SdkMonitoredItem == null)
				return;
			this.SdkMonitoredItem.SetInternalAttributesModified(false);
		}
		#endregion
	}
}
