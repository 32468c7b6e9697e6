/*
 * Defines the numeric error codes of the OPC UA PubSub engine as public integer constants, grouped
 * into blocks by area: connection, format and data flow in 200xx, transport in 210xx to 213xx,
 * encoding with UADP generators at 22101, UADP and JSON parsing in 231xx and 232xx and UADP and
 * JSON generation in 241xx and 242xx, and application facilities and toolkit codes from 25001
 * through 26152. The class holds no state and no behavior. Because const values are copied into
 * each referencing assembly when that assembly is compiled, changing an existing number leaves
 * already-built callers reporting the old one.
 */
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

/// <summary>
/// Defines constants for OPC UA PubSub errors.
/// </summary>
[ComVisible(false)]
public static class UAPubSubEngineErrorCodes
{
#region Connection/format
    /// <summary>
    /// Codes 20001 to 20003 cover an unrecognized transport profile URI and failures to create the
    /// receive or send message mappings. Each field in a comma-separated const declaration carries
    /// its own explicit value, so reordering the lines never renumbers them.
    /// </summary>
    public const int
        PublisherSubscriberTransportProfileUriNotRecognized = 20001,
        PublisherSubscriberReceiveMessageMappingCreateFailure = 20002,
        PublisherSubscriberSendMessageMappingCreateFailure = 20003;
#endregion

#region DataFlow
    /// <remarks>Minimum code is used in <see cref="UAPubSubEngine.SmartMessageFlow"/>.</remarks>
    public const int
        SmartEngineNetworkAddressTypeUnknown = 20004;
#endregion

#region Transport

    /// <summary>
    /// The transport block starts at 21001 with the publishing timer. The message channel codes
    /// that follow continue the same sequence up to 21009, while the per-scheme groups step to
    /// their own hundreds: 211xx for UDP, 212xx for Ethernet and 213xx for MQTT.
    /// </summary>
    public const int
        TransportPublishingTimerCreateFailure = 21001;

    /// <summary>
    /// Codes 21002 to 21009 pair each stage of the message channel transport (create, observer,
    /// open, receive, send, topics) with its failure. Receive and send each get separate codes, for
    /// both messages and topics, so the direction of a failure can be told from the number alone.
    /// </summary>
    public const int
        MessageChannelTransportCreateFailure = 21002,
        MessageChannelTransportObserverFailure = 21003,
        MessageChannelTransportOpenFailure = 21004,
        MessageChannelTransportReceiveMessageFailure = 21005,
        MessageChannelTransportSendMessageFailure = 21006,
        MessageChannelTransportReceiveTopicFailure = 21007,
        MessageChannelTransportSendTopicFailure = 21008,
        MessageChannelTransportTopicsSupportMissing = 21009;

    /// <summary>
    /// Codes used by <see cref="MessageChannelReceiver"/>
    /// </summary>
    public const int
        UdpSchemeUnexpected = 21101;

    /// <summary>
    /// Codes used by <see cref="MessageChannelSender"/>.
    /// </summary>
    public const int
        EthernetSchemeUnexpected = 21201,
        EthernetMacAddressLengthIncorrect = 21202,
        EthernetCannotResolveHost = 21203,
        EthernetPcpSyntaxIncorrect = 21204,
        EthernetPcpOutOfRange = 21205,
        EthernetEtherTypeSyntaxIncorrect = 21206,
        EthernetVidOutOfRange = 21207;

    /// <summary>
    /// The MQTT group keeps an empty queue name on the receive side (21301) apart from the send
    /// side (21302), and uses 21303 for a failure to create the envelope message mapping.
    /// </summary>
    public const int
        MqttReceiveQueueNameEmpty = 21301,
        MqttSendQueueNameEmpty = 21302,
        MqttEnvelopeMessageMappingCreateFailure = 21303;
#endregion

#region Encoding

    /// <summary>
    /// Codes used by UadpMessageGenerators class.
    /// </summary>

    public const int
        UadpMessageGeneratorsNotAvailable = 22101;

