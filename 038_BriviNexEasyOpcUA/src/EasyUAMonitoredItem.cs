using JetBrains.Annotations;
using BriviNex.BaseLib.Contracts;

namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// An item added to a subscription, that is being monitored on the server.
	/// </summary>
	internal class EasyUAMonitoredItem
	{
		/// <summary>
		/// Session, client and arguments are required, while subscription and monitored item may be
		/// null; they can be set later through internal setters.
		/// </summary>
		public EasyUAMonitoredItem(
			[NotNull] EasyUAClient easyClient,
			[NotNull] Toolkit.UASmartSession smartSession,
			[CanBeNull] Toolkit.UASmartSubscription smartSubscription,
			[CanBeNull] Toolkit.UASmartMonitoredItem smartMonitoredItem,
			[NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
		{
			ContractUtils.RequiresNotNull(easyClient, "easyClient");
			ContractUtils.RequiresNotNull(smartSession, "smartSession");
			// smartSubscription and smartMonitoredItem are deliberately not checked because they
			// are declared CanBeNull.
			ContractUtils.RequiresNotNull(monitoredItemArguments, "monitoredItemArguments");

			EasyClient = easyClient;
			SmartSession = smartSession;
			SmartSubscription = smartSubscription;
			SmartMonitoredItem = smartMonitoredItem;
			MonitoredItemArguments = monitoredItemArguments;
		}

		/// <summary>
		/// The Easy.NET client.
		/// </summary>
		[NotNull]
		public EasyUAClient EasyClient { get; private set; }

		/// <summary>
		/// Arguments.
		/// </summary>
		[NotNull]
		public EasyUAMonitoredItemArguments MonitoredItemArguments { get; private set; }

		/// <summary>
		/// Smart session.
		/// </summary>
		[NotNull]
		public Toolkit.UASmartSession SmartSession { get; private set; }

		/// <summary>
		/// Smart subscription.
		/// </summary>
		[CanBeNull]
		public Toolkit.UASmartSubscription SmartSubscription { get; internal set; }

		/// <summary>
		/// Monitored item.
		/// </summary>
		[CanBeNull]
		public Toolkit.UASmartMonitoredItem SmartMonitoredItem { get; internal set; }

		/// <summary>
		/// Handle (id of the subscribed monitored item).
		/// </summary>
		public int Handle { get; internal set; }

		#region " ObjectInvariant method (for Microsoft Code Contracts) "
		[System.Diagnostics.Contracts.ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Only the three private-set properties are covered by the invariant; the internally
			// settable subscription, monitored item and handle may change or be null at any time.
			System.Diagnostics.Contracts.Contract.Invariant(EasyClient != null);
			System.Diagnostics.Contracts.Contract.Invariant(MonitoredItemArguments != null);
			System.Diagnostics.Contracts.Contract.Invariant(SmartSession != null);
		}
		#endregion
	}
}
