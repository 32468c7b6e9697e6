/*
 * Groups the objects behind one monitored item: the owning client, its session, subscription and
 * monitored item, and the arguments it was created from. Client, session and arguments are fixed
 * at construction. Subscription, monitored item and handle have internal setters, so code in the
 * same assembly can change them later.
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.ClientServer
{
	/// <summary>
	/// Information about a single EasyUAMonitoredItem object.
	/// </summary>
	internal sealed class EasyUAMonitoredItemEntry
	{
		/// <summary>
		/// Creates a new EasyUAMonitoredItemEntry object
		/// </summary>
		public EasyUAMonitoredItemEntry([NotNull] NetSdkEasyUAClient easyClient, [NotNull] UASmartClientSession smartClientSession,
			[NotNull] UASmartClientSubscription smartClientSubscription, [NotNull] UASmartClientMonitoredItem smartClientMonitoredItem,
			[NotNull] EasyUAMonitoredItemArguments monitoredItemArguments)
		{
			EasyClient = easyClient;
			SmartClientSession = smartClientSession;
			SmartClientSubscription = smartClientSubscription;
			SmartClientMonitoredItem = smartClientMonitoredItem;
			MonitoredItemArguments = monitoredItemArguments;

		}

		[NotNull]
		public NetSdkEasyUAClient EasyClient { get; }

		[NotNull]
		public EasyUAMonitoredItemArguments MonitoredItemArguments { get; }

		[NotNull]
		public UASmartClientSession SmartClientSession { get; }

		/// <summary>
		/// Marked nullable even though the constructor takes a non-null value, because the internal
		/// setter may later assign null.
		/// </summary>
		[CanBeNull]
		public UASmartClientSubscription SmartClientSubscription { get; internal set; }

		[CanBeNull]
		public UASmartClientMonitoredItem SmartClientMonitoredItem { get; internal set; }

		/// <summary>
		/// The constructor does not set this, so it stays 0 until assembly code assigns it.
		/// </summary>
		public int Handle { get; internal set; }

		#region Invariant

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion // Invariant
	}
}
