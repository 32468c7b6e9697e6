/*
 * Calls the Win32 NetServerEnum API at information level 101 and copies the native array it
 * returns into a list of ServerInfo objects. The server type mask and the optional domain name
 * pass straight through. A non-zero status becomes a NetworkManagementException carrying the
 * system error text, and the finally block releases the native buffer on every path out of the
 * method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Framework;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Network
{
    internal static class NetworkEnum
    {
        [NotNull]
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
        public static IEnumerable<ServerInfo> GetServerInfos(uint serverType, [CanBeNull] string domainName)
        {
            Contract.Ensures(Contract.Result<IEnumerable<ServerInfo>>() != null);

            IntPtr pBuf = IntPtr.Zero;
            Type type = typeof(SERVER_INFO_101);
            int entriesRead;
            int totalEntries;
            const int ERROR_SUCCESS = 0;
            List<ServerInfo> list;
            try
            {
                // A null server name queries the local computer, and -1 asks the API to allocate
                // as much buffer as the data needs.
                int nStatus = NativeMethods.NetServerEnum(null, 101, out pBuf, -1, out entriesRead, out totalEntries, serverType, domainName, IntPtr.Zero);
                if (nStatus != ERROR_SUCCESS)
                { throw new NetworkManagementException(new Win32Exception(nStatus).Message); }

                long dataOffset = pBuf.ToInt64();
                list = new List<ServerInfo>();
                for (int i = 0; i < entriesRead; i++)
                {
                    object oServerInfo = Marshal.PtrToStructure(new IntPtr(dataOffset), type);
                    if (oServerInfo != null)
                    {
                        SERVER_INFO_101 ssi = (SERVER_INFO_101) oServerInfo;
                        list.Add(new ServerInfo(ssi));
                    }
                    // Entries lie back to back, so with three entries the last one is read two
                    // struct sizes past the start of the buffer.
                    dataOffset = dataOffset + Marshal.SizeOf(type);
                }
            }
            finally
            {
                NativeMethods.NetApiBufferFree(pBuf);
                pBuf = IntPtr.Zero;
            }

            IEnumerable<ServerInfo> result = list;
            return result;
        }
    }
}
