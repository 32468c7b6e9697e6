using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// These declarations only expose the native calls; callers own the returned buffer and must
    /// release it with NetApiBufferFree, even when NetServerEnum reports ERROR_MORE_DATA.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The NetServerEnum function lists all servers of the specified type that are visible in a domain.
        /// </summary>
        /// <returns>
        /// If the function succeeds, the return value is NERR_Success.
        /// </returns>
        /// <remarks>
        /// Windows XP: If Local is NULL, the function enumerates all servers in the enterprise that are visible
        /// to the primary domain controller. If Local is not NULL, the function returns the list of addressable
        /// servers visible in a domain.
        /// </remarks>
        /// <param name="servername">
        /// Pointer to a constant string that specifies the DNS or the NetBIOS name of the remote server on which
        /// the function is to execute. If this parameter is null, the local computer is used.
        /// </param>
        /// <param name="level">
        /// Specifies the information level of the data. This parameter can be one of the following values:
        /// 100 - Return server names, return the type in the sv100_platform_id member of the SERVER_INFO_100 structure.
        /// 101 - Return server names, return the type in the sv101_platform_id member of the SERVER_INFO_101 structure.
        /// </param>
        /// <param name="bufptr">
        /// Receives a pointer to the buffer that contains the data. Note that you must free the buffer even
        /// if the function fails with ERROR_MORE_DATA.
        /// </param>
        /// <param name="prefmaxlen">
        /// Specifies the preferred maximum length, in 8-bit bytes, of the returned data. If you specify
        /// MAX_PREFERRED_LENGTH, the NetServerEnum function allocates the amount of memory required for the data.
        /// If you specify another value in this parameter, it can restrict the number of bytes that this function
        /// returns. If the preferred maximum length is less than the amount of memory required for the data, this
        /// function returns ERROR_MORE_DATA.
        /// </param>
        /// <param name="entriesread">
        /// Receives a pointer to a value that indicates the count of elements actually enumerated.
        /// </param>
        /// <param name="totalentries">
        /// Receives a pointer to a value that indicates the approximate total number of entries that could have been
        /// enumerated from the current resume position. Note that applications should consider this value only as a
        /// hint. The returned value is a snapshot, and both the enumerated and total entries can change, based on
        /// server activity.
        /// </param>
        /// <param name="servertype">
        /// Specifies a value that is used as a filter to select only those systems that match the specified
        /// platform type. Software types can be combined if compatible. If the incompatible types are combined,
        /// the returned value will not include any servers. This parameter can be one of the following values.
        /// OR any combination for the values together to retrieve multiple server types if they are compatible.
        /// </param>
        /// <param name="domain">
        /// Pointer to a constant string that specifies the name of the domain for which to return the visible server
        /// list. If this parameter is NULL, it uses the primary domain. This parameter must be NULL if the server_type
        /// is SV_TYPE_LOCAL_LIST_ONLY.
        /// </param>
        /// <param name="resume_handle">
        /// Pointer to a value that contains a resume handle which is used to continue an existing server search.
        /// The handle should be zero on the first call and left unchanged for subsequent calls. If resume_handle
        /// is NULL, then no resume handle is stored.
        /// </param>
#pragma warning disable IDE1006 // Naming Styles
        [DllImport("Netapi32", CharSet = CharSet.Unicode)]
        public static extern int NetServerEnum([CanBeNull] string servername, int level, out nint bufptr,
            int prefmaxlen, out int entriesread, out int totalentries, uint servertype,
            [CanBeNull, MarshalAs(UnmanagedType.LPWStr)] string domain, nint resume_handle);
#pragma warning restore IDE1006 // Naming Styles

        /// <summary>
        /// The NetApiBufferFree function frees the memory that the NetApiBufferAllocate function allocates.
        /// Call NetApiBufferFree to free the memory that other network management functions return.
        /// </summary>
        /// <returns>
        /// If the function succeeds, the return value is NERR_Success.
        /// </returns>
        [DllImport("netapi32.dll")]
        public static extern int NetApiBufferFree(nint buf);
    }
}
