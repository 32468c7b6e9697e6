// Stand-in for the OPC Classic .NET API (not the real library): the client-side server object. Connect asks the
// factory for the in-process server behind the URL and forwards every call to it.
using System;
using System.Globalization;

namespace Opc;

internal interface IServer : IDisposable
{
    string GetLocale();

    string SetLocale(string locale);

    string[] GetSupportedLocales();

    string GetErrorText(string locale, ResultID resultID);
}

internal class Server : IServer
{
    private IFactory _factory;
    private IServer _server;
    private string _locale;
    private string[] _supportedLocales;
    private bool _disposed;

    public Server(IFactory factory, URL url)
    {
        _factory = factory ?? throw new ArgumentNullException(nameof(factory));
        Url = url == null ? null : (URL)url.Clone();
        Name = url?.Path;
    }

    public event ServerShutdownEventHandler ServerShutdown;

    public URL Url { get; }

    public string Name { get; }

    public bool IsConnected => _server != null;

    public string Locale => _locale;

    public string[] SupportedLocales => _supportedLocales == null ? null : (string[])_supportedLocales.Clone();

    /// <summary>The connected server; throws <see cref="NotConnectedException"/> while disconnected.</summary>
    protected IServer Remote => _server ?? throw new NotConnectedException();

    public virtual void Connect()
    {
        Connect(new ConnectData(null));
    }

    public virtual void Connect(ConnectData connectData)
    {
        if (_disposed)
            throw new ObjectDisposedException(GetType().FullName);
        if (_server != null)
            throw new AlreadyConnectedException();
        if (Url == null)
            throw new ConnectFailedException("no URL", null);

        IServer server = _factory.CreateInstance(Url, connectData);
        if (server == null)
            throw new ConnectFailedException(Url.ToString(), null);
        _server = server;
        if (server is StandIn.ServerSession session)
            session.Shutdown += OnRemoteShutdown;

        try
        {
            _supportedLocales = server.GetSupportedLocales();
            _locale = server.GetLocale();
        }
        catch
        {
            Disconnect();
            throw;
        }
    }

    public virtual void Disconnect()
    {
        IServer server = _server;
        if (server == null)
            throw new NotConnectedException();
        _server = null;
        if (server is StandIn.ServerSession session)
            session.Shutdown -= OnRemoteShutdown;
        server.Dispose();
    }

    public string GetLocale()
    {
        _locale = Remote.GetLocale();
        return _locale;
    }

    public string SetLocale(string locale)
    {
        _locale = Remote.SetLocale(locale);
        return _locale;
    }

    public string[] GetSupportedLocales()
    {
        _supportedLocales = Remote.GetSupportedLocales();
        return SupportedLocales;
    }

    public string GetErrorText(string locale, ResultID resultID)
    {
        return Remote.GetErrorText(locale ?? _locale, resultID);
    }

    /// <summary>
    /// Picks the supported locale that fits the requested one best: the same name, else the same language, else the
    /// invariant locale if supported, else the first supported one.
    /// </summary>
    public static string FindBestLocale(string requestedLocale, string[] supportedLocales)
    {
        if (supportedLocales == null || supportedLocales.Length == 0)
            return requestedLocale;
        string requested = requestedLocale ?? "";
        foreach (string locale in supportedLocales)
            if (string.Equals(locale, requested, StringComparison.OrdinalIgnoreCase))
                return locale;

        string language = LanguageOf(requested);
        foreach (string locale in supportedLocales)
            if (language.Length > 0 && string.Equals(LanguageOf(locale), language, StringComparison.OrdinalIgnoreCase))
                return locale;

        foreach (string locale in supportedLocales)
            if (string.IsNullOrEmpty(locale) || locale == CultureInfo.InvariantCulture.Name)
                return locale;

        return supportedLocales[0];
    }

    private static string LanguageOf(string locale)
    {
        if (string.IsNullOrEmpty(locale))
            return "";
        int dash = locale.IndexOf('-');
        return dash < 0 ? locale : locale.Substring(0, dash);
    }

    private void OnRemoteShutdown(string reason)
    {
        ServerShutdown?.Invoke(reason);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (_disposed)
            return;
        _disposed = true;
        if (disposing)
        {
            if (_server != null)
            {
                try
                {
                    Disconnect();
                }
                catch
                {
                    // the in-process server is gone anyway
                }
            }
            _factory?.Dispose();
            _factory = null;
        }
    }
}
