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
        Stop();
        RootBackEnd.Dispose();
    }
    #endregion

    #region IUAComponentBackEnd members
    public IUAFolderBackEnd RootBackEnd { get; } =  new NetSdkUAServerFolderBackEnd("");

    private UAServerEngine _serverEngine;

    public void Start()
    {
        // The engine is kept in a field, so Stop can release it.
        Stop();
        _serverEngine = new UAServerEngine();
        _serverEngine.BeginExternalConnect(null);
    }

    public void Stop()
    {
        var disposable = (object)_serverEngine as IDisposable;
        disposable?.Dispose();
        _serverEngine = null;
    }
    #endregion IUAComponentBackEnd members
}
}
