// Stand-in for the OPC Classic .NET API (not the real library): the XML-DA factory. Instead of calling a web service,
// an http/https URL connects to the in-process DA server of that URL.
using System;
using Opc;

namespace OpcXml;

internal class Factory : IFactory
{
    public IServer CreateInstance(URL url, ConnectData connectData)
    {
        if (url == null)
            throw new ArgumentNullException(nameof(url));
        string scheme = (url.Scheme ?? "").ToLowerInvariant();
        if (scheme != "http" && scheme != "https")
            throw new NotSupportedException("XML-DA needs an http or https URL (" + url + ").");
        return Opc.StandIn.StandInServers.Da(url).Connect();
    }

    public void Dispose()
    {
    }
}
