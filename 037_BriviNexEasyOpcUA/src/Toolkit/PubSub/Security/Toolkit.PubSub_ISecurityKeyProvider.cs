/*
 * For each security group, maps a double tick to a token ID and a token ID to a pair of string and
 * key bytes, and refreshes keys from a first token ID. Token IDs are Int64 here, not UInt32 as
 * elsewhere.
 */
using System;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using Annotations = JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Security
{
interface ISecurityKeyProvider
{
    [return: Annotations.NotNull]
    ValueResult<Int64> GetSecurityTokenId(double tick, [Annotations.NotNull] string securityGroupId);

    [return: Annotations.NotNull]
    ValueResult<(string, byte[])> GetSecurityKey([Annotations.NotNull] string securityGroupId, Int64 securityTokenId);

    [return: Annotations.NotNull]
    OperationResult RefreshSecurityKeys([Annotations.NotNull] string securityGroupId, Int64 firstSecurityTokenId);

}

}
