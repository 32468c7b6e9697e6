/*
 * Provides one shared default for the parser callbacks that lets every message through: each
 * Accept and Should method returns true except ShouldParsePromotedFields, which returns false.
 * ForceKeyReset does nothing, and asking for receiver security methods returns a failed result, so
 * any step that needs keys gets a failure. Only some members are virtual. AcceptChunked,
 * AcceptDataSetWriterId, ShouldDecryptData, ShouldParsePayload and ShouldVerifySignature cannot be
 * overridden by a subclass.
 */
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.EasyOpc.UA.Engine;
using Opc.Ua;
using BriviNex.BaseLib.Security.KeyManagement.Implementation;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class DummyUadpNetworkMessageParserCallbacks : IUadpNetworkMessageParserCallbacks
{
    [NotNull]
    public static readonly DummyUadpNetworkMessageParserCallbacks Instance =
        new DummyUadpNetworkMessageParserCallbacks();

    protected DummyUadpNetworkMessageParserCallbacks()
    {
    }

    public bool AcceptChunked(byte networkMessageType)
    {
        return true;
    }

    public bool AcceptDataSetWriterId(object publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        return true;
    }

    public virtual bool AcceptGroup(object publisherId, ushort writerGroupId, uint groupVersion,
        ushort networkMessageNumber)
    {
        return true;
    }

    public virtual bool AcceptNetworkMessageType(byte networkMessageType)
    {
        return true;
    }

    public virtual bool AcceptPromotedFields(object publisherId, ushort writerGroupId, uint groupVersion,
        DataSetMetaDataType dataSetMetaData, Dictionary<ushort, object> fieldValues)
    {
        return true;
    }

    public virtual bool AcceptSecurity(object publisherId, bool signed, bool encrypted)
    {
        return true;
    }

    /// <summary>
    /// The request is ignored because this default keeps no key state to reset.
    /// </summary>
    public virtual void ForceKeyReset(object publisherId, ushort writerGroupId, ushort dataSetWriterId, bool state,
        uint securityTokenId)
    {
    }

    public virtual ValueResult<ReceiverSecurityMethods> ObtainReceiverSecurityMethods(object origin,
        object publisherId, ushort writerGroupId, ushort dataSetWriterId, uint securityTokenId)
    {
        // Returns a failure carrying PubSubSecurityPolicyRejected instead of throwing, so the
        // caller handles it like any other rejected result.
        return ValueResult.Failure<ReceiverSecurityMethods>(
            new UAEngineException(UAEngineStatusCode.PubSubSecurityPolicyRejected,
                "The default UADP NetworkMessage processor does not support obtaining receiver security methods."));
    }

    public bool ShouldDecryptData(object publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        return true;
    }

    public bool ShouldParsePayload(object publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        return true;
    }

    public virtual bool ShouldParsePromotedFields(object publisherId, ushort writerGroupId, uint groupVersion)
    {
        // Returns false, unlike the other checks, so promoted fields are skipped unless a subclass
        // overrides this method.
        return false;
    }

    public bool ShouldVerifySignature(object publisherId, ushort writerGroupId, ushort dataSetWriterId)
    {
        return true;
    }
}
