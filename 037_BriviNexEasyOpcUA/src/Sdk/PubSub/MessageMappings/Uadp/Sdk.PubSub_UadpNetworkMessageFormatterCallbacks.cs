/*
 * Gives a UADP message formatter the sender's security state as four flags. It also supplies
 * sender security methods for a long tick, wrapped in a never-null ValueResult.
 */
using BriviNex.EasyOpc.UA.Sdk.PubSub.Security;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using Annotations = JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
interface IUadpNetworkMessageFormatterCallbacks
{
    bool ForceKeyReset { get; }

    bool IsEncrypted { get; }

    bool IsSigned { get; }

    bool SecurityEnabled { get; }

    [return: Annotations.NotNull]
    ValueResult<SenderSecurityMethods> ObtainSenderSecurityMethods(long tick);

}

}
