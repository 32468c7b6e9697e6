// Stand-in for the OPC Classic .NET API (not the real library): an event subscription of the in-process A&E server.
// Events that pass its filters are queued while it is active and sent on EventChanged - at once, or every buffer
// time - in batches of at most MaxSize; Refresh resends the conditions that are active or unacknowledged, and
// keep-alive callbacks are sent when nothing happened for the keep-alive time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Opc.Ae;

namespace Opc.StandIn;

internal class AeSubscription : Ae.ISubscription
{
    private sealed class Batch
    {
        public EventNotification[] Notifications;
        public bool Refresh;
        public bool LastRefresh;
    }

    private readonly AeServerSession _session;
    private readonly object _lock = new object();
    private readonly Ae.SubscriptionState _state;
    private readonly Dictionary<int, int[]> _returnedAttributes = new Dictionary<int, int[]>();
    private readonly List<EventNotification> _pending = new List<EventNotification>();
    private readonly Queue<Batch> _outgoing = new Queue<Batch>();
    private readonly Timer _timer;
    private SubscriptionFilters _filters = new SubscriptionFilters();
    private bool _sending;
    private bool _refreshing;
    private bool _closed;
    private DateTime _lastSent = DateTime.UtcNow;

    internal AeSubscription(AeServerSession session, Ae.SubscriptionState state)
    {
        _session = session;
        _state = (Ae.SubscriptionState)state.Clone();
        _state.BufferTime = Math.Max(0, state.BufferTime);
        _state.MaxSize = Math.Max(0, state.MaxSize);
        _state.KeepAlive = Math.Max(0, state.KeepAlive);
        _timer = new Timer(_ => OnTimer());
        Reschedule();
    }

    public event EventChangedEventHandler EventChanged;

    public Ae.SubscriptionState GetState()
    {
        lock (_lock)
        {
            CheckOpen();
            return (Ae.SubscriptionState)_state.Clone();
        }
    }

    public Ae.SubscriptionState ModifyState(int masks, Ae.SubscriptionState state)
    {
        if (state == null)
            throw new ArgumentNullException(nameof(state));
        lock (_lock)
        {
            CheckOpen();
            if ((masks & (int)Ae.StateMask.Name) != 0)
                _state.Name = state.Name;
            if ((masks & (int)Ae.StateMask.ClientHandle) != 0)
                _state.ClientHandle = state.ClientHandle;
            if ((masks & (int)Ae.StateMask.Active) != 0)
            {
                _state.Active = state.Active;
                if (!state.Active)
                    _pending.Clear();
            }
            if ((masks & (int)Ae.StateMask.BufferTime) != 0)
                _state.BufferTime = Math.Max(0, state.BufferTime);
            if ((masks & (int)Ae.StateMask.MaxSize) != 0)
                _state.MaxSize = Math.Max(0, state.MaxSize);
            if ((masks & (int)Ae.StateMask.KeepAlive) != 0)
                _state.KeepAlive = Math.Max(0, state.KeepAlive);
            Reschedule();
            return (Ae.SubscriptionState)_state.Clone();
        }
    }

    public SubscriptionFilters GetFilters()
    {
        lock (_lock)
        {
            CheckOpen();
            return (SubscriptionFilters)_filters.Clone();
        }
    }

    public void SetFilters(SubscriptionFilters filters)
    {
        if (filters == null)
            throw new ArgumentNullException(nameof(filters));
        if (filters.LowSeverity > filters.HighSeverity || filters.LowSeverity < 0 || filters.HighSeverity > 1000)
            throw new ResultIDException(ResultID.E_INVALIDARG, "The severity range is not valid.");
        foreach (string area in filters.Areas ?? new List<string>())
            if (area.IndexOfAny(new[] { '*', '?', '#', '[' }) < 0 && !_session.Server.IsArea(area))
                throw new ResultIDException(ResultID.Ae.E_INVALIDBRANCHNAME, "Unknown area " + area + ".");
        lock (_lock)
        {
            CheckOpen();
            _filters = (SubscriptionFilters)filters.Clone();
        }
    }

