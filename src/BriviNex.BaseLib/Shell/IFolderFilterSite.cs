/*
 * Imports the shell folder-filter site so a filter object can be registered through SetFilter.
 */
namespace BriviNex.BaseLib.Shell
{
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    /// <summary>
    /// SetFilter returns its HRESULT as an int rather than throwing.
    /// </summary>
    [ComImport]
    [ComVisible(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("c0a651f5-b48b-11d2-b5ed-006097c686f6")]  // IID_IFolderFilterSite
    public interface IFolderFilterSite
    {
        // HRESULT SetFilter(IUnknown* punk);
        [PreserveSig]
        int SetFilter([MarshalAs(UnmanagedType.Interface), NotNull] object punk);
    }
}
