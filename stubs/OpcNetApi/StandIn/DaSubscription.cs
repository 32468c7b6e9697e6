// Stand-in for the OPC Classic .NET API (not the real library): a subscription of the in-process DA server. A timer
// at the update rate samples the active items and reports the changed ones (new value or quality, analog values
// beyond the deadband) on DataChanged; new or re-activated items are reported at once, and keep-alive updates are
// sent when nothing changed for the keep-alive time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Opc.Da;

namespace Opc.StandIn;

internal class DaSubscription : Da.ISubscription
{
    private sealed class Entry
    {
        public Item Item;
        public DaNode Node;
        public bool Reported;
        public object LastValue;
        public Quality LastQuality;
        public ResultID LastResult;
    }

    private static int _nextHandle;

    private readonly DaServerSession _session;
    private readonly object _lock = new object();
    private readonly Dictionary<int, Entry> _items = new Dictionary<int, Entry>();
    private readonly SubscriptionState _state;
    private readonly Timer _timer;
    private int _ticking;
    private bool _closed;
    private DateTime _lastSent = DateTime.UtcNow;

    internal DaSubscription(DaServerSession session, SubscriptionState state)
    {
        _session = session;
        _state = (SubscriptionState)state.Clone();
        _state.ServerHandle = Interlocked.Increment(ref _nextHandle);
        _state.UpdateRate = ReviseRate(state.UpdateRate);
        _state.Locale = ServerSession.RevisedLocale(state.Locale);
        _state.Deadband = Math.Max(0, Math.Min(100, state.Deadband));
        _timer = new Timer(OnTimer);
        Schedule(true);
    }

    public event DataChangedEventHandler DataChanged;

    public SubscriptionState GetState()
    {
        lock (_lock)
        {
            CheckOpen();
            return (SubscriptionState)_state.Clone();
        }
    }

    public SubscriptionState ModifyState(int masks, SubscriptionState state)
    {
        if (state == null)
            throw new ArgumentNullException(nameof(state));
        bool activated;
        lock (_lock)
        {
            CheckOpen();
            activated = (masks & (int)StateMask.Active) != 0 && state.Active && !_state.Active;
            if ((masks & (int)StateMask.Name) != 0)
                _state.Name = state.Name;
            if ((masks & (int)StateMask.ClientHandle) != 0)
                _state.ClientHandle = state.ClientHandle;
            if ((masks & (int)StateMask.Locale) != 0)
                _state.Locale = ServerSession.RevisedLocale(state.Locale);
            if ((masks & (int)StateMask.Active) != 0)
                _state.Active = state.Active;
            if ((masks & (int)StateMask.UpdateRate) != 0)
                _state.UpdateRate = ReviseRate(state.UpdateRate);
            if ((masks & (int)StateMask.KeepAlive) != 0)
                _state.KeepAlive = Math.Max(0, state.KeepAlive);
            if ((masks & (int)StateMask.Deadband) != 0)
                _state.Deadband = Math.Max(0, Math.Min(100, state.Deadband));
            if (activated)
                foreach (Entry entry in _items.Values)
                    entry.Reported = false;
        }
        Schedule(activated);
        return GetState();
    }

    public ItemResult[] AddItems(Item[] items)
    {
        if (items == null)
            throw new ArgumentNullException(nameof(items));
        var results = new ItemResult[items.Length];
        lock (_lock)
        {
            CheckOpen();
            for (int i = 0; i < items.Length; i++)
            {
                Item item = items[i];
                var result = new ItemResult(item);
                DaNode node = _session.Server.AddressSpace.FindItem(item?.ItemName);
                if (node == null)
                {
                    results[i] = _session.Finish(result, ResultID.Da.E_UNKNOWN_ITEM_NAME);
                    continue;
                }
                if ((node.AccessRights & accessRights.readable) == 0)
                {
                    results[i] = _session.Finish(result, ResultID.Da.E_WRITEONLY);
                    continue;
                }
                int handle = Interlocked.Increment(ref _nextHandle);
                var stored = new Item(item)
                {
                    ServerHandle = handle,
                    Active = item.ActiveSpecified ? item.Active : true,
                    ActiveSpecified = true,
                };
                _items[handle] = new Entry { Item = stored, Node = node };
                result.ServerHandle = handle;
                result.Active = stored.Active;
                result.ActiveSpecified = true;
                results[i] = _session.Finish(result, ResultID.S_OK);
            }
        }
        Schedule(true);
        return results;
    }

