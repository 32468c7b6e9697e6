/*
 * Lists the computers visible on the network by calling the native NetServerEnum at information
 * level 100 and copying each returned record's name into a managed list. The native buffer is
 * released in a finally block. A nonzero status yields an empty list rather than an exception.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Net.Sockets;
using System.Runtime.InteropServices;
namespace BriviNex.EasyOpc.SwtbExtenderReplacement
{
    internal class NamespaceDoc
    {
    }
}
namespace BriviNex.EasyOpc.SwtbExtenderReplacement
{
    internal static class NetworkBrowser
    {
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [System.Security.SecuritySafeCritical]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
        [NotNull]
        public static List<string> GetNetworkComputers()
        {
            Contract.Ensures(Contract.Result<List<string>>() != null);
            List<string> computerList = new List<string>();
            IntPtr bufPtr = IntPtr.Zero;
            // The marshalled record size is the stride used to step through the native buffer.
            int sizeofINFO = Marshal.SizeOf(typeof(NativeMethods._SERVER_INFO_100));
            try
            {
                int entriesRead;
                int totalEntries;
                int resumeHandle;
                if (NativeMethods.NetServerEnum(null, 100, ref bufPtr, -1, out entriesRead, out totalEntries, -1, null,
                    out resumeHandle) == 0)
                {
                    for (int i = 0; i < entriesRead; i++)
                    {
                        NativeMethods._SERVER_INFO_100 svrInfo;
                        // The offset is computed as a 64-bit value. For example, with a 16-byte
                        // record, entry 2 starts 32 bytes past bufPtr.
                        object o = Marshal.PtrToStructure(new IntPtr(bufPtr.ToInt64() + ((long)i * sizeofINFO)),
                            typeof(NativeMethods._SERVER_INFO_100));
                        Contract.Assume(o != null);
                        svrInfo = (NativeMethods._SERVER_INFO_100)o;
                        computerList.Add(svrInfo.sv100_name);
                    }
                }
            }
            finally
            {
                // This runs even when enumeration fails or marshalling throws, so the buffer is
                // freed on every exit.
                NativeMethods.NetApiBufferFree(bufPtr);
            }
            return computerList;
        }
    }
}
