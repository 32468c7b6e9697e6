namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Server
{
using System;
using BriviNex.BaseLib;
using BriviNex.EasyOpc.UA.NodeSpace.Internal;
using BriviNex.EasyOpc.UA.Toolkit.Server;

/// <summary>
/// Provides NetSdk back-end for a test server.
/// </summary>
internal class NetSdkUAServerComponentBackEnd : IUAComponentBackEnd
{
    #region IDisposable Members

    public void Dispose()
    {
        // Disposing the component disposes the root folder back-end it owns.
        RootBackEnd.Dispose();
    }
    #endregion

    #region IUAComponentBackEnd members
    public IUAFolderBackEnd RootBackEnd { get; } =  new NetSdkUAServerFolderBackEnd("");

    public void Start()
    {
        // The engine is a local and is not kept in a field, so Stop has no reference to it.
        var serverEngine = new UAServerEngine();
        serverEngine.BeginExternalConnect(null);
    }

    public void Stop()
    {
    }
    #endregion IUAComponentBackEnd members
}
}
