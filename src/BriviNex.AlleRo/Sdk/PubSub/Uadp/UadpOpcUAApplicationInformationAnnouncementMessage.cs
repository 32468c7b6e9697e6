using System;
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// UadpOpcUAApplicationInformationAnnouncementMessage.
/// </summary>
class UadpOpcUAApplicationInformationAnnouncementMessage : UadpDiscoveryAnnouncementMessage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UadpOpcUAApplicationInformationAnnouncementMessage"/> class.
    /// </summary>
    /// <param name="sequenceNumber">Sequence number.</param>
    /// <param name="applicationInformationType">Application Information Type.</param>
    /// <param name="applicationDescription">Application description.</param>
    /// <param name="capabilities">Capabilities.</param>
    public UadpOpcUAApplicationInformationAnnouncementMessage(
        ushort sequenceNumber,
        ushort applicationInformationType,
        [CanBeNull] ApplicationDescription? applicationDescription,
        [CanBeNull, ItemCanBeNull] StringCollection? capabilities)
        : base(5, sequenceNumber)
    {
        // This overload carries a description and capabilities; the cyclic, status and time fields
        // keep their defaults.
        ApplicationDescription = applicationDescription;
        ApplicationInformationType = applicationInformationType;
        Capabilities = capabilities;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UadpOpcUAApplicationInformationAnnouncementMessage"/> class.
    /// </summary>
    /// <param name="sequenceNumber">Sequence number.</param>
    /// <param name="applicationInformationType">Application Information Type.</param>
    /// <param name="isCyclic">Is cyclic.</param>
    /// <param name="status">Status.</param>
    /// <param name="nextReportTime">Next report time.</param>
    /// <param name="timestamp">Timestamp.</param>
    public UadpOpcUAApplicationInformationAnnouncementMessage(
        ushort sequenceNumber,
        ushort applicationInformationType,
        bool isCyclic,
        PubSubState status,
        DateTime nextReportTime,
        DateTime timestamp)
        : base(5, sequenceNumber)
    {
        // This overload carries status and timing; ApplicationDescription and Capabilities stay
        // null.
        ApplicationInformationType = applicationInformationType;
        IsCyclic = isCyclic;
        NextReportTime = nextReportTime;
        Status = status;
        Timestamp = timestamp;
    }

    /// <summary>
    /// Gets the application description.
    /// </summary>
    [CanBeNull]
    public ApplicationDescription? ApplicationDescription { get; }

    /// <summary>
    /// Gets the application Information Type.
    /// </summary>
    public ushort ApplicationInformationType { get; }

    /// <summary>
    /// Gets the capabilities.
    /// </summary>
    [CanBeNull, ItemCanBeNull]
    public StringCollection? Capabilities { get; }

    /// <summary>
    /// Gets a value indicating whether it is cyclic or not.
    /// </summary>
    public bool IsCyclic { get; }

    /// <summary>
    /// Gets the next report time.
    /// </summary>
    public DateTime NextReportTime { get; }

    /// <summary>
    /// Gets the status.
    /// </summary>
    public PubSubState Status { get; }

    /// <summary>
    /// Gets the timestamp.
    /// </summary>
    public DateTime Timestamp { get; }
}
