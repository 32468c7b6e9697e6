namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// The values of the application information type in an OPC UA application information announcement (UADP discovery).
/// </summary>
internal static class OpcUAApplicationInformationTypes
{
    /// <summary>
    /// The announcement carries the application description and its capabilities.
    /// </summary>
    public const ushort ApplicationDescription = 1;

    /// <summary>
    /// The announcement carries the status of the publisher.
    /// </summary>
    public const ushort Status = 2;
}
