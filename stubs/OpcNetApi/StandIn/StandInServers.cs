// Stand-in for the OPC Classic .NET API (not the real library): the registry of in-process servers. Every server URL
// (opcda, opcae, http/https XML-DA, any host) names one server here, created on first use with the default address
// space; tests may create, fill, shut down or restart servers through it. No network is involved.
using System;
using System.Collections.Generic;

namespace Opc.StandIn;

internal static class StandInServers
{
    private static readonly Dictionary<string, DaServer> DaServers = new Dictionary<string, DaServer>(StringComparer.OrdinalIgnoreCase);
    private static readonly Dictionary<string, AeServer> AeServers = new Dictionary<string, AeServer>(StringComparer.OrdinalIgnoreCase);

    /// <summary>The DA server behind a URL (opcda://host/ProgID[/{CLSID}] or http[s]://host[:port]/path).</summary>
    public static DaServer Da(URL url)
    {
        string key = KeyOf(url);
        lock (DaServers)
        {
            if (!DaServers.TryGetValue(key, out DaServer server))
                DaServers[key] = server = new DaServer(key, DaAddressSpace.CreateDefault());
            return server;
        }
    }

    public static DaServer Da(string url) => Da(new URL(url));

    /// <summary>The A&amp;E server behind a URL (opcae://host/ProgID[/{CLSID}]).</summary>
    public static AeServer Ae(URL url)
    {
        string key = KeyOf(url);
        lock (AeServers)
        {
            if (!AeServers.TryGetValue(key, out AeServer server))
                AeServers[key] = server = AeServer.CreateDefault(key);
            return server;
        }
    }

    public static AeServer Ae(string url) => Ae(new URL(url));

    /// <summary>Replaces the DA server behind a URL with one holding the given address space.</summary>
    public static DaServer ReplaceDa(URL url, DaAddressSpace addressSpace)
    {
        var server = new DaServer(KeyOf(url), addressSpace);
        lock (DaServers)
            DaServers[KeyOf(url)] = server;
        return server;
    }

    /// <summary>Replaces the A&amp;E server behind a URL.</summary>
    public static AeServer ReplaceAe(URL url, AeServer server)
    {
        lock (AeServers)
            AeServers[KeyOf(url)] = server;
        return server;
    }

    /// <summary>The ProgIDs of the servers created so far, with the scheme their URLs use.</summary>
    internal static KeyValuePair<string, string>[] Known()
    {
        var known = new List<KeyValuePair<string, string>>();
        lock (DaServers)
            foreach (string key in DaServers.Keys)
                known.Add(new KeyValuePair<string, string>(key, "opcda"));
        lock (AeServers)
            foreach (string key in AeServers.Keys)
                known.Add(new KeyValuePair<string, string>(key, "opcae"));
        return known.ToArray();
    }

    /// <summary>
    /// "host/ProgID" for COM URLs (the CLSID part is dropped, so a URL with and without it names the same server) and
    /// "host:port/path" for XML-DA URLs; an empty host, 127.0.0.1 and ::1 count as localhost.
    /// </summary>
    internal static string KeyOf(URL url)
    {
        if (url == null)
            throw new ArgumentNullException(nameof(url));
        string host = (url.HostName ?? "").Trim('[', ']');
        if (host.Length == 0 || host == "." || host == "127.0.0.1" || host == "::1")
            host = "localhost";
        string path = (url.Path ?? "").Trim('/');
        bool com = url.Scheme != null && url.Scheme.StartsWith("opc", StringComparison.OrdinalIgnoreCase);
        if (com)
        {
            int slash = path.IndexOf('/');
            if (slash >= 0)
                path = path.Substring(0, slash);
            return host + "/" + path;
        }
        return host + (url.Port > 0 ? ":" + url.Port : "") + "/" + path;
    }
}
