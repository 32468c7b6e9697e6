using System;

namespace Opc.Ae;

/// <summary>
/// The type of elements to browse.
/// </summary>
enum BrowseType
{
    Area = 0,
    Source = 1,
}

/// <summary>
/// The state of a condition.
/// </summary>
[Flags]
enum ConditionState
{
    /// <summary>
    /// Flags combine, so a state that is enabled and active but not acknowledged is 1|2 = 3.
    /// </summary>
    Enabled = 1,
    Active = 2,
    Acknowledged = 4,
}

/// <summary>
/// A delegate to receive event notifications.
/// </summary>
delegate void EventChangedEventHandler(EventNotification[] notifications, bool refresh, bool lastRefresh);

/// <summary>
/// The types of events.
/// </summary>
[Flags]
enum EventType
{
    Simple = 1,
    Tracking = 2,
    Condition = 4,
    /// <summary>
    /// 65535 sets all low 16 bits. It covers every defined flag and any higher bit within that
    /// range, and FilterType.All works the same way.
    /// </summary>
    All = 65535,
}

/// <summary>
/// The types of filters.
/// </summary>
[Flags]
enum FilterType
{
    Event = 1,
    Category = 2,
    Severity = 4,
    Area = 8,
    Source = 16,
    All = 65535,
}

/// <summary>
/// A delegate to asynchronously get the server status.
/// </summary>
delegate ServerStatus GetStatusAsyncDelegate();
