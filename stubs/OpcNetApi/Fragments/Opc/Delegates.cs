namespace Opc;

/// <summary>
/// A delegate to perform an asynchronous connect.
/// </summary>
delegate void ConnectAsyncDelegate(URL url, ConnectData connectData);

/// <summary>
/// A delegate to perform an asynchronous disconnect.
/// </summary>
delegate void DisconnectAsyncDelegate();

/// <summary>
/// A delegate to asynchronously get the text for an error.
/// </summary>
delegate string GetErrorTextAsyncDelegate(string locale, ResultID resultID);

/// <summary>
/// A delegate to asynchronously get the current locale.
/// </summary>
delegate string GetLocaleAsyncDelegate();

/// <summary>
/// A delegate to asynchronously get the supported locales.
/// </summary>
delegate string[] GetSupportedLocalesAsyncDelegate();

/// <summary>
/// A delegate to receive server shutdown notifications.
/// </summary>
delegate void ServerShutdownEventHandler(string reason);

/// <summary>
/// A delegate to asynchronously set the current locale.
/// </summary>
delegate void SetLocaleAsyncDelegate(string locale);
