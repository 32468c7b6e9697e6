// Stand-in for the OPC Classic .NET API (not the real library): what a client hands to the factory when it connects
// (credentials, proxy and the product's own connection settings, kept as plain objects).
using System;
using System.Net;

namespace Opc;

internal class ConnectData : ICredentials
{
    private readonly NetworkCredential _credential;

    public ConnectData(NetworkCredential credential) : this(credential, null)
    {
    }

    public ConnectData(NetworkCredential credential, WebProxy proxy)
    {
        _credential = credential;
        Proxy = proxy;
    }

    public WebProxy Proxy { get; }

    public string ConnectionGroupName { get; set; }

    /// <summary>The product's adaptable parameters; the stand-in server does not read them.</summary>
    public object ServerParameters { get; set; }

    /// <summary>The product's ServerCategories of the server to connect to.</summary>
    public object ServerCategories { get; set; }

    public object ServerEnumeratorComInstantiationParameters { get; set; }

    public object ServerComInstantiationParameters { get; set; }

    public object ComSecurityParameters { get; set; }

    public NetworkCredential GetCredential(Uri uri, string authenticationType)
    {
        return _credential;
    }
}
