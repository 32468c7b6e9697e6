/*
 * Decision and lookup hooks for a UADP network message parser. The Accept methods return whether a
 * header value such as message type, publisher, group, dataset class or security flags passes. The
 * Obtain methods fetch dataset metadata and receiver security methods for the identifiers given.
 * Most methods take the publisher ID as a nullable object.
 */
using System;
using System.Collections.Generic;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Security;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using Annotations = JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
interface IUadpNetworkMessageParserCallbacks
{
    bool AcceptChunked(byte networkMessageType);

    /// <summary>
    /// The publisher ID is typed object because OPC UA PubSub allows it to be a byte, an unsigned
    /// integer of several widths, or a string.
    /// </summary>
    bool AcceptDataSetClassId([Annotations.CanBeNull] object publisherId, Guid dataSetClassId);

    bool AcceptGroup([Annotations.CanBeNull] object publisherId, ushort writerGroupId, UInt32 groupVersion, ushort networkMessageNumber);

    bool AcceptNetworkMessageType(byte networkMessageType);

    /// <summary>
    /// fieldValues maps UInt16 keys to promoted field values. Both it and the metadata may be null.
    /// </summary>
    bool AcceptPromotedFields([Annotations.CanBeNull] object publisherId, ushort writerGroupId, UInt32 groupVersion, [Annotations.CanBeNull] DataSetMetaDataType dataSetMetaData, [Annotations.CanBeNull] Dictionary<UInt16, object> fieldValues);

    bool AcceptPublisherId([Annotations.CanBeNull] object publisherId);

    bool AcceptSecurity([Annotations.CanBeNull] object publisherId, bool signed, bool encrypted);

    void ForceKeyReset([Annotations.CanBeNull] object publisherId, ushort writerGroupId, ushort dataSetWriterId, bool state, UInt32 securityTokenId);

    [return: Annotations.NotNull]
    ValueResult<DataSetMetaDataType> ObtainDataSetMetaData([Annotations.CanBeNull] object publisherId, Guid dataSetClassId, ushort writerGroupId, UInt32 groupVersion, ushort dataSetWriterId);

    [return: Annotations.NotNull]
    ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods([Annotations.CanBeNull] object publisherId, ushort writerGroupId, ushort dataSetWriterId, UInt32 securityTokenId);

    bool ShouldParsePromotedFields([Annotations.CanBeNull] object publisherId, ushort writerGroupId, UInt32 groupVersion);

}

}
