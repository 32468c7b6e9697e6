using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using Opc.Ua;
using Opc.Ua.Client;


namespace BriviNex.EasyOpc.UA.Toolkit
{
	internal partial class UAClientMonitoredItemBase
	{
		#region ExceptionApplyingChanges()

		/// <summary>
		/// Called after applying changes in monitored item configuration.
		/// </summary>
		/// <param name="clientSubscription">Client subscription to which the change was attempted to be applied.</param>
		/// <param name="subscriptionException"></param>
		internal virtual void ExceptionApplyingChanges([NotNull] UAClientSubscriptionBase clientSubscription, [CanBeNull] Exception subscriptionException)

		{
			// Only the subscription argument is checked; a null exception is allowed because there
			// may be no failure to report.
			ContractUtils.RequiresNotNull(clientSubscription, "clientSubscription");
		}

		#endregion


		#region SubscriptionExceptionChanged()

		/// <summary>
		/// Called when subscription exception changes.
		/// </summary>
		/// <param name="clientSubscription">Connected subscription.</param>
		/// <param name="oldValue">The value passed as the oldValue parameter is the previous value of the tested property.</param>
		internal virtual void SubscriptionExceptionChanged([NotNull] UAClientSubscriptionBase clientSubscription, [CanBeNull] Exception oldValue)
		{
			// The previous exception may be null, so only the subscription argument is required to
			// be non-null.
			ContractUtils.RequiresNotNull(clientSubscription, "clientSubscription");
		}
		#endregion
	}
}