    /// <summary>
    /// Codes used by UadpNetworkMessageParser class.
    /// </summary>
    /// <remarks>In 231xx range.</remarks>
    public const int
        UadpPublisherIdTypeUnknown = 23101,
        UadpGroupHeaderMustNotBeEnabled = 23102,
        UadpPayloadHeaderMustNotBeEnabled = 23103,
        UadpPublisherIdMustBeEnabled = 23104,
        UadpExtendedFlags1MustBeEnabled = 23105,
        UadpDataSetClassIdMustNotBeEnabled = 23106,
        UadpTimestampMustNotBeEnabled = 23107,
        UadpPicoSecondsMustNotBeEnabled = 23108,
        UadpSecurityMustBeEnabled = 23109,
        UadpExtendedFlags2MustBeEnabled = 23110,
        UadpChunkMessageNotAllowed = 23111,
        UadpExtendedFlags2ReservedBitsNotZero = 23112,
        UadpNetworkMessageNumberZero = 23113,
        UadpDataSetMessageCountZero = 23114,
        UadpParserNetworkMessageTypeUnknown = 23115,
        UadpPromotedFieldsNotOneDataSetMessage = 23116,
        UadpFieldMetaDataNull = 23117,
        UadpPromotedFieldIndexOutOfRange = 23118,
        UadpPromotedFieldsOverrun = 23119,
        UadpParserSecurityTokenIdZero = 23120,
        UadpSignatureIncorrect = 23121,
        UadpPayloadAndSecurityFooterSizeNegative = 23122,
        UadpPayloadSizeNegative = 23123,
        UadpMessageNonceLengthIncorrect = 23124,
        UadpDecryptingFunctionNotDefined = 23125,
        UadpNetworkMessageShorterThanSignature = 23126,
        UadpParserSigningFunctionNotDefined = 23127,
        UadpFieldIndexDuplicated = 23128,
        UadpParserFieldCountMaximumExceeded = 23129,
        UadpEncodingFlagsUnknown = 23130,
        UadpDataSetMessageSizeZero = 23132,
        UadpTotalDataSetMessagesSizeMaximumExceeded = 23133,
        UadpParserStatusCodesSizeMismatch = 23134,
        UadpAnnouncementTypeUnknown = 23135,
        UadpEncodingFlagsInvalid = 23136,
        UadpDataSetOffsetBeforeBegin = 23137,
        UadpDataSetOffsetAfterEnd = 23138,
        UadpProbeTypeUnknown = 23139,
        UadpPublisherInformationProbeInformationTypeUnknown = 23140,
        UadpApplicationInformationAnnouncementApplicationInformationTypeUnknown = 23141,
        UadpParserSecurityTokenIdNotZero = 23142,
        UadpPayloadHeaderUnexpected = 23143,
        UadpAnnouncementTypeReserved = 23144;

    /// <summary>
    /// Codes used by JsonDataMessageParser class.
    /// </summary>
    /// <remarks>232xx range.</remarks>
    public const int
        JsonDataFieldFormatRecognitionFailed = 23201,
        JsonDataMessageMessagesArrayExpected = 23203,
        JsonDataSetMetadataRequired = 23204,
        JsonDataSetDataObjectExpected = 23205,
        JsonDataMetaDataVersionMissing = 23206,
        JsonDataSetMessagePayloadMissing = 23207,
        JsonDataSetOrDataSetDataMessageStartArrayExpected = 23208,
        JsonDataSetOrDataSetDataMessageEndArrayExpected = 23209,
        JsonMessageTypeUnknown = 23210,
        JsonDataSetWriterIdStringInvalid = 23211,
        JsonMessageIdMissing = 23212,
        JsonNetworkMessageStartArrayExpected = 23213,
        JsonNetworkMessageEndArrayExpected = 23214;

