/*
 * Provides one shared default for the formatter callbacks. Every security flag returns false, so
 * the formatter is not asked to sign, encrypt, write a security header or reset keys. The
 * constructor is protected, so subclasses can override the virtual members; all other code uses
 * Instance.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.EasyOpc.UA.Engine;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

internal class DummyUadpNetworkMessageFormatterCallbacks : IUadpNetworkMessageFormatterCallbacks
{
    [NotNull]
    public static readonly DummyUadpNetworkMessageFormatterCallbacks Instance =
        new DummyUadpNetworkMessageFormatterCallbacks();

    protected DummyUadpNetworkMessageFormatterCallbacks()
    {
    }

    public virtual bool ForceKeyReset => false;
    public virtual bool IsEncrypted => false;
    public virtual bool IsSigned => false;
    public virtual bool SecurityHeaderEnabled => false;

    public virtual ValueResult<SenderSecurityMethods> ObtainSenderSecurityMethods(long tick)
    {
        // Returns a failed result with PubSubNotSupported instead of throwing, so the caller can
        // treat it as an ordinary failure.
        return ValueResult.Failure<SenderSecurityMethods>(new UAEngineException(UAEngineStatusCode.PubSubNotSupported,
            "The default UADP NetworkMessage generator does not support obtaining sender security methods."));
    }
}
