using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Engine;
using Opc.Ua;
using Opc.Ua.Client;


namespace BriviNex.EasyOpc.UA.Toolkit
{
	// ReSharper disable once PartialTypeWithSinglePart
	internal partial class UAClientMonitoredItemBase
	{
		#region CreateClientMonitoredItemState()

		/// <summary>
		/// Creates object representing a state of the monitored item during monitoring.
		/// </summary>
		/// <remarks>This method is usually overridden in derived classes to produce a specific modification
		/// of the monitored item state.</remarks>
		/// <returns>Client monitored item state.</returns>
		[NotNull]
		protected virtual UAClientMonitoredItemState CreateClientMonitoredItemState()
		{
			// Validate the result using CodeContracts
			ContractUtils.EnsuresNotNullResult<UAClientMonitoredItemState>();

			// Overrides must return a non-null state, as the postcondition requires.
			return null;
		}
		#endregion


		#region NewSdkMonitoredItem()
		/// <summary>
		/// Creates new SDK monitored item.
		/// </summary>
		/// <param name="sdkMonitoredItemTemplate">Template SDK monitored item to take the configuration parameters from.</param>
		/// <returns>New SDK monitored item.</returns>
		[NotNull, SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
		[SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		protected virtual ToolkitMonitoredItem NewSdkMonitoredItem([NotNull] MonitoredItem sdkMonitoredItemTemplate)
		{
			// Validate arguments using CodeContracts
			ContractUtils.RequiresNotNull(sdkMonitoredItemTemplate, "sdkMonitoredItemTemplate");

			// Validate the result using CodeContracts
			ContractUtils.EnsuresNotNullResult<MonitoredItem>();

			// Overrides must return a non-null SDK item built from the template.
			return null;
		}
		#endregion


		#region OnClientSubscriptionChange()
		/// <summary>
		/// The ClientSubscriptionChange event has occurred.
		/// </summary>
		/// <param name="oldValue">The value passed as the oldValue parameter is the previous value of the property before the change.</param>
		protected virtual void OnClientSubscriptionChange(
			// ReSharper disable once ParameterHidesMember
			[CanBeNull] UAClientSubscription oldValue)
		{
		}
		#endregion


		#region OnMonitoredItemExceptionChange()
		/// <summary>
		/// The OnMonitoredItemExceptionChange event has occurred.
		/// </summary>
		/// <param name="oldValue">The value passed as the oldValue parameter is the previous value of the tested property.</param>
		protected virtual void OnMonitoredItemExceptionChange(
			// ReSharper disable once ParameterHidesMember
			[CanBeNull] Exception oldValue)
		{
		}
		#endregion


		#region OnOperativeChange()
		/// <summary>
		/// The OnOperativeChange event has occurred.
		/// </summary>
		/// <param name="oldValue">The value passed as the oldValue parameter is the previous value of the tested property.</param>
		protected virtual void OnOperativeChange(
			// ReSharper disable once ParameterHidesMember
			bool oldValue)
		{
		}
		#endregion


		#region OnSdkNotification()
		/// <summary>
		/// The OnSdkNotification event has occurred.
		/// </summary>
		/// <remarks>This method is usually overridden in derived classes to produce a specific modification
		/// of the monitored item state.</remarks>
		[SecuritySafeCritical, SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk"),
		SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "sdk"),
		SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		protected virtual void OnSdkNotification([NotNull] MonitoredItem sdkMonitoredItem,
			[NotNull] MonitoredItemNotificationEventArgs sdkMonitoredItemNotificationEventArgs)
		{
			// Validate arguments using CodeContracts
			ContractUtils.RequiresNotNull(sdkMonitoredItem, "sdkMonitoredItem");
			// Derived classes override this to handle notifications; MonitoredItem_Notification
			// forwards each SDK notification here.
			ContractUtils.RequiresNotNull(sdkMonitoredItemNotificationEventArgs, "sdkMonitoredItemNotificationEventArgs");
		}
		#endregion


		#region OnSubscriptionChange()
		/// <summary>
		/// The OnSubscriptionChange event has occurred.
		/// </summary>
		/// <param name="oldValue">The value passed as the oldValue parameter is the previous value of the tested property.</param>
		[SecuritySafeCritical]
		protected override void OnSubscriptionChange(
			// ReSharper disable once ParameterHidesMember
			[CanBeNull] UASubscription oldValue)
		{
			// Call the ancestor
			base.OnSubscriptionChange(oldValue);
			// Update the dependent field
			this.ClientSubscription = (UAClientSubscription) this.Subscription;
		}
		#endregion


		#region SetupSdkMonitoredItem()
		/// <summary>
		/// Sets up all the managed values of the SDK monitored item. This must be repeated after creation as well as during Refresh.
		/// </summary>
		/// <param name="clientSession"></param>
		/// <param name="sdkMonitoredItem"></param>
		/// <param name="updateContextItem"></param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods"),
		SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly"),
		SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
		protected virtual void SetupSdkMonitoredItem([NotNull] UAClientSession clientSession,
			// ReSharper disable once ParameterHidesMember
			[NotNull] ToolkitMonitoredItem sdkMonitoredItem, [NotNull] UAUpdateContextItem updateContextItem)
		{
			// Validate arguments using CodeContracts
			ContractUtils.RequiresNotNull(clientSession, "clientSession");
			ContractUtils.RequiresNotNull(sdkMonitoredItem, "sdkMonitoredItem");
			ContractUtils.RequiresNotNull(updateContextItem, "updateContextItem");
		}
		#endregion

	}
}