    /// <summary>
    /// Codes used by UadpMessageGenerator.
    /// </summary>
    /// <remarks>In 241xx range.</remarks>
    public const int
        UadpChunkedNotOneDataSetWriterId = 24101,
        UadpDataSetWriterIdCountZero = 24102,
        UadpDataSetWriterIdCountMaximumExceeded = 24103,
        UadpFormatterNetworkMessageTypeUnknown = 24104,
        UadpSecurityFooterSizeInternalMaximumExceeded = 24105,
        UadpSecurityTokenSizeInvalid = 24106,
        UadpFormatterSecurityTokenIdZero = 24107,
        UadpNonceLengthMaximumExceeded = 24108,
        UadpSecurityFooterSizeProtocolMaximumExceeded = 24109,
        UadpEncryptingFunctionNotDefined = 24110,
        UadpFormatterSigningFunctionNotDefined = 24111,
        UadpMetadataFieldCountInsufficient = 24112,
        UadpKeyFrameFieldCountMaximumExceeded = 24113,
        UadpFieldRepresentationUnknown = 24114,
        UadpDataSetPayloadNoRoom = 24115,
        UadpOffsetInNetworkMessageUnknown = 24116,
        UadpDataSetOffsetLessThanPayloadOffset = 24117,
        UadpDataSetMessageSizeOverrun = 24118,
        UadpDataSetMessageOverlap = 24119,
        UadpDataSetMessageOverlapHintEventWithOffset = 24120,
        UadpDataSetMessageOverlapHintConflictingOffsets = 24121,
        UadpDataSetMessageOverlapHintPartialOffsets = 24122,
        UadpDataSetMessageIncludedSizeExceeded = 24123,
        UadpEventFieldCountMaximumExceeded = 24124,
        UadpPromotedFieldsMissing = 24125,
        UadpPromotedFieldsMaximumSizeExceeded = 24126;

    /// <summary>
    /// Codes used by JsonMessageGenerator.
    /// </summary>
    /// <remarks>In 242xx range.</remarks>
    public const int
        JsonMessageIdNull = 24201,
        JsonMessageTypeNull = 24202;
#endregion

#region ApplicationFacilities

    /// <summary>
    /// The application facilities block uses 25001 when data set metadata is not supported on a
    /// network message, followed by a nested Toolkit block starting at 25051. The blocks below
    /// follow the same scheme: the hundreds digit names the component (251xx, 261xx), and an offset
    /// of 51 marks the matching Toolkit group (25151, 26151).
    /// </summary>
    public const int
        NetworkMessageDataSetMetaDataNotSupported = 25001;

#region Toolkit

    /// <summary>
    /// The C# compiler does not reject two constants with the same value, so each code stays unique
    /// only if every new one is placed inside its own block and checked against the values already
    /// in this class. Codes 25052 and 25053 separate a receive timeout where no message arrived at
    /// all from one where the message arrived too late.
    /// </summary>
    public const int
        ToolkitDataSetMetaDataNotAvailable = 25051,
        ToolkitReceiveTimeoutNoMessage = 25052,
        ToolkitReceiveTimeoutMessageTooLate = 25053,
        ToolkitDataSetMetaDataLocatorsMismatch = 25054;
#endregion

    /// <summary>
    /// Codes used by UadpNetworkMessageProcessor.
    /// </summary>
    /// <remarks>In 251xx range.</remarks>
    public const int
        UadpReceiverSecurityMethodsNotSupported = 25101,
        UadpNetworkMessageChunkDataNull = 25102;

    /// <summary>
    /// Codes used by Toolkit's UadpProcessor.
    /// </summary>
    /// <remarks>In 25151 range.</remarks>
    public const int
        ToolkitUadpProcessorSecurityGroupIdNotConfigured    = 25151,
        ToolkitUadpDataSetMessageTypeUnknown                = 25152;

    /// <summary>
    /// Codes used by UadpNetworkMessageProcessor.
    /// </summary>
    /// <remarks>In 261xx range.</remarks>
    public const int
        UadpSenderSecurityMethodsNotSupported = 26101,
        UadpDataSetMessageDataSetMetaDataNotSupported = 26102,
        UadpGeneratorFieldCountMaximumExceeded = 26103,
        UadpPullDataMessageFailure = 26104,
        UadpDataSetClassIdConflict = 26105,
        UadpChunkedPayloadSizeMaximumExceeded = 26106,
        UadpChunkedEnvelopeSizeTooLong = 26107,
        UadpNetworkMessageNumbersExhausted = 26108;

    /// <summary>
    /// Codes used by Toolkit's UadpProcessor.
    /// </summary>
    /// <remarks>In 26151 range.</remarks>
    public const int
        ToolkitUadpDataSetNotFound = 26151,
        ToolkitUadpGeneratorSecurityGroupIdNotConfigured = 26152;

#endregion
}
