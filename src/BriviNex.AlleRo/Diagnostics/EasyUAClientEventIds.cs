using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Diagnostics;

/// <summary>
/// Contains event IDs (in other words, IDs of <em>EventLog</em> entries) used by <b>OPC UA Client provider</b>.
/// </summary>
[ComVisible(false)]
public static class EasyUAClientEventIds
{
    /// <summary>
    /// Indicates a callback error.
    /// </summary>
    public const int CallbackError = 101;

    /// <summary>
    /// Indicates a callback error from a SendCallback method.
    /// </summary>
    public const int SendCallbackError = 102;

    /// <summary>
    /// Indicates an incoming callback queue overflow.
    /// </summary>
    public const int CallbackEnqueuerOverflow = 1101;

    /// <summary>
    /// Indicates an end of incoming callback queue overflow condition.
    /// </summary>
    public const int CallbackEnqueuerOverflowClearing = 1102;

    /// <summary>
    /// Indicates the overflow of queueing incoming data change notifications.
    /// </summary>
    public const int EnqueuingDataChangeNotificationOverflow = 1103;

    /// <summary>
    /// Indicates an end of the condition of overflow of queueing of incoming data change notifications.
    /// </summary>
    public const int EnqueuingDataChangeNotificationOverflowClearing = 1104;

    /// <summary>
    /// Indicates the overflow of queueing incoming event notifications.
    /// </summary>
    public const int EnqueuingEventNotificationOverflow = 1105;

    /// <summary>
    /// Indicates an end of the condition of overflow of queueing of incoming event notifications.
    /// </summary>
    public const int EnqueuingEventNotificationOverflowClearing = 1106;

    /// <summary>
    /// Indicates the overflow of queueing incoming Server Condition changed
    /// notifications.
    /// </summary>
    public const int EnqueuingServerConditionChangedOverflow = 1107;

    /// <summary>
    /// Indicates an end of the condition of overflow of queueing of
    /// incoming Server Condition changed notifications.
    /// </summary>
    public const int EnqueuingServerConditionChangedOverflowClearing = 1108;
}
