// Stand-in for the OPC Classic .NET API (not the real library): the server URL (scheme://host[:port]/path) that the
// factories resolve to an in-process server.
using System;
using System.Globalization;
using System.Text;

namespace Opc;

internal class URL : ICloneable
{
    public URL()
    {
        Scheme = "http";
        HostName = "localhost";
    }

    public URL(string url)
    {
        string rest = (url ?? "").Trim();

        int schemeEnd = rest.IndexOf(':');
        if (schemeEnd > 0 && rest.IndexOf('/') > schemeEnd || schemeEnd > 0 && rest.IndexOf('/') < 0)
        {
            Scheme = rest.Substring(0, schemeEnd);
            rest = rest.Substring(schemeEnd + 1);
        }
        else
        {
            Scheme = "http";
        }

        // "scheme://host/path" has an authority; "scheme:path" has none and means the local host.
        if (rest.StartsWith("//", StringComparison.Ordinal))
        {
            rest = rest.Substring(2);
            int slash = rest.IndexOf('/');
            string authority = slash < 0 ? rest : rest.Substring(0, slash);
            rest = slash < 0 ? "" : rest.Substring(slash + 1);

            // [IPv6]:port, or host:port
            int portSeparator = authority.LastIndexOf(':');
            if (portSeparator >= 0 && authority.IndexOf(']') < portSeparator &&
                int.TryParse(authority.Substring(portSeparator + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out int port))
            {
                Port = port;
                authority = authority.Substring(0, portSeparator);
            }
            HostName = authority;
        }
        else
        {
            HostName = "";
            rest = rest.TrimStart('/');
        }

        Path = rest.Length == 0 ? null : rest;
    }

    public string Scheme { get; set; }

    public string HostName { get; set; }

    public int Port { get; set; }

    public string Path { get; set; }

    public override string ToString()
    {
        var builder = new StringBuilder();
        builder.Append(Scheme).Append("://").Append(HostName);
        if (Port > 0)
            builder.Append(':').Append(Port.ToString(CultureInfo.InvariantCulture));
        if (!string.IsNullOrEmpty(Path))
            builder.Append('/').Append(Path);
        return builder.ToString();
    }

    public override bool Equals(object obj)
    {
        return obj is URL other && string.Equals(ToString(), other.ToString(), StringComparison.OrdinalIgnoreCase);
    }

    public override int GetHashCode()
    {
        return StringComparer.OrdinalIgnoreCase.GetHashCode(ToString());
    }

    public virtual object Clone()
    {
        return MemberwiseClone();
    }
}
