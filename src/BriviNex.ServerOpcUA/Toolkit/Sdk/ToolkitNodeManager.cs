/*
 * Extends the SDK's CustomNodeManager2 so that data-change monitored items on the Value attribute
 * of variables get values in two ways. Some get values pushed by a subscription that the toolkit
 * server creates. Others get values from a periodic timer that reads the attribute and queues the
 * result. The create, modify and delete hooks keep three dictionaries in step. Polled monitored
 * items are grouped by variable, attribute, encoding and index range, so one read can serve every
 * due item in a group. The timer exists only while at least one group exists. A server
 * MinimumSamplingInterval of -1 turns both delivery ways off.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using Opc.Ua;
using Opc.Ua.Server;

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{

internal class ToolkitNodeManager : CustomNodeManager2
{
	/// <summary>
	/// Null until the first polled item is added. Disposed and nulled when the last group is
	/// removed, and on dispose.
	/// </summary>
	[CanBeNull] private BriviNex.BaseLib.Threading.ITimerAbstraction _pollingTimer;

	[NotNull] private readonly NodeManagerStatistics _statistics;

	[NotNull] private readonly ToolkitServer _toolkitServer;

	/// <summary>
	/// Group key to the monitored items in that group, each with its next due tick. Due ticks are
	/// in the same units as SamplingInterval, since the two are added together.
	/// </summary>
	[NotNull][ElementsNotNull] private readonly IDictionary<ToolkitPolledItem, IDictionary<ISampledDataChangeMonitoredItem, long>>
		_monitoredItemNextSamplingTickDictionary = new Dictionary<ToolkitPolledItem, IDictionary<ISampledDataChangeMonitoredItem, long>>
			(PolledItemEqualityComparer);

	/// <summary>
	/// Static, so it is ready before the instance dictionary above uses it. SystemContext is not
	/// compared. Items from different sessions can share a group, and the group is read with the
	/// context of whichever polled item created it.
	/// </summary>
	[NotNull] private static readonly IEqualityComparer<ToolkitPolledItem> PolledItemEqualityComparer =
		new FunctionDefinedEqualityComparer<ToolkitPolledItem>
			(
				(item, other) =>
				item.AttributeId == other.AttributeId && item.DataEncoding.Equals(other.DataEncoding) &&
				item.IndexRange.Equals(other.IndexRange) && ReferenceEquals(item.VariableState, other.VariableState),
				item => System.HashCode.Combine(item.AttributeId, item.DataEncoding, item.IndexRange, item.VariableState)
			);

	/// <summary>
	/// Maps each monitored item to its own polled item, which is used to find its group on modify
	/// or remove.
	/// </summary>
	[NotNull][ElementsNotNull] private readonly IDictionary<ISampledDataChangeMonitoredItem, ToolkitPolledItem>
		_polledItemDictionary = new Dictionary<ISampledDataChangeMonitoredItem, ToolkitPolledItem>
			(ReferenceEqualityComparer<ISampledDataChangeMonitoredItem>.Default);

	[NotNull][ElementsNotNull] private readonly IDictionary<ISampledDataChangeMonitoredItem, ToolkitSubscribedItem>
		_subscribedItemDictionary = new Dictionary<ISampledDataChangeMonitoredItem, ToolkitSubscribedItem>
			(ReferenceEqualityComparer<ISampledDataChangeMonitoredItem>.Default);

	[NotNull] private readonly ISystemClock _systemClock = DefaultSystemClock.Instance;

	[NotNull] private readonly ITiming _timing = SystemTiming.Instance;


	/// <summary>
	/// namespaceUris may be null, but it must not contain null entries.
	/// </summary>
	public ToolkitNodeManager([NotNull] ToolkitServer toolkitServer, [NotNull] NodeManagerStatistics statistics, [NotNull] IServerInternal server,
		[CanBeNull] ApplicationConfiguration configuration, [CanBeNull][ItemNotNull] params string[] namespaceUris)
		: base(Check.PassThroughNonNull(server, nameof(server)), configuration, Check.PassThroughNullOrAllNonNull(namespaceUris, nameof(namespaceUris)))
	{
		_statistics = statistics;
		_toolkitServer = toolkitServer;
	}


	/// <summary>
	/// Moves the due tick past tickCount by whole intervals, which keeps the phase. Example: due
	/// 1000, interval 250, tick 1600: dueBy 600, 600/250=2, plus 1 gives 3, so the new due tick is
	/// 1000+750=1750. If tickCount is still before the due tick, or the interval truncates to 0,
	/// the value is unchanged. With a zero interval the item stays due on every pass.
	/// </summary>
	private static long GetNextSamplingTick([NotNull] IDictionary<ISampledDataChangeMonitoredItem, long>
		nextSamplingTickDictionary, [NotNull] ISampledDataChangeMonitoredItem monitoredItem, long tickCount)
	{
		var nextSamplingTick = nextSamplingTickDictionary[monitoredItem];
		var samplingInterval = (long)monitoredItem.SamplingInterval;
		var dueBy = tickCount - nextSamplingTick;
		if ((samplingInterval > 0) && (dueBy >= 0))
			nextSamplingTick += ((dueBy / samplingInterval) + 1) * samplingInterval;
		return nextSamplingTick;
	}

	/// <summary>
	/// Disabled items return long.MaxValue, so they never pass the sampling threshold. Overdue
	/// items return 0.
	/// </summary>
	private static long GetTicksToNextSample([NotNull] ISampledDataChangeMonitoredItem monitoredItem,
		long nextSamplingTick, long tickCount)
	{
		if (monitoredItem.MonitoringMode == MonitoringMode.Disabled)
			return long.MaxValue;
		var offset = nextSamplingTick - tickCount;
		return offset < 0 ? 0 : offset;
	}

	/// <summary>
	/// A bad read result also becomes the value's StatusCode, so the queued value carries the
	/// failure. The server timestamp is set whatever the outcome.
	/// </summary>
	private (DataValue dataValue, ServiceResult serviceResult) ReadData([NotNull] ToolkitPolledItem polledItem)
	{
		var dataValue = new DataValue();
		var serviceResult = polledItem.VariableState.ReadAttribute(polledItem.SystemContext, polledItem.AttributeId,
			polledItem.IndexRange, polledItem.DataEncoding, dataValue);
		if (ServiceResult.IsBad(serviceResult))
		{
			dataValue.StatusCode = serviceResult.StatusCode;
		}
		dataValue.ServerTimestamp = _systemClock.UtcNow.UtcDateTime;
		return (dataValue, serviceResult);
	}


	public void AddNodeState([NotNull] NodeState nodeState)
	{
		AddPredefinedNode(SystemContext, nodeState);
	}

	public override void Browse(OperationContext context, ref ContinuationPoint continuationPoint,
		IList<ReferenceDescription> references)
	{
		base.Browse(context, ref continuationPoint, references);
	}

	/// <summary>
	/// The base builds its space first, then the toolkit server adds its nodes. Both steps run
	/// under Lock.
	/// </summary>
	public override void CreateAddressSpace([NotNull] [ElementsNotNull] IDictionary<NodeId, IList<IReference>> externalReferences)
	{
		lock (Lock)
		{
			base.CreateAddressSpace(externalReferences);
			_toolkitServer.CreateAddressSpace(this, externalReferences);
		}
	}

	/// <summary>
	/// Moves the stored contexts of this session's sampled items to the session's new effective
	/// identity, so later reads and subscriptions use it.
	/// </summary>
	public void SessionContextChanged([NotNull] ISession session)
	{
		lock (Lock)
		{
			foreach (var monitoredItem in MonitoredItems.Values)
			{
				if (ReferenceEquals(monitoredItem.Session, session))
				{
					if (monitoredItem is ISampledDataChangeMonitoredItem sampledMonitoredItem)
						ChangeMonitoredItemUserIdentity(sampledMonitoredItem, session.EffectiveIdentity);
				}
			}
		}
	}

	/// <summary>
	/// Exposes the operation context through a thread-static for the length of the base write. The
	/// finally block clears it even if the write throws, so later work on the same thread never
	/// sees a stale context.
	/// </summary>
	public override void Write(OperationContext context, IList<WriteValue> nodesToWrite, IList<ServiceResult> errors)
	{
		try
		{
			ToolkitServerHost.SdkOperationContextThreadStatic = context;
			base.Write(context, nodesToWrite, errors);
		}
		finally
		{
			ToolkitServerHost.SdkOperationContextThreadStatic = null;
		}
	}


	/// <summary>
	/// Stopped under Lock, so disposal cannot overlap a polling pass or a timer being created.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			lock (Lock)
			{
				_pollingTimer?.Dispose();
				_pollingTimer = null;
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Only Value monitoring of variables with a positive MinimumSamplingInterval is taken over
	/// here. Other items get only the base handling.
	/// </summary>
	protected override void OnMonitoredItemCreated([NotNull] ServerSystemContext context,
		[NotNull] NodeHandle handle, [NotNull] ISampledDataChangeMonitoredItem monitoredItem)
	{
		base.OnMonitoredItemCreated(context, handle, monitoredItem);

		if (_toolkitServer.MinimumSamplingInterval == -1)
			return;
		if (monitoredItem.AttributeId == Attributes.Value)
		{
			if (handle.Node is BaseVariableState variableState)
			{
				if (variableState.MinimumSamplingInterval > 0)  // A variable node can have a minimum sampling interval.
					AddMonitoredItem(context, monitoredItem, variableState);
			}
		}
	}

	/// <summary>
	/// Uses the same filter as creation. RemoveMonitoredItem also skips anything that was never
	/// registered.
	/// </summary>
	protected override void OnMonitoredItemDeleted([NotNull] ServerSystemContext context,
		[NotNull] NodeHandle handle, [NotNull] ISampledDataChangeMonitoredItem monitoredItem)
	{
		base.OnMonitoredItemDeleted(context, handle, monitoredItem);

		if (_toolkitServer.MinimumSamplingInterval == -1)
			return;
		if (monitoredItem.AttributeId == Attributes.Value)
		{
			if (handle.Node is BaseVariableState variableState)
			{
				if (variableState.MinimumSamplingInterval > 0)  // A variable node can have a minimum sampling interval.
					RemoveMonitoredItem(context, monitoredItem, variableState);
			}
		}
	}

	/// <summary>
	/// Unlike create and delete, there is no MinimumSamplingInterval check here.
	/// ModifyMonitoredItem acts only on items that are already registered.
	/// </summary>
	protected override void OnMonitoredItemModified([NotNull] ServerSystemContext context,
		[NotNull] NodeHandle handle, [NotNull] ISampledDataChangeMonitoredItem monitoredItem)
	{
		base.OnMonitoredItemModified(context, handle, monitoredItem);

		if (_toolkitServer.MinimumSamplingInterval == -1)
			return;
		if (monitoredItem.AttributeId == Attributes.Value)
			if (handle.Node is BaseVariableState)
				ModifyMonitoredItem(context, monitoredItem);
	}

	protected override void OnMonitoringModeChanged([NotNull] ServerSystemContext context,
		[NotNull] NodeHandle handle, [NotNull] ISampledDataChangeMonitoredItem monitoredItem, MonitoringMode previousMode,
		MonitoringMode monitoringMode)
	{
		base.OnMonitoringModeChanged(context, handle, monitoredItem, previousMode, monitoringMode);
	}

	protected override void Write([NotNull] ServerSystemContext context, [NotNull] [ElementsNotNull] IList<WriteValue> nodesToWrite,
		[NotNull] [ElementsNotNull] IList<ServiceResult> errors, [NotNull] [ElementsNotNull] List<NodeHandle> nodesToValidate,
		[CanBeNull] [ElementsCanBeNull] IDictionary<NodeId, NodeState> cache)
	{
		base.Write(context, nodesToWrite, errors, nodesToValidate, cache);
	}


	/// <summary>
	/// Always true, so polling takes the branch where one read serves the whole group.
	/// </summary>
	internal bool MergePolling => true;


	/// <summary>
	/// First checks the node's access level, then the user's, which the OnReadUserAccessLevel hook
	/// may change. A failed check queues an empty value with a bad status and registers nothing. An
	/// item that passes can be both subscribed and polled.
	/// </summary>
	private void AddMonitoredItem([NotNull] ServerSystemContext context,
		[NotNull] ISampledDataChangeMonitoredItem monitoredItem, [NotNull] BaseVariableState variableState)
	{
		// Check user read access

		var accessLevel = variableState.AccessLevel;
		if ((AccessLevels.CurrentRead & accessLevel) == 0)
		{
			// ... not read access
			monitoredItem.QueueValue(new DataValue(), new ServiceResult(StatusCodes.BadNotReadable));
			return;
		}

		var userAccessLevel = variableState.UserAccessLevel;
		variableState.OnReadUserAccessLevel?.Invoke(context, variableState, ref userAccessLevel);
		if ((AccessLevels.CurrentRead & userAccessLevel) == 0)
		{
			// ... not read access
			monitoredItem.QueueValue(new DataValue(), new ServiceResult(StatusCodes.BadUserAccessDenied));
			return;
		}

		// Subscribed attributes

		var subscribedItem = _toolkitServer.CreateSubscribedItem(variableState, monitoredItem, context, (serviceResult, dataValue) =>
		{
			// Pushed values are queued with the third argument true, unlike polled values.
			OnSubscribedItemData(monitoredItem, serviceResult, dataValue);
			return;
		});
		if (subscribedItem != null)
			AddSubscribedItem(subscribedItem);

		// Polled

		if (_toolkitServer.ShouldPollItem(variableState, monitoredItem))
		{
			var polledItem = new ToolkitPolledItem(context, variableState, monitoredItem.AttributeId,
				monitoredItem.DataEncoding, monitoredItem.IndexRange);
			AddPolledItem(polledItem, monitoredItem);
		}
	}

	/// <summary>
	/// Creates the group on first use. The group key stays the first polled item added for it.
	/// </summary>
	private void AddPolledItem([NotNull] ToolkitPolledItem polledItem, [NotNull] ISampledDataChangeMonitoredItem monitoredItem)
	{
		lock (Lock)
		{
			if (!_monitoredItemNextSamplingTickDictionary.TryGetValue(polledItem, out var nextSamplingTickDictionary))
			{
				nextSamplingTickDictionary = new Dictionary<ISampledDataChangeMonitoredItem, long>(ReferenceEqualityComparer<ISampledDataChangeMonitoredItem>.Default);
				_monitoredItemNextSamplingTickDictionary.AddNew(polledItem, nextSamplingTickDictionary);
			}

			// The first sample falls one sampling interval after registration.
			nextSamplingTickDictionary.AddNew(monitoredItem, _timing.GetTickCount64() + (long)monitoredItem.SamplingInterval);

			_polledItemDictionary.AddNew(monitoredItem, polledItem);

			// The timer period is the server minimum, not any single item's interval.
			if (_pollingTimer == null)
				_pollingTimer = CreatePollingTimer(_toolkitServer.MinimumSamplingInterval);
		}
	}

	private void AddSubscribedItem([NotNull] ToolkitSubscribedItem subscribedItem)
	{
		_subscribedItemDictionary.AddNew(subscribedItem.MonitoredItem, subscribedItem);
	}

	/// <summary>
	/// Rebuilds the context's OperationContext from the monitored item and keeps the old channel
	/// context. Both the subscribed context and the polled context are patched, whichever exist.
	/// </summary>
	private void ChangeMonitoredItemUserIdentity([NotNull] ISampledDataChangeMonitoredItem monitoredItem, [NotNull] IUserIdentity userIdentity)
	{
		void PatchServerSystemContext(ServerSystemContext serverSystemContext)
		{
			// New OperationContext with new UserIdentity
			var oldChannelContext = serverSystemContext.OperationContext?.ChannelContext;
			var newOperationContext = new OperationContext(monitoredItem);
			newOperationContext.SetChannelContext(oldChannelContext);
			serverSystemContext.OperationContext = newOperationContext;  // !!! OperationContext property is used, not OperationContextInternal !!!
			serverSystemContext.UserIdentity = userIdentity;
		}

		{
			var subscribedItem = FindSubscribedItem(monitoredItem);
			if (subscribedItem != null)
				PatchServerSystemContext(subscribedItem.Context);
		}

		{
			var polledItem = FindPolledItem(monitoredItem);
			if (polledItem != null)
				PatchServerSystemContext((ServerSystemContext)polledItem.SystemContext);
		}
	}


	[NotNull]
	private ITimerAbstraction CreatePollingTimer(int pollingInterval)
	{
		// The first tick and each later tick both come after pollingInterval.
		return _timing.BuildPeriodicTimer(InnerPollingAction, pollingInterval, pollingInterval, _statistics.PollingStatistics);
	}

	/// <summary>
	/// Holds Lock for the whole pass, so adds and removes wait for it. In parallel mode, groups run
	/// concurrently, but each group is handled by one worker.
	/// </summary>
	private void DoPolling()
	{
		lock (Lock)
		{
			if (_toolkitServer.ParallelPolling)
				Parallel.ForEach(_monitoredItemNextSamplingTickDictionary, PollNextSamplingTickDictionary);
			else
				_monitoredItemNextSamplingTickDictionary.ForAll(PollNextSamplingTickDictionary);
		}
	}

	[CanBeNull]
	private ToolkitPolledItem FindPolledItem([NotNull] ISampledDataChangeMonitoredItem monitoredItem)
	{
		return _polledItemDictionary.Find(monitoredItem);
	}

	[CanBeNull]
	private ToolkitSubscribedItem FindSubscribedItem([NotNull] ISampledDataChangeMonitoredItem monitoredItem)
	{
		return _subscribedItemDictionary.Find(monitoredItem);
	}

	private void InnerPollingAction()
	{
		DoPolling();
	}

	private void ModifyMonitoredItem([NotNull] ServerSystemContext context, [NotNull] ISampledDataChangeMonitoredItem monitoredItem)
	{
		{
			var subscribedItem = FindSubscribedItem(monitoredItem);
			if (subscribedItem != null)
				ModifySubscribedItem(context, subscribedItem);
		}

		{
			var polledItem = FindPolledItem(monitoredItem);
			if (polledItem != null)
				ModifyPolledItem(polledItem, monitoredItem);
		}
	}

	/// <summary>
	/// Resets the due tick to now plus the new interval, which restarts its phase.
	/// </summary>
	private void ModifyPolledItem([NotNull] ToolkitPolledItem polledItem, [NotNull] ISampledDataChangeMonitoredItem monitoredItem)
	{
		lock (Lock)
		{
			_monitoredItemNextSamplingTickDictionary[polledItem][monitoredItem] = _timing.GetTickCount64() + (long)monitoredItem.SamplingInterval;
		}
	}

	private void ModifySubscribedItem([NotNull] ServerSystemContext context, [NotNull] ToolkitSubscribedItem subscribedItem)
	{
		subscribedItem.Modify(context);
	}

	private void OnSubscribedItemData([NotNull] ISampledDataChangeMonitoredItem monitoredItem, [CanBeNull] ServiceResult serviceResult, [NotNull] DataValue dataValue)
	{
		monitoredItem.QueueValue(dataValue, serviceResult, true);
	}

	private void RemoveMonitoredItem([NotNull] ServerSystemContext context,
		[NotNull] ISampledDataChangeMonitoredItem monitoredItem, [NotNull] BaseVariableState variableState)
	{
		{
			var subscribedItem = FindSubscribedItem(monitoredItem);
			if (subscribedItem != null)
				RemoveSubscribedItem(subscribedItem);
		}

		{
			var polledItem = FindPolledItem(monitoredItem);
			if (polledItem != null)
				RemovePolledItem(polledItem, monitoredItem);
		}
	}

	/// <summary>
	/// Drops an emptied group, and disposes the timer when no groups remain. AddPolledItem creates
	/// a new timer later if needed.
	/// </summary>
	private void RemovePolledItem([NotNull] ToolkitPolledItem polledItem, [NotNull] ISampledDataChangeMonitoredItem monitoredItem)
	{
		lock (Lock)
		{
			var nextSamplingTickDictionary = _monitoredItemNextSamplingTickDictionary[polledItem];
			nextSamplingTickDictionary.RemoveExisting(monitoredItem);
			if (nextSamplingTickDictionary.Count == 0)
			{
				_monitoredItemNextSamplingTickDictionary.RemoveExisting(polledItem);
				if (_monitoredItemNextSamplingTickDictionary.Count == 0)
				{
					_pollingTimer?.Dispose();
					_pollingTimer = null;
				}
			}

			_polledItemDictionary.RemoveExisting(monitoredItem);
		}
	}

	private void RemoveSubscribedItem([NotNull] ToolkitSubscribedItem subscribedItem)
	{
		var monitoredItem = subscribedItem.MonitoredItem;
		_subscribedItemDictionary.RemoveExisting(monitoredItem);
		// Disposed only after it leaves the dictionary.
		subscribedItem.Dispose();
	}

	private void PollNextSamplingTickDictionary(KeyValuePair<ToolkitPolledItem, IDictionary<ISampledDataChangeMonitoredItem, long>> pair)
	{
		var polledItem = pair.Key;
		var nextSamplingTickDictionary = pair.Value;
		PollNextSamplingTickDictionary(polledItem, nextSamplingTickDictionary);
	}

	/// <summary>
	/// An item is sampled if it falls due within one timer period. This samples it a little early
	/// rather than one tick late. Example: minimum 100, due in 80: sampled now.
	/// </summary>
	private void PollNextSamplingTickDictionary([NotNull] ToolkitPolledItem polledItem, [NotNull] IDictionary<ISampledDataChangeMonitoredItem, long> nextSamplingTickDictionary)
	{
		var tickCount = _timing.GetTickCount64();
		var monitoredItems = new List<ISampledDataChangeMonitoredItem>();

		if (MergePolling)
		{
			// Reads at most once per pass, and never if no item in the group is due.
			var lazyRead = new Lazy<(DataValue dataValue, ServiceResult serviceResult)>(() => ReadData(polledItem));
			foreach (var pair in nextSamplingTickDictionary)
			{
				var monitoredItem = pair.Key;
				var nextSamplingTick = pair.Value;
				var ticksToNextSample = GetTicksToNextSample(monitoredItem, nextSamplingTick, tickCount);
				if (ticksToNextSample <= _toolkitServer.MinimumSamplingInterval)
				{
					var (dataValue, serviceResult) = lazyRead.Value;
					monitoredItem.QueueValue(dataValue, serviceResult);
					monitoredItems.Add(monitoredItem);
				}
			}
		}
		else
		{
			foreach (var pair in nextSamplingTickDictionary)
			{
				var monitoredItem = pair.Key;
				var nextSamplingTick = pair.Value;
				var ticksToNextSample = GetTicksToNextSample(monitoredItem, nextSamplingTick, tickCount);
				if (ticksToNextSample <= _toolkitServer.MinimumSamplingInterval)
				{
					var (dataValue, serviceResult) = ReadData(polledItem);
					monitoredItem.QueueValue(dataValue, serviceResult);
					monitoredItems.Add(monitoredItem);
				}
			}
		}

		// The floor pushes new due ticks past the next timer tick. Example: interval 250, due
		// 1000, pass at 920 with minimum 100: the item is sampled, the floor gives 1020, and the
		// next due tick is 1250. Without the floor, a clock still near 925 would leave it at 1000,
		// and the item would be sampled again on the next pass.
		var tickCountNow = System.Math.Max(_timing.GetTickCount64(), tickCount + _toolkitServer.MinimumSamplingInterval);
		foreach (var monitoredItem in monitoredItems)
		{
			var nextSamplingTick = GetNextSamplingTick(nextSamplingTickDictionary, monitoredItem, tickCountNow);
			nextSamplingTickDictionary[monitoredItem] = nextSamplingTick;
		}
	}
}

}
