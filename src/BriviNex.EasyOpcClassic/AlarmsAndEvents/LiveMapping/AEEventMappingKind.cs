/*
 * Lists the notification parts that can be mapped, as an enum without explicit values, so each
 * member's number is its position counted from zero: Result is 0, Time is 6 and ActorId is 22, and
 * inserting or reordering members renumbers every later one.
 */
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping
{
    /// <summary>
    /// What part of <see cref="AlarmsAndEvents.OperationModel.EasyAENotificationEventArgs"/> is mapped to live data component.
    /// </summary>
    [ComVisible(false)]
    public enum AEEventMappingKind
    {
        Result,
        ErrorId,
        Exception,
        ErrorMessage,
        StatusInfo,
        QualifiedSourceName,
        Time,
        Message,
        EventType,
        CategoryId,
        Severity,
        AttributeValues,
        Value,
        ConditionName,
        SubconditionName,
        Enabled,
        Active,
        Acknowledged,
        Quality,
        AcknowledgeRequired,
        ActiveTime,
        Cookie,
        ActorId,
    }
}
