/*
 * Sets or clears a forced key reset for one security group at an Int64 token ID, returning a
 * non-null OperationResult.
 */
using System;
using BriviNex.BaseLib.OperationModel;
using Annotations = JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Security
{
interface ISecurityKeyProviderControl
{
    [return: Annotations.NotNull]
    OperationResult ForceKeyReset([Annotations.NotNull] string securityGroupId, bool state, Int64 securityTokenId);

}

}
