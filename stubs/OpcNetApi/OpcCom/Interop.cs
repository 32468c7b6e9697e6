// Stand-in for the OPC Classic .NET API (not the real library): the COM helpers. Result codes are translated between
// HRESULTs and result IDs; "creating" the OPC server list (OpcEnum) gives an in-process list of the stand-in servers
// created so far, since there is no COM here; other classes are created by the local servers (such as the OPC Wizard
// stand-in, stubs/OpcWizardServer) that run in this process, found through the class's LocalServer32 registration.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Opc;
using OpcRcw.Comn;

namespace OpcCom;

internal static class Interop
{
    /// <summary>The CLSID of the OPC server enumerator (OpcEnum).</summary>
    private static readonly Guid ServerListClsid = new Guid("13486D51-4821-11D2-A494-3CB306C10000");

    private static readonly ResultID[] Known =
    {
        ResultID.S_OK, ResultID.S_FALSE, ResultID.E_FAIL, ResultID.E_NOTSUPPORTED, ResultID.E_INVALIDARG, ResultID.E_OUTOFMEMORY,
        ResultID.E_ACCESS_DENIED, ResultID.E_NETWORK_ERROR, ResultID.E_TIMEDOUT,
        ResultID.Da.E_INVALIDHANDLE, ResultID.Da.E_BADTYPE, ResultID.Da.E_BADRIGHTS, ResultID.Da.E_UNKNOWN_ITEM_NAME,
        ResultID.Da.E_INVALID_ITEM_NAME, ResultID.Da.E_INVALID_FILTER, ResultID.Da.E_UNKNOWN_ITEM_PATH, ResultID.Da.E_RANGE,
        ResultID.Da.S_UNSUPPORTEDRATE, ResultID.Da.S_CLAMP, ResultID.Da.E_INVALID_PID, ResultID.Da.E_INVALIDCONTINUATIONPOINT,
        ResultID.Da.E_READONLY, ResultID.Da.E_WRITEONLY,
        ResultID.Ae.S_ALREADYACKED, ResultID.Ae.S_INVALIDBUFFERTIME, ResultID.Ae.S_INVALIDMAXSIZE, ResultID.Ae.S_INVALIDKEEPALIVETIME,
        ResultID.Ae.E_INVALIDBRANCHNAME, ResultID.Ae.E_INVALIDTIME, ResultID.Ae.E_BUSY, ResultID.Ae.E_NOINFO,
    };

    /// <summary>
    /// The result ID of an HRESULT. Where codes are shared (0xC0040203 is both the DA "invalid property ID" and the A&amp;E
    /// "invalid branch name"), the first one listed wins; unknown codes become S_FALSE or E_FAIL carrying the code.
    /// </summary>
    public static ResultID GetResultID(int input)
    {
        foreach (ResultID resultID in Known)
            if (resultID.Code == input)
                return resultID;
        return new ResultID(input >= 0 ? ResultID.S_FALSE : ResultID.E_FAIL, input);
    }

    /// <summary>The HRESULT of a result ID: its own code if it has one, else the code of the known ID of that name.</summary>
    public static int GetResultID(ResultID input)
    {
        if (input.Code != -1)
            return input.Code;
        foreach (ResultID resultID in Known)
            if (resultID.Name == input.Name)
                return resultID.Code;
        return input.Succeeded() ? ResultID.S_FALSE.Code : ResultID.E_FAIL.Code;
    }

