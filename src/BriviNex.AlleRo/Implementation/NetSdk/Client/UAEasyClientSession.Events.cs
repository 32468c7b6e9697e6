/*
 * Routes two session-level callbacks to the engine's client-server interaction object. A failed
 * virtual session open also cancels this session's notification group. Whether an endpoint domain
 * is allowed is decided there, with the default reply and timeout passed through unchanged.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.Client;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;

partial class UAEasyClientSession
{
    protected override void OnVirtualSessionOpenFailure()
    {
        base.OnVirtualSessionOpenFailure();
        EasyClientEngine.ClientServerInteraction.CancelNotificationGroup(ServiceProvider, this);
    }

    protected internal override bool UserAllowEndpointDomain(UAClientEngine clientEngine, string endpointUrl, string domains,
        IPkiCertificate serverCertificate, bool defaultReply, int millisecondsTimeout)
    {
        return EasyClientEngine.ClientServerInteraction.AllowEndpointDomain(ServiceProvider, endpointUrl, domains, serverCertificate,
            defaultReply, millisecondsTimeout);
    }
}
