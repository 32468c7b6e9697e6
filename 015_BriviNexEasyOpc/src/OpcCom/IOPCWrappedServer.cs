using System;
using System.Runtime.InteropServices;

namespace OpcCom;

/// <summary>
/// A COM interface of a wrapped server.
/// </summary>
[ComImport]
[Guid("50E8496C-FA60-46a4-AF72-512494C664C6")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
interface IOPCWrappedServer
{
    /// <summary>
    /// LPStruct passes the Guid by reference as a native GUID pointer.
    /// </summary>
    void Load([MarshalAs(UnmanagedType.LPStruct)] Guid clsid);

    void Unload();
}