    /// <summary>The class factories of the local servers started in this process, by their LocalServer32 command.</summary>
    private static readonly Dictionary<string, Func<Guid, object>> LocalServers = new Dictionary<string, Func<Guid, object>>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The OPC server list lists the stand-in servers of the given host. Any other class is created as COM would: by the
    /// local server that HKEY_CLASSES_ROOT\CLSID\{clsid}\LocalServer32 names, if that server runs in this process.
    /// </summary>
    public static object CreateInstance(Guid clsid, string host, NetworkCredential credential, object comInstantiationParameters,
        object comSecurityParameters)
    {
        if (clsid == ServerListClsid)
            return new ServerList(host);
        string localServer;
        using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid.ToString("B") + @"\LocalServer32"))
            localServer = key?.GetValue(null) as string;
        if (localServer == null)
            throw new COMException("Class not registered: {" + clsid + "}", unchecked((int)0x80040154));
        Func<Guid, object> classFactory;
        lock (LocalServers)
            LocalServers.TryGetValue(localServer, out classFactory);
        if (classFactory == null)
            throw new COMException("Server execution failed (" + localServer + " does not run here): {" + clsid + "}", unchecked((int)0x80080005));
        return classFactory(clsid);
    }

    /// <summary>Makes a local server (by its LocalServer32 command) create the classes registered to it; null stops it.</summary>
    internal static void RegisterLocalServer(string localServer32, Func<Guid, object> classFactory)
    {
        lock (LocalServers)
        {
            if (classFactory == null)
                LocalServers.Remove(localServer32);
            else
                LocalServers[localServer32] = classFactory;
        }
    }

    public static void ReleaseServer(object server)
    {
        (server as IDisposable)?.Dispose();
    }

    /// <summary>The in-process server list: the stand-in servers created so far (on the given host) with their categories.</summary>
    private sealed class ServerList : IOPCServerList2
    {
        private readonly List<(Guid Clsid, string ProgId, string Scheme)> _servers;

        public ServerList(string host)
        {
            string hostKey = Opc.StandIn.StandInServers.KeyOf(new URL("opcda://" + (host ?? "") + "/x"));
            hostKey = hostKey.Substring(0, hostKey.IndexOf('/'));
            _servers = Opc.StandIn.StandInServers.Known()
                .Where(pair => pair.Key.StartsWith(hostKey + "/", StringComparison.OrdinalIgnoreCase))
                .Select(pair => (ClsidOf(pair.Key.Substring(hostKey.Length + 1)), pair.Key.Substring(hostKey.Length + 1), pair.Value))
                .Where(server => server.Item2.Length > 0)
                .ToList();
        }

        public void EnumClassesOfCategories(int cImplemented, Guid[] rgcatidImpl, int cRequired, Guid[] rgcatidReq, out IOPCEnumGUID ppenumClsid)
        {
            var categories = new HashSet<Guid>((rgcatidImpl ?? new Guid[0]).Take(cImplemented));
            ppenumClsid = new GuidEnumerator(_servers
                .Where(server => CategoriesOf(server.Scheme).Any(categories.Contains))
                .Select(server => server.Clsid)
                .ToArray());
        }

        public void GetClassDetails(ref Guid clsid, out string ppszProgID, out string ppszUserType, out string ppszVerIndProgID)
        {
            Guid wanted = clsid;
            var server = _servers.FirstOrDefault(s => s.Clsid == wanted);
            if (server.ProgId == null)
                throw new COMException("Class not registered: {" + clsid + "}", unchecked((int)0x80040154));
            ppszProgID = server.ProgId;
            ppszVerIndProgID = server.ProgId;
            ppszUserType = "Stand-in OPC server " + server.ProgId;
        }

        private static IEnumerable<Guid> CategoriesOf(string scheme)
        {
            return scheme == "opcae"
                ? new[] { new Guid(Specification.COM_AE_10.ID) }
                : new[] { new Guid(Specification.COM_DA_20.ID), new Guid(Specification.COM_DA_30.ID) };
        }

        /// <summary>A stable CLSID made from the ProgID (name-based, MD5).</summary>
        private static Guid ClsidOf(string progId)
        {
            using (MD5 md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(progId.ToUpperInvariant())));
        }
    }

    private sealed class GuidEnumerator : IOPCEnumGUID
    {
        private readonly Guid[] _guids;
        private int _next;

        public GuidEnumerator(Guid[] guids)
        {
            _guids = guids;
        }

        public void Next(int celt, IntPtr rgelt, out int pceltFetched)
        {
            pceltFetched = 0;
            int size = Marshal.SizeOf(typeof(Guid));
            while (pceltFetched < celt && _next < _guids.Length)
            {
                Marshal.StructureToPtr(_guids[_next++], rgelt + pceltFetched * size, false);
                pceltFetched++;
            }
        }
    }
}
