using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.Toolkit.PubSub;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub;

/// <summary>
/// Provides callback methods for <see cref="NetworkMessage"/> parsing.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public interface INetworkMessageParserCallbacks
{
    /// <summary>
    /// Accepts desired origin.
    /// </summary>
    bool AcceptOrigin([NotNull] object origin);

    /// <summary>
    /// Check if the DataSetClassId is accepted.
    /// </summary>
    bool AcceptDataSetClassId([CanBeNull] object? publisherId, Guid dataSetClassId);

    /// <summary>
    /// Check if the PublisherId is accepted.
    /// NOTE: What should happen in string-coercing is that the string converted
    /// into ByteString/UInt16/UInteger/UInt64 (according to the wasCoercedToString argument)
    /// should then be compared to the "real" PublisherId.
    /// </summary>
    bool AcceptPublisherId([CanBeNull] object? publisherId, bool wasCoercedToString);
}