    public int[] GetReturnedAttributes(int eventCategory)
    {
        lock (_lock)
        {
            CheckOpen();
            return _returnedAttributes.TryGetValue(eventCategory, out int[] ids) ? (int[])ids.Clone() : new int[0];
        }
    }

    public void SelectReturnedAttributes(int eventCategory, int[] attributeIDs)
    {
        AeCategory category = _session.Server.FindCategory(eventCategory) ??
            throw new ResultIDException(ResultID.E_INVALIDARG, "Unknown category " + eventCategory + ".");
        int[] ids = attributeIDs ?? new int[0];
        foreach (int id in ids)
            if (category.Attributes.All(a => a.ID != id))
                throw new ResultIDException(ResultID.E_INVALIDARG, "Category " + eventCategory + " has no attribute " + id + ".");
        lock (_lock)
        {
            CheckOpen();
            _returnedAttributes[eventCategory] = (int[])ids.Clone();
        }
    }

    public void Refresh()
    {
        lock (_lock)
        {
            CheckOpen();
            if (_refreshing)
                throw new ResultIDException(ResultID.Ae.E_BUSY);
            _refreshing = true;
        }

        var events = new List<AeEvent>();
        lock (_session.Server.SyncRoot)
        {
            foreach (AeConditionInstance condition in _session.Server.Conditions())
            {
                if (!condition.Enabled || condition.Active == false && condition.Acknowledged)
                    continue;
                var ev = new AeEvent
                {
                    Notification = new EventNotification
                    {
                        SourceID = condition.Source,
                        Time = condition.Active ? condition.SubCondLastActive : condition.CondLastInactive,
                        Message = condition.Message,
                        EventType = EventType.Condition,
                        EventCategory = condition.Category.ID,
                        Severity = condition.Severity,
                        ConditionName = condition.Name,
                        SubConditionName = condition.ActiveSubCondition?.Name ?? condition.LastSubConditionName ?? "",
                        NewState = condition.State,
                        Quality = condition.Quality,
                        AckRequired = !condition.Acknowledged,
                        ActiveTime = condition.ActiveTime,
                        Cookie = condition.Cookie,
                    },
                    AttributeValues = new Dictionary<int, object>(condition.AttributeValues),
                };
                events.Add(ev);
            }
        }
        List<EventNotification> notifications = events.Select(Select).Where(n => n != null).ToList();

        lock (_lock)
        {
            if (_closed)
                return;
            int size = _state.MaxSize > 0 ? _state.MaxSize : Math.Max(1, notifications.Count);
            int index = 0;
            do
            {
                EventNotification[] chunk = notifications.Skip(index).Take(size).ToArray();
                index += size;
                _outgoing.Enqueue(new Batch { Notifications = chunk, Refresh = true, LastRefresh = index >= notifications.Count });
            } while (index < notifications.Count);
        }
        Send();
    }

    public void CancelRefresh()
    {
        lock (_lock)
        {
            CheckOpen();
            if (!_refreshing)
                throw new ResultIDException(ResultID.E_FAIL, "No refresh is in progress.");
            Batch[] kept = _outgoing.Where(b => !b.Refresh).ToArray();
            bool cancelled = kept.Length != _outgoing.Count;
            _outgoing.Clear();
            foreach (Batch batch in kept)
                _outgoing.Enqueue(batch);
            if (cancelled)
                _outgoing.Enqueue(new Batch { Notifications = new EventNotification[0], Refresh = true, LastRefresh = true });
        }
        Send();
    }

    /// <summary>Queues an event the server produced, if the subscription is active and the event passes its filters.</summary>
    internal void Deliver(AeEvent ev)
    {
        EventNotification notification;
        lock (_lock)
        {
            if (_closed || !_state.Active)
                return;
            notification = Select(ev);
            if (notification == null)
                return;
            _pending.Add(notification);
            if (_state.BufferTime > 0 && (_state.MaxSize == 0 || _pending.Count < _state.MaxSize))
                return;
            MovePending();
        }
        Send();
    }

