/*
 * Fetches receiver security methods by security group and token ID, and sender methods by group
 * and tick. Here the tick is a double, unlike the long tick used by the formatter callbacks.
 */
using System;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Security;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using Annotations = JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
interface ISecurityMethodsProvider
{
    [return: Annotations.NotNull]
    ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods([Annotations.NotNull] string securityGroupId, UInt32 securityTokenId);

    [return: Annotations.NotNull]
    ValueResult<SenderSecurityMethods> ObtainSenderSecurityMethods([Annotations.NotNull] string securityGroupId, double tick);

}

}
