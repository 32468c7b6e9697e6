using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Dummy UADP data set payload parser callbacks.
/// </summary>
class DummyUadpDataSetPayloadParserCallbacks : IUadpDataSetPayloadParserCallbacks
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DummyUadpDataSetPayloadParserCallbacks"/> class.
    /// </summary>
    protected DummyUadpDataSetPayloadParserCallbacks()
    {
    }

    /// <summary>
    /// Gets a value indicating whether the data set data fields should be parsed.
    /// </summary>
    public bool ShouldParseDataSetDataFields => true;

    /// <summary>
    /// Determines whether the metadata version is accepted.
    /// </summary>
    /// <param name="dataSetWriterId">Data set writer ID.</param>
    /// <param name="majorVersion">Major version.</param>
    /// <param name="minorVersion">Minor version.</param>
    /// <param name="mayAcceptMoreFields">Whether more fields may be accepted.</param>
    public virtual bool AcceptMetaDataVersion(ushort dataSetWriterId, uint majorVersion, uint minorVersion, bool mayAcceptMoreFields) => true;

    /// <summary>
    /// Determines whether the data set message type is accepted.
    /// </summary>
    /// <param name="dataSetMessageType">Data set message type.</param>
    public virtual bool AcceptDataSetMessageType(byte dataSetMessageType) => true;

    /// <summary>
    /// Determines whether the data set writer ID is accepted.
    /// </summary>
    /// <param name="dataSetWriterId">Data set writer ID.</param>
    public virtual bool AcceptDataSetWriterId(ushort dataSetWriterId) => true;

    /// <summary>
    /// Determines whether the status is accepted.
    /// </summary>
    /// <param name="dataSetWriterId">Data set writer ID.</param>
    /// <param name="status">Status.</param>
    public virtual bool AcceptStatus(ushort dataSetWriterId, ushort status) => true;

    /// <summary>
    /// Gets the shared instance.
    /// </summary>
    [NotNull]
    public static readonly DummyUadpDataSetPayloadParserCallbacks Instance = new();
}
