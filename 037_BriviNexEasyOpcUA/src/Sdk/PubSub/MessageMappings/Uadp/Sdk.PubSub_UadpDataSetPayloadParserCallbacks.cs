/*
 * Caller-supplied checks, each given one dataset message header value and returning whether to
 * accept it. The configuration version arrives split into major and minor parts.
 */
using System;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Security;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using Annotations = JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
interface IUadpDataSetPayloadParserCallbacks
{
    bool AcceptConfigurationVersion(UInt32 majorVersion, UInt32 minorVersion);

    bool AcceptDataSetMessageType(byte dataSetMessageType);

    bool AcceptDataSetWriterId(ushort dataSetWriterId);

    bool AcceptStatus(ushort status);

}

}
