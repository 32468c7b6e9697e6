/*
 * Records each call to its Fail, TraceData, TraceEvent, TraceTransfer, Write and WriteLine
 * overrides as a TraceEntry in an in-memory list, so the calls can be counted, read back as a
 * snapshot or replayed into another TraceListener. Each override builds one entry stamped with a
 * tick count from the ITiming and a UTC time from the ISystemClock, tags it with a TraceEntryType
 * and a per-overload TraceEntrySubtype, and hands it to AppendEntry. Every read and write of the
 * list takes the _serialize lock, which is why IsThreadSafe reports true. The list is capped at
 * MaximumTraceEntryCount by dropping its oldest entries first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics;

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ListTraceListener : TraceListener, ITraceRecordingControl
{
    //--- Construction ---------------------------------------------------------------------

    public ListTraceListener()
        : this(SystemTiming.Instance, DefaultSystemClock.Instance)
    {
    }

    /// <summary>
    /// Both dependencies are required because every override calls them for each entry. The
    /// parameterless constructor supplies SystemTiming.Instance and DefaultSystemClock.Instance and
    /// passes no name to the base TraceListener.
    /// </summary>
    public ListTraceListener([NotNull] ITiming timing, [NotNull] ISystemClock systemClock)
    {
        Always.RequiresNotNull(timing);
        Always.RequiresNotNull(systemClock);

        _systemClock = systemClock;
        _timing = timing;
    }

    /// <summary>
    /// Does the same checks as the constructor above and also passes name to the base
    /// TraceListener; Default uses this to name its shared instance "$List".
    /// </summary>
    public ListTraceListener([NotNull] ITiming timing, [NotNull] ISystemClock systemClock, [CanBeNull] string name)
        : base(name)
    {
        Always.RequiresNotNull(timing);
        Always.RequiresNotNull(systemClock);

        _systemClock = systemClock;
        _timing = timing;
    }

    //--- Default instance -------------------------------------------------

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static ListTraceListener Default { get; } =
        new ListTraceListener(SystemTiming.Instance, DefaultSystemClock.Instance, "$List");

    //--- Trace entries on-the-fly recording run-time control --------------

    private int _maximumTraceEntryCount = DefaultMaximumTraceEntryCount;

    /// <summary>
    /// Limit a new listener starts with: 100000 entries are kept before the oldest start to be
    /// evicted.
    /// </summary>
    public const int DefaultMaximumTraceEntryCount = 100000;

    /// <summary>
    /// Locking object for multi-threaded serialization of list operations.
    /// </summary>
    [NotNull]
    private readonly object _serialize = new();

    /// <summary>
    /// Entries in arrival order, with index 0 the oldest, so both trims remove a prefix of the
    /// list.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    private readonly List<TraceEntry> _traceEntryList = new();

    [NotNull]
    private readonly ISystemClock _systemClock;

    [NotNull]
    private readonly ITiming _timing;

    //--- TraceListener overrides ------------------------------------------

    public override bool IsThreadSafe => true;

    // Fail

    public override void Fail([CanBeNull] string message)
    {
        // The tick count and UTC time are read before AppendEntry takes the lock, so under
        // concurrent tracing the list order can differ from timestamp order. IndentLevel is copied
        // at call time. TraceEntrySubtype tells the overloads of one TraceEntryType apart: 1 here
        // is Fail(message), and 2 below is Fail(message, detailMessage).
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            IndentLevel = IndentLevel,
            Message = message,
            TraceEntrySubtype = 1,
            TraceEntryType = TraceEntryType.Fail,
        };
        AppendEntry(traceEntry);
    }

    public override void Fail([CanBeNull] string message, [CanBeNull] string detailMessage)
    {
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            DetailMessage = detailMessage,
            IndentLevel = IndentLevel,
            Message = message,
            TraceEntrySubtype = 2,
            TraceEntryType = TraceEntryType.Fail,
        };
        AppendEntry(traceEntry);
    }

    // TraceData

    public override void TraceData(
        TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
    {
        // Subtype 1 marks the single-object overload. Source, eventCache and data go through
        // Always.PassThroughNonNull under their parameter names, while eventType and id are stored
        // as given.
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            Data = Always.PassThroughNonNull(data, nameof(data)),
            EventId = id,
            IndentLevel = IndentLevel,
            Source = Always.PassThroughNonNull(source, nameof(source)),
            TraceEntrySubtype = 1,
            TraceEntryType = TraceEntryType.TraceData,
            TraceEventCache = Always.PassThroughNonNull(eventCache, nameof(eventCache)),
            TraceEventType = eventType,
        };
        AppendEntry(traceEntry);
    }

    public override void TraceData(
        TraceEventCache eventCache, string source, TraceEventType eventType, int id,
        [CanBeNull] [ItemCanBeNull] params object[] data)
    {
        // Subtype 2. Unlike the single-object overload, the params array is stored as DataArray
        // without a check, so a null array or null items are recorded as they are.
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            DataArray = data,
            EventId = id,
            IndentLevel = IndentLevel,
            Source = Always.PassThroughNonNull(source, nameof(source)),
            TraceEntrySubtype = 2,
            TraceEntryType = TraceEntryType.TraceData,
            TraceEventCache = Always.PassThroughNonNull(eventCache, nameof(eventCache)),
            TraceEventType = eventType,
        };
        AppendEntry(traceEntry);
    }

    // TraceEvent

    public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id)
    {
        // TraceEvent subtypes are 1 with no text, 2 with a message and 3 with a format and
        // arguments; of these, only the format overload checks its text.
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            EventId = id,
            IndentLevel = IndentLevel,
            Source = Always.PassThroughNonNull(source, nameof(source)),
            TraceEntrySubtype = 1,
            TraceEntryType = TraceEntryType.TraceEvent,
            TraceEventCache = Always.PassThroughNonNull(eventCache, nameof(eventCache)),
            TraceEventType = eventType,
        };
        AppendEntry(traceEntry);
    }

    public override void TraceEvent(
        TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
    {
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            EventId = id,
            IndentLevel = IndentLevel,
            Message = message,
            Source = Always.PassThroughNonNull(source, nameof(source)),
            TraceEntrySubtype = 2,
            TraceEntryType = TraceEntryType.TraceEvent,
            TraceEventCache = Always.PassThroughNonNull(eventCache, nameof(eventCache)),
            TraceEventType = eventType,
        };
        AppendEntry(traceEntry);
    }

    public override void TraceEvent(
        TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format,
        [CanBeNull] [ItemCanBeNull] params object[] args)
    {
        // Format and Arguments are stored separately and are not combined here, so any formatting
        // is left to whoever reads the entry.
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            Arguments = args,
            EventId = id,
            Format = Always.PassThroughNonNull(format, nameof(format)),
            IndentLevel = IndentLevel,
            Source = Always.PassThroughNonNull(source, nameof(source)),
            TraceEntrySubtype = 3,
            TraceEntryType = TraceEntryType.TraceEvent,
            TraceEventCache = Always.PassThroughNonNull(eventCache, nameof(eventCache)),
            TraceEventType = eventType,
        };
        AppendEntry(traceEntry);
    }

    // TraceTransfer

    public override void TraceTransfer(
        TraceEventCache eventCache, string source, int id, [CanBeNull] string message, System.Guid relatedActivityId)
    {
        // Only this overload sets RelatedActivityId, and it is the only one of the event-style
        // overloads that sets no TraceEventType.
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            EventId = id,
            IndentLevel = IndentLevel,
            Message = message,
            RelatedActivityId = relatedActivityId,
            Source = Always.PassThroughNonNull(source, nameof(source)),
            TraceEntrySubtype = 1,
            TraceEntryType = TraceEntryType.TraceTransfer,
            TraceEventCache = Always.PassThroughNonNull(eventCache, nameof(eventCache)),
        };
        AppendEntry(traceEntry);
    }

    // Write/WriteLine

    public override void Write([CanBeNull] object o)
    {
        // Write and WriteLine share four subtypes: 1 for an object, 2 for an object with a
        // category, 3 for a message and 4 for a message with a category. Only the TraceEntryType
        // tells a Write from a WriteLine; for example, WriteLine("x", "net") is recorded as
        // WriteLine with subtype 4.
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            Data = o,
            IndentLevel = IndentLevel,
            TraceEntrySubtype = 1,
            TraceEntryType = TraceEntryType.Write,
        };
        AppendEntry(traceEntry);
    }

    public override void Write([CanBeNull] object o, [CanBeNull] string category)
    {
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            Category = category,
            Data = o,
            IndentLevel = IndentLevel,
            TraceEntrySubtype = 2,
            TraceEntryType = TraceEntryType.Write,
        };
        AppendEntry(traceEntry);
    }

    public override void Write(string message)
    {
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            IndentLevel = IndentLevel,
            Message = message,
            TraceEntrySubtype = 3,
            TraceEntryType = TraceEntryType.Write,
        };
        AppendEntry(traceEntry);
    }

    public override void Write(string message, [CanBeNull] string category)
    {
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            Category = category,
            IndentLevel = IndentLevel,
            Message = message,
            TraceEntrySubtype = 4,
            TraceEntryType = TraceEntryType.Write,
        };
        AppendEntry(traceEntry);
    }

    public override void WriteLine([CanBeNull] object o)
    {
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            Data = o,
            IndentLevel = IndentLevel,
            TraceEntrySubtype = 1,
            TraceEntryType = TraceEntryType.WriteLine,
        };
        AppendEntry(traceEntry);
    }

    public override void WriteLine([CanBeNull] object o, [CanBeNull] string category)
    {
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            Category = category,
            Data = o,
            IndentLevel = IndentLevel,
            TraceEntrySubtype = 2,
            TraceEntryType = TraceEntryType.WriteLine,
        };
        AppendEntry(traceEntry);
    }

    public override void WriteLine(string message)
    {
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            IndentLevel = IndentLevel,
            Message = message,
            TraceEntrySubtype = 3,
            TraceEntryType = TraceEntryType.WriteLine,
        };
        AppendEntry(traceEntry);
    }

    public override void WriteLine(string message, [CanBeNull] string category)
    {
        var traceEntry = new TraceEntry(_timing.GetTickCount64(), _systemClock.UtcNow)
        {
            Category = category,
            IndentLevel = IndentLevel,
            Message = message,
            TraceEntrySubtype = 4,
            TraceEntryType = TraceEntryType.WriteLine,
        };
        AppendEntry(traceEntry);
    }

    //--- Methods --------------------------------------------------------------------------

    // CurrentEntryCount

    public int CurrentEntryCount
    {
        // Read under the lock so the count matches a consistent list state; it can be stale as
        // soon as the lock is released.
        get
        {
            lock (_serialize)
            {
                return _traceEntryList.Count;
            }
        }
    }

    // MaximumTraceEntryCount

    public int MaximumTraceEntryCount
    {
        // Read without the lock; AppendEntry copies the field inside its own lock instead.
        get => _maximumTraceEntryCount;
        set
        {
            // Zero is allowed and means record nothing; negative values are rejected before the
            // field changes.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));

            _maximumTraceEntryCount = value;
            // The oldest existing entries beyond the new limit are trimmed under the lock. The
            // field itself is written before the lock, so an append running concurrently may still
            // compare against the old limit.
            lock (_serialize)
            {
                // Removes Count minus the limit from the front, or nothing if the list already
                // fits. Example: with 10 entries, a new limit of 4 removes the 6 oldest, and a
                // limit of 0 empties the list.
                _traceEntryList.RemoveRange(0, Math.Max(0, _traceEntryList.Count - _maximumTraceEntryCount));
            }
        }
    }

    /// <summary>
    /// Removes every recorded entry but leaves the limit unchanged.
    /// </summary>
    public void ClearTraceEntries()
    {
        lock (_serialize)
        {
            _traceEntryList.Clear();
        }
    }

    /// <summary>
    /// Returns a new list copied under the lock, so callers can enumerate it while other threads
    /// keep appending, clearing or trimming.
    /// </summary>
    public IEnumerable<TraceEntry> GetTraceEntries()
    {
        lock (_serialize)
        {
            return new List<TraceEntry>(_traceEntryList);
        }
    }

    /// <summary>
    /// Replays the trace entries to the specified listener.
    /// </summary>
    public void ReplayTo([NotNull] TraceListener traceListener)
    {
        Always.RequiresNotNull(traceListener);

        // The snapshot is taken first, so the lock is not held while the target listener processes
        // the entries; entries added meanwhile are not replayed.
        var traceEntries = GetTraceEntries();
        traceListener.ReplayFrom(traceEntries);
    }

    // Miscellaneous

    private void AppendEntry([NotNull] TraceEntry traceEntry)
    {
        lock (_serialize)
        {
            // Once the limit is reached, the oldest entries are evicted to make room for the new
            // one. With the limit at 0, nothing is recorded.
            int maximumTraceEntryCount = _maximumTraceEntryCount;
            // The limit is copied into a local so the check and the removal count use one value,
            // even if the setter changes the field during the append.
            if (maximumTraceEntryCount > 0)
            {
                // Removes Count minus the limit plus one from the front, clamped at zero, so after
                // Add the count is at most the limit. Example: with limit 3 and 3 entries, 1 is
                // removed and the count ends at 3; with 1 entry the result is -1, clamped to 0,
                // and the list grows to 2.
                _traceEntryList.RemoveRange(0, Math.Max(0, _traceEntryList.Count - maximumTraceEntryCount + 1));
                _traceEntryList.Add(traceEntry);
            }
        }
    }
}
