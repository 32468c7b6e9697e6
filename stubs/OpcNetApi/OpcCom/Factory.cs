// Stand-in for the OPC Classic .NET API (not the real library): the COM factory. Instead of instantiating a COM server,
// an opcda URL connects to the in-process DA server and an opcae URL to the in-process A&E server of that URL.
using System;
using Opc;

namespace OpcCom;

internal class Factory : IFactory
{
    public IServer CreateInstance(URL url, ConnectData connectData)
    {
        if (url == null)
            throw new ArgumentNullException(nameof(url));
        switch ((url.Scheme ?? "").ToLowerInvariant())
        {
            case "opcda":
                return Opc.StandIn.StandInServers.Da(url).Connect();
            case "opcae":
                return Opc.StandIn.StandInServers.Ae(url).Connect();
            default:
                throw new NotSupportedException("The stand-in has no " + url.Scheme + " server (" + url + ").");
        }
    }

    public void Dispose()
    {
    }
}
