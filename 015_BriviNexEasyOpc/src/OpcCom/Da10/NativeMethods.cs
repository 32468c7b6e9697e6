/*
 * Declares Win32 and OLE entry points for registering a clipboard format and for moving data
 * between an HGLOBAL memory block and a COM IStream, plus the storage constants such streams use.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace OpcCom.Da10;

/// <summary>
/// Native methods used for the data exchange.
/// </summary>
static class NativeMethods
{
    /// <summary>
    /// Returns the registered format ID, or zero on failure; SetLastError lets
    /// Marshal.GetLastWin32Error report the cause.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "RegisterClipboardFormatW", SetLastError = true)]
    public static extern uint RegisterClipboardFormat([MarshalAs(UnmanagedType.LPWStr)] string format);

    /// <summary>
    /// Returns an HRESULT rather than throwing; a zero hGlobal makes OLE allocate the block, and
    /// fDeleteOnRelease frees it when the stream is released.
    /// </summary>
    [DllImport("ole32.dll", EntryPoint = "CreateStreamOnHGlobal", CharSet = CharSet.Auto)]
    public static extern int CreateStreamOnHGlobal(IntPtr hGlobal,
        [MarshalAs(UnmanagedType.Bool)] bool fDeleteOnRelease,
        [MarshalAs(UnmanagedType.Interface)] out IStream ppstm);

    [DllImport("ole32.dll", EntryPoint = "GetHGlobalFromStream")]
    public static extern int GetHGlobalFromStream([MarshalAs(UnmanagedType.Interface)] IStream pstm,
        out IntPtr hGlobal);

    public enum STATFLAG
    {
        DEFAULT = 0,
        NONAME = 1,
        NOOPEN = 2,
    }

    public enum STGM
    {
        DIRECT = 0,
        TRANSACTED = 65536,
        SIMPLE = 134217728,
        READ = 0,
        WRITE = 1,
        READWRITE = 2,
        SHARE_DENY_NONE = 64,
        SHARE_DENY_READ = 48,
        SHARE_DENY_WRITE = 32,
        SHARE_EXCLUSIVE = 16,
        PRIORITY = 262144,
        DELETEONRELEASE = 67108864,
        NOSCRATCH = 1048576,
        CREATE = 4096,
        CONVERT = 131072,
        FAILIFTHERE = 0,
        NOSNAPSHOT = 2097152,
        DIRECT_SWMR = 4194304,
    }

    public enum STREAM_SEEK
    {
        SET = 0,
        CUR = 1,
        END = 2,
    }
}