    public ItemResult[] ModifyItems(int masks, Item[] items)
    {
        if (items == null)
            throw new ArgumentNullException(nameof(items));
        var results = new ItemResult[items.Length];
        bool reportNow = false;
        lock (_lock)
        {
            CheckOpen();
            for (int i = 0; i < items.Length; i++)
            {
                var result = new ItemResult(items[i]);
                Entry entry = Find(items[i]);
                if (entry == null)
                {
                    results[i] = _session.Finish(result, ResultID.Da.E_INVALIDHANDLE);
                    continue;
                }
                Item source = items[i];
                Item stored = entry.Item;
                if ((masks & (int)StateMask.ReqType) != 0)
                    stored.ReqType = source.ReqType;
                if ((masks & (int)StateMask.Active) != 0 && source.ActiveSpecified)
                {
                    if (source.Active && !stored.Active)
                    {
                        entry.Reported = false;
                        reportNow = true;
                    }
                    stored.Active = source.Active;
                }
                if ((masks & (int)StateMask.Deadband) != 0)
                {
                    stored.Deadband = Math.Max(0, Math.Min(100, source.Deadband));
                    stored.DeadbandSpecified = source.DeadbandSpecified;
                }
                if ((masks & (int)StateMask.SamplingRate) != 0)
                {
                    stored.SamplingRate = source.SamplingRate;
                    stored.SamplingRateSpecified = source.SamplingRateSpecified;
                }
                if ((masks & (int)StateMask.EnableBuffering) != 0)
                {
                    stored.EnableBuffering = source.EnableBuffering;
                    stored.EnableBufferingSpecified = source.EnableBufferingSpecified;
                }
                var modified = new ItemResult(stored) { ClientHandle = source.ClientHandle ?? stored.ClientHandle };
                results[i] = _session.Finish(modified, ResultID.S_OK);
            }
        }
        Schedule(reportNow);
        return results;
    }

    public IdentifiedResult[] RemoveItems(ItemIdentifier[] items)
    {
        if (items == null)
            throw new ArgumentNullException(nameof(items));
        var results = new IdentifiedResult[items.Length];
        lock (_lock)
        {
            CheckOpen();
            for (int i = 0; i < items.Length; i++)
            {
                var result = new IdentifiedResult(items[i]);
                Entry entry = Find(items[i]);
                if (entry == null)
                {
                    results[i] = _session.Finish(result, ResultID.Da.E_INVALIDHANDLE);
                    continue;
                }
                _items.Remove((int)entry.Item.ServerHandle);
                results[i] = _session.Finish(result, ResultID.S_OK);
            }
        }
        Schedule(false);
        return results;
    }

    internal void Close()
    {
        lock (_lock)
        {
            _closed = true;
            _items.Clear();
        }
        _timer.Dispose();
    }

    public void Dispose()
    {
        Close();
    }

    private void CheckOpen()
    {
        if (_closed)
            throw new ObjectDisposedException(GetType().FullName);
    }

    private Entry Find(ItemIdentifier item)
    {
        if (item?.ServerHandle is int handle && _items.TryGetValue(handle, out Entry entry))
            return entry;
        if (item?.ClientHandle == null)
            return null;
        return _items.Values.FirstOrDefault(e => Equals(e.Item.ClientHandle, item.ClientHandle));
    }

    private int ReviseRate(int requested)
    {
        return Math.Max(requested, _session.Server.MinimumUpdateRate);
    }

    /// <summary>Restarts the timer: at once when something is to be reported now, else after one update period.</summary>
    private void Schedule(bool now)
    {
        lock (_lock)
        {
            if (_closed)
                return;
            _timer.Change(now ? 0 : _state.UpdateRate, _state.UpdateRate);
        }
    }

    private void OnTimer(object state)
    {
        if (Interlocked.Exchange(ref _ticking, 1) == 1)
            return;
        try
        {
            Tick();
        }
        finally
        {
            _ticking = 0;
        }
    }

    private void Tick()
    {
        var changes = new List<ItemValueResult>();
        object clientHandle;
        DataChangedEventHandler handler;
        bool keepAlive;
        lock (_lock)
        {
            if (_closed || !_state.Active || !_session.Server.IsRunning)
                return;
            foreach (Entry entry in _items.Values)
            {
                if (!entry.Item.Active)
                    continue;
                ItemValueResult value = _session.ReadItem(entry.Item, entry.Item.ReqType);
                if (entry.Reported && !Changed(entry, value))
                    continue;
                entry.Reported = true;
                entry.LastValue = value.Value;
                entry.LastQuality = value.Quality;
                entry.LastResult = value.ResultID;
                value.ServerHandle = entry.Item.ServerHandle;
                value.ClientHandle = entry.Item.ClientHandle;
                changes.Add(value);
            }
            DateTime now = DateTime.UtcNow;
            keepAlive = changes.Count == 0 && _state.KeepAlive > 0 && (now - _lastSent).TotalMilliseconds >= _state.KeepAlive;
            if (changes.Count == 0 && !keepAlive)
                return;
            _lastSent = now;
            clientHandle = _state.ClientHandle;
            handler = DataChanged;
        }
        _session.Server.LastUpdateTime = DateTime.UtcNow;
        handler?.Invoke(clientHandle, null, changes.ToArray());
    }

    private bool Changed(Entry entry, ItemValueResult value)
    {
        if (value.ResultID != entry.LastResult)
            return true;
        if (value.ResultID.Failed())
            return false;
        if (value.Quality != entry.LastQuality)
            return true;
        if (ValueConverter.ValuesEqual(value.Value, entry.LastValue))
            return false;
        float deadband = entry.Item.DeadbandSpecified ? entry.Item.Deadband : _state.Deadband;
        DaNode node = entry.Node;
        if (deadband > 0 && node.EUType == euType.analog &&
            ValueConverter.TryToDouble(value.Value, out double newValue) && ValueConverter.TryToDouble(entry.LastValue, out double oldValue))
        {
            return Math.Abs(newValue - oldValue) > deadband / 100.0 * Math.Abs(node.HighEU - node.LowEU);
        }
        return true;
    }
}
