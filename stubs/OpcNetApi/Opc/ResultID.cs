// Stand-in for the OPC Classic .NET API (not the real library): result codes (a qualified name plus the COM HRESULT)
// and the exceptions that carry them. The codes are those of the OPC DA and A&E specifications.
using System;
using System.Xml;

namespace Opc;

[Serializable]
internal struct ResultID
{
    private const string Ns = "http://opcfoundation.org/DataAccess/";

    public ResultID(XmlQualifiedName name)
    {
        Name = name;
        Code = -1;
    }

    public ResultID(XmlQualifiedName name, int code)
    {
        Name = name;
        Code = code;
    }

    public ResultID(string name, string ns) : this(new XmlQualifiedName(name, ns))
    {
    }

    public ResultID(string name, string ns, int code) : this(new XmlQualifiedName(name, ns), code)
    {
    }

    public ResultID(ResultID resultID, int code)
    {
        Name = resultID.Name;
        Code = code;
    }

    public XmlQualifiedName Name { get; }

    /// <summary>The HRESULT, or -1 when only the name is known.</summary>
    public int Code { get; }

    public bool Succeeded()
    {
        if (Code != -1)
            return Code >= 0;
        return Name == null || Name.Name.StartsWith("S_", StringComparison.Ordinal);
    }

    public bool Failed()
    {
        return !Succeeded();
    }

    public override bool Equals(object obj)
    {
        if (!(obj is ResultID other))
            return false;
        if (Code != -1 && other.Code != -1)
            return Code == other.Code;
        return Equals(Name, other.Name);
    }

    public override int GetHashCode()
    {
        return Name?.GetHashCode() ?? Code;
    }

    public static bool operator ==(ResultID a, ResultID b) => a.Equals(b);

    public static bool operator !=(ResultID a, ResultID b) => !a.Equals(b);

    public override string ToString()
    {
        return Name?.Name ?? string.Format("0x{0:X8}", Code);
    }

    public static readonly ResultID S_OK = new ResultID("S_OK", Ns, 0);
    public static readonly ResultID S_FALSE = new ResultID("S_FALSE", Ns, 1);
    public static readonly ResultID E_FAIL = new ResultID("E_FAIL", Ns, unchecked((int)0x80004005));
    public static readonly ResultID E_NOTSUPPORTED = new ResultID("E_NOTSUPPORTED", Ns, unchecked((int)0x80004001));
    public static readonly ResultID E_INVALIDARG = new ResultID("E_INVALIDARG", Ns, unchecked((int)0x80070057));
    public static readonly ResultID E_OUTOFMEMORY = new ResultID("E_OUTOFMEMORY", Ns, unchecked((int)0x8007000E));
    public static readonly ResultID E_ACCESS_DENIED = new ResultID("E_ACCESS_DENIED", Ns, unchecked((int)0x80070005));
    public static readonly ResultID E_NETWORK_ERROR = new ResultID("E_NETWORK_ERROR", Ns, 0x00010000);
    public static readonly ResultID E_TIMEDOUT = new ResultID("E_TIMEDOUT", Ns, unchecked((int)0x800705B4));

    /// <summary>Data Access results.</summary>
    public static class Da
    {
        private const string DaNs = "http://opcfoundation.org/webservices/XMLDA/1.0/";

