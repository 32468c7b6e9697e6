/*
 * Imports the COM task allocator so native memory can be allocated, resized, measured and freed
 * from managed code.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Shell
{
    /// <summary>
    /// COM interface <c>IMalloc</c>.
    /// </summary>
    [ComImport]
    [ComVisible(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000002-0000-0000-c000-000000000046")]  // IID_IMalloc
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public interface IMalloc
    {
        /// <summary>
        /// Members follow the native vtable order after IUnknown; Alloc returns IntPtr.Zero when cb
        /// bytes cannot be provided.
        /// </summary>
        [PreserveSig]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        System.IntPtr Alloc(uint cb);

        /// <summary>
        /// A zero pv behaves like Alloc; a zero cb frees pv and returns zero.
        /// </summary>
        [PreserveSig]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        System.IntPtr Realloc(System.IntPtr pv, uint cb);

        [PreserveSig]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        void Free(System.IntPtr pv);

        [PreserveSig]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        uint GetSize(System.IntPtr pv);

        /// <summary>
        /// Returns 1 if this allocator owns pv, 0 if not, -1 if it cannot tell.
        /// </summary>
        [PreserveSig]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        short DidAlloc(System.IntPtr pv);

        /// <summary>
        /// Releases unused heap memory back to the system.
        /// </summary>
        [PreserveSig]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        void HeapMinimize();
    }
}
