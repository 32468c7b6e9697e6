using System.Threading;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit;

/// <summary>
/// Gathers the events that occur while an activity runs on a thread.
/// </summary>
/// <typeparam name="TEvent">The type of the events gathered.</typeparam>
internal class ThreadActivityEventGatherer<TEvent>
{
	/// <summary>
	/// Gets the identifier of the current (managed) thread, as recorded with each gathered event.
	/// </summary>
	public static int GetCurrentThreadId() => Environment.CurrentManagedThreadId;
}

/// <summary>
/// Gathers events into activities that can nest on a thread. Each gathered entry holds the thread the event occurred on
/// and its sequence number, together with the event.
/// </summary>
/// <typeparam name="TEvent">The type of the events gathered.</typeparam>
/// <remarks>
/// An event goes into every activity in progress on the thread that raises it; an activity started with events of all
/// threads also receives the events of the other threads. When an activity holds the length limit of entries, one
/// entry made by the overflow function is added and further events are dropped from it.
/// </remarks>
internal sealed class NestedThreadActivityEventGatherer<TEvent> : ThreadActivityEventGatherer<TEvent>
{
	private sealed class Activity
	{
		public Activity(int threadId, bool allThreads)
		{
			ThreadId = threadId;
			AllThreads = allThreads;
		}

		public int ThreadId { get; }

		public bool AllThreads { get; }

		public bool Overflown { get; set; }

		[NotNull]
		public List<((int ThreadId, int Sequence), TEvent)> EventList { get; } = new();
	}

	/// <summary>
	/// Creates the gatherer.
	/// </summary>
	/// <param name="overflowEventFunction">Makes the entry that marks an activity whose length limit was reached.</param>
	/// <param name="lengthLimit">The maximum number of events gathered into one activity.</param>
	public NestedThreadActivityEventGatherer([NotNull] Func<TEvent> overflowEventFunction, int lengthLimit)
	{
		Always.RequiresNotNull(overflowEventFunction, nameof(overflowEventFunction));
		Always.Requires<ArgumentOutOfRangeException>(lengthLimit >= 0, nameof(lengthLimit));

		_overflowEventFunction = overflowEventFunction;
		_lengthLimit = lengthLimit;
	}

	/// <summary>
	/// Starts an activity on the current thread, nested in the activities already in progress on it.
	/// </summary>
	/// <param name="allThreads">Whether the activity also gathers the events of other threads.</param>
	public void StartActivity(bool allThreads)
	{
		var activity = new Activity(GetCurrentThreadId(), allThreads);
		lock (_activityList)
			_activityList.Add(activity);
	}

	/// <summary>
	/// Ends the innermost activity of the current thread. Does nothing when the thread has none.
	/// </summary>
	public void EndActivity()
	{
		lock (_activityList)
		{
			int index = FindInnermostIndex(GetCurrentThreadId());
			if (index >= 0)
				_activityList.RemoveAt(index);
		}
	}

	/// <summary>
	/// Gets a copy of the events gathered so far by the innermost activity of the current thread, in the order they
	/// occurred; null when the thread has no activity.
	/// </summary>
	[CanBeNull]
	public List<((int ThreadId, int Sequence), TEvent)> GatherActivityEventList()
	{
		lock (_activityList)
		{
			int index = FindInnermostIndex(GetCurrentThreadId());
			return (index >= 0) ? new List<((int ThreadId, int Sequence), TEvent)>(_activityList[index].EventList) : null;
		}
	}

	/// <summary>
	/// Gathers the event into the activities in progress that take it.
	/// </summary>
	/// <param name="event">The event.</param>
	public void EventNotification([CanBeNull] TEvent @event)
	{
		int threadId = GetCurrentThreadId();
		lock (_activityList)
		{
			if (_activityList.Count == 0)
				return;

			var entry = ((threadId, ++_sequence), @event);
			foreach (var activity in _activityList)
			{
				if (activity.ThreadId != threadId && !activity.AllThreads)
					continue;
				if (activity.Overflown)
					continue;
				if (activity.EventList.Count >= _lengthLimit)
				{
					activity.Overflown = true;
					activity.EventList.Add(((threadId, _sequence), _overflowEventFunction()));
					continue;
				}
				activity.EventList.Add(entry);
			}
		}
	}

	private int FindInnermostIndex(int threadId)
	{
		// Activities are kept in their start order, so the last one of a thread is its innermost.
		for (int i = _activityList.Count - 1; i >= 0; i--)
			if (_activityList[i].ThreadId == threadId)
				return i;
		return -1;
	}

	[NotNull]
	private readonly Func<TEvent> _overflowEventFunction;

	private readonly int _lengthLimit;

	[NotNull, ItemNotNull]
	private readonly List<Activity> _activityList = new();

	private int _sequence;
}
