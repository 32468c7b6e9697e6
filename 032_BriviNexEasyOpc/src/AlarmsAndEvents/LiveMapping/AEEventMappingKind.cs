using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping
{
    /// <summary>
    /// Specifies the kind of OPC Alarms&amp;Events event property.
    /// </summary>
    /// <seealso cref="AEEventMapping.Property"/>
    [ComVisible(false)]
    public enum AEEventMappingKind
    {
        /// <summary>
        /// Result code.
        /// </summary>
        Result,

        /// <summary>
        /// Numeric error code.
        /// </summary>
        ErrorCode,

        /// <summary>
        /// Exception.
        /// </summary>
        Exception,

        /// <summary>
        /// Error message text.
        /// </summary>
        ErrorMessage,

        /// <summary>
        /// Status information.
        /// </summary>
        StatusInfo,

        /// <summary>
        /// Qualified source name.
        /// </summary>
        QualifiedSourceName,

        /// <summary>
        /// Time of generation for OPC conditions, current time for simple events.
        /// </summary>
        Time,

        /// <summary>
        /// A human readable message.
        /// </summary>
        Message,

        /// <summary>
        /// Event type of the event.
        /// </summary>
        EventType,

        /// <summary>
        /// Event category ID of the event.
        /// </summary>
        CategoryId,

        /// <summary>
        /// Severity of the event.
        /// </summary>
        Severity,

        /// <summary>
        /// Attribute values.
        /// </summary>
        AttributeValues,

        /// <summary>
        /// The OPC variant value of the item.
        /// </summary>
        Value,

        /// <summary>
        /// Name of the condition associated with the event.
        /// </summary>
        ConditionName,

        /// <summary>
        /// Name of the subcondition associated with the event.
        /// </summary>
        SubconditionName,

        /// <summary>
        /// Indicates whether the condition is enabled.
        /// </summary>
        Enabled,

        /// <summary>
        /// Indicates whether the condition is active or not.
        /// </summary>
        Active,

        /// <summary>
        /// Indicates whether the condition has been acknowledged or not.
        /// </summary>
        Acknowledged,

        /// <summary>
        /// Quality of the OPC item associated with the event.
        /// </summary>
        Quality,

        /// <summary>
        /// Indicates whether the condition requires acknowledgement.
        /// </summary>
        AcknowledgeRequired,

        /// <summary>
        /// Time the condition became active.
        /// </summary>
        ActiveTime,

        /// <summary>
        /// OPC-AE Cookie (Connection ID) identifying the subscription.
        /// </summary>
        Cookie,

        /// <summary>
        /// Identifies who is acknowledging the conditions.
        /// </summary>
        ActorId,
    }
}