    internal void Close()
    {
        lock (_lock)
        {
            _closed = true;
            _pending.Clear();
            _outgoing.Clear();
        }
        _timer.Dispose();
    }

    public void Dispose()
    {
        Close();
        _session.Forget(this);
    }

    private void CheckOpen()
    {
        if (_closed)
            throw new ObjectDisposedException(GetType().FullName);
    }

    /// <summary>The notification for this subscription (with its selected attributes), or null if filtered out.</summary>
    private EventNotification Select(AeEvent ev)
    {
        EventNotification source = ev.Notification;
        SubscriptionFilters filters;
        int[] attributeIDs;
        lock (_lock)
        {
            filters = _filters;
            _returnedAttributes.TryGetValue(source.EventCategory, out attributeIDs);
        }
        if ((filters.EventTypes & (int)source.EventType) == 0)
            return null;
        if (source.Severity < filters.LowSeverity || source.Severity > filters.HighSeverity)
            return null;
        if (filters.Categories != null && filters.Categories.Count > 0 && !filters.Categories.Contains(source.EventCategory))
            return null;
        if (filters.Sources != null && filters.Sources.Count > 0 && !filters.Sources.Any(s => Wildcard.Matches(source.SourceID, s)))
            return null;
        if (filters.Areas != null && filters.Areas.Count > 0 &&
            !_session.Server.AreasOf(source.SourceID).Any(area => filters.Areas.Any(pattern => Wildcard.Matches(area, pattern))))
            return null;

        var notification = (EventNotification)source.Clone();
        notification.ClientHandle = _state.ClientHandle;
        notification.Attributes = (attributeIDs ?? new int[0])
            .Select(id => ev.AttributeValues.TryGetValue(id, out object value) ? value : null).ToArray();
        return notification;
    }

    /// <summary>Moves the pending events to the outgoing queue, in batches of at most MaxSize. Call under the lock.</summary>
    private void MovePending()
    {
        int size = _state.MaxSize > 0 ? _state.MaxSize : Math.Max(1, _pending.Count);
        for (int index = 0; index < _pending.Count; index += size)
            _outgoing.Enqueue(new Batch { Notifications = _pending.Skip(index).Take(size).ToArray() });
        _pending.Clear();
    }

    /// <summary>Sends the outgoing batches in order on a pool thread, one callback at a time.</summary>
    private void Send()
    {
        lock (_lock)
        {
            if (_sending || _outgoing.Count == 0 || _closed)
                return;
            _sending = true;
        }
        ThreadPool.QueueUserWorkItem(_ =>
        {
            while (true)
            {
                Batch batch;
                EventChangedEventHandler handler;
                lock (_lock)
                {
                    if (_closed || _outgoing.Count == 0)
                    {
                        _sending = false;
                        return;
                    }
                    batch = _outgoing.Dequeue();
                    if (batch.LastRefresh)
                        _refreshing = false;
                    handler = EventChanged;
                    _lastSent = DateTime.UtcNow;
                }
                try
                {
                    handler?.Invoke(batch.Notifications, batch.Refresh, batch.LastRefresh);
                }
                catch
                {
                    // a failing client callback must not stop the delivery of later events
                }
            }
        });
    }

    private void Reschedule()
    {
        int period = _state.BufferTime > 0 ? _state.BufferTime : _state.KeepAlive;
        if (_state.BufferTime > 0 && _state.KeepAlive > 0)
            period = Math.Min(_state.BufferTime, _state.KeepAlive);
        _timer.Change(period > 0 ? period : Timeout.Infinite, period > 0 ? period : Timeout.Infinite);
    }

    private void OnTimer()
    {
        lock (_lock)
        {
            if (_closed)
                return;
            if (_pending.Count > 0)
                MovePending();
            else if (_state.KeepAlive > 0 && _outgoing.Count == 0 && !_sending &&
                     (DateTime.UtcNow - _lastSent).TotalMilliseconds >= _state.KeepAlive)
                _outgoing.Enqueue(new Batch { Notifications = new EventNotification[0] });
        }
        Send();
    }
}