        public static readonly ResultID E_INVALIDHANDLE = new ResultID("E_INVALIDHANDLE", DaNs, unchecked((int)0xC0040001));
        public static readonly ResultID E_BADTYPE = new ResultID("E_BADTYPE", DaNs, unchecked((int)0xC0040004));
        public static readonly ResultID E_BADRIGHTS = new ResultID("E_BADRIGHTS", DaNs, unchecked((int)0xC0040006));
        public static readonly ResultID E_UNKNOWN_ITEM_NAME = new ResultID("E_UNKNOWNITEMNAME", DaNs, unchecked((int)0xC0040007));
        public static readonly ResultID E_INVALID_ITEM_NAME = new ResultID("E_INVALIDITEMNAME", DaNs, unchecked((int)0xC0040008));
        public static readonly ResultID E_INVALID_FILTER = new ResultID("E_INVALIDFILTER", DaNs, unchecked((int)0xC0040009));
        public static readonly ResultID E_UNKNOWN_ITEM_PATH = new ResultID("E_UNKNOWNITEMPATH", DaNs, unchecked((int)0xC004000A));
        public static readonly ResultID E_RANGE = new ResultID("E_RANGE", DaNs, unchecked((int)0xC004000B));
        public static readonly ResultID S_UNSUPPORTEDRATE = new ResultID("S_UNSUPPORTEDRATE", DaNs, 0x0004000D);
        public static readonly ResultID S_CLAMP = new ResultID("S_CLAMP", DaNs, 0x0004000E);
        public static readonly ResultID E_INVALID_PID = new ResultID("E_INVALIDPID", DaNs, unchecked((int)0xC0040203));
        public static readonly ResultID E_INVALIDCONTINUATIONPOINT = new ResultID("E_INVALIDCONTINUATIONPOINT", DaNs, unchecked((int)0xC0040403));
        public static readonly ResultID E_READONLY = new ResultID("E_READONLY", DaNs, unchecked((int)0xC0040006));
        public static readonly ResultID E_WRITEONLY = new ResultID("E_WRITEONLY", DaNs, unchecked((int)0xC0040006));
        public static readonly ResultID E_NO_ITEM_BUFFERING = new ResultID("E_NOBUFFERING", DaNs, unchecked((int)0xC0040402));
    }

    /// <summary>Alarms and Events results.</summary>
    public static class Ae
    {
        private const string AeNs = "http://opcfoundation.org/AlarmAndEvents/";

        public static readonly ResultID S_ALREADYACKED = new ResultID("S_ALREADYACKED", AeNs, 0x00040200);
        public static readonly ResultID S_INVALIDBUFFERTIME = new ResultID("S_INVALIDBUFFERTIME", AeNs, 0x00040201);
        public static readonly ResultID S_INVALIDMAXSIZE = new ResultID("S_INVALIDMAXSIZE", AeNs, 0x00040202);
        public static readonly ResultID S_INVALIDKEEPALIVETIME = new ResultID("S_INVALIDKEEPALIVETIME", AeNs, 0x00040203);
        public static readonly ResultID E_INVALIDBRANCHNAME = new ResultID("E_INVALIDBRANCHNAME", AeNs, unchecked((int)0xC0040203));
        public static readonly ResultID E_INVALIDTIME = new ResultID("E_INVALIDTIME", AeNs, unchecked((int)0xC0040204));
        public static readonly ResultID E_BUSY = new ResultID("E_BUSY", AeNs, unchecked((int)0xC0040205));
        public static readonly ResultID E_NOINFO = new ResultID("E_NOINFO", AeNs, unchecked((int)0xC0040206));
    }
}

[Serializable]
internal class ResultIDException : ApplicationException
{
    public ResultIDException(ResultID result) : base(result.ToString())
    {
        Result = result;
    }

    public ResultIDException(ResultID result, string message) : base(result + "\r\n" + message)
    {
        Result = result;
    }

    public ResultIDException(ResultID result, string message, Exception innerException) : base(result + "\r\n" + message, innerException)
    {
        Result = result;
    }

    public ResultID Result { get; }
}

[Serializable]
internal class NotConnectedException : ResultIDException
{
    public NotConnectedException() : base(ResultID.E_FAIL, "The remote server is not currently connected.")
    {
    }
}

[Serializable]
internal class ConnectFailedException : ResultIDException
{
    public ConnectFailedException(string message, Exception innerException)
        : base(ResultID.E_NETWORK_ERROR, "Could not connect to server: " + message, innerException)
    {
    }
}

[Serializable]
internal class AccessDeniedException : ResultIDException
{
    public AccessDeniedException(string message) : base(ResultID.E_ACCESS_DENIED, "The server refused the connection: " + message)
    {
    }
}

[Serializable]
internal class AlreadyConnectedException : InvalidOperationException
{
    public AlreadyConnectedException() : base("The remote server is already connected.")
    {
    }
}
