/*
 * Enumerates servers or domains through the Win32 NetServerEnum call and copies each
 * SERVER_INFO_101 record from the native buffer into a managed ServerInfo list. The buffer is
 * released in a finally block whether the walk succeeds or throws, so the returned list holds no
 * native memory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Network.Management
{
    internal static class NetworkEnum
    {
        [NotNull]
        public static IEnumerable<ServerInfo> GetServerInfos(uint serverType, [CanBeNull] string domainName)
        {
            IntPtr bufptr = IntPtr.Zero;

            Type nativeServerType = typeof (SERVER_INFO_101);
            List<ServerInfo> list = new List<ServerInfo>();
            try
            {
                int returnValue;
                // Level 101 selects the SERVER_INFO_101 layout read below, and -1 asks for as
                // large a buffer as needed so all entries arrive in one call.
                returnValue = NativeMethods.NetServerEnum(
                    null, 101, out bufptr, -1, out var entriesRead, out var totalEntries,
                    serverType, domainName, IntPtr.Zero);

                if (returnValue != 0)
                {
                    System.ComponentModel.Win32Exception win32Exception = new Win32Exception(returnValue);
                    throw new NetworkManagementException(win32Exception.Message ?? "")
                        .SetErrorId("BriviNex.{EC1A762B}");
                }
                IntPtr current = bufptr;
                for (int i = 0; i < entriesRead; i++)
                {
                    object nativeComputerInfo = Marshal.PtrToStructure(current, nativeServerType);
                    if (nativeComputerInfo != null)
                    {
                        SERVER_INFO_101 val = (SERVER_INFO_101) nativeComputerInfo;
                        list.Add(new ServerInfo(val));
                    }

                    // Entries are packed back to back, so each step advances by one struct size;
                    // for example, entry 2 starts at bufptr plus twice that size.
                    current = (IntPtr) ((long) current + Marshal.SizeOf(nativeServerType));
                }
            }
            finally
            {
                NativeMethods.NetApiBufferFree(bufptr);
                bufptr = IntPtr.Zero;
            }

            return list;
        }
    }
}
