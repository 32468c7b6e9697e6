/*
 * Declares the operations an application-virtualization back end must offer to the library:
 * start-up and shutdown, option and log switches, hooking of native functions by delegate, and
 * creation of virtual registry keys, files, IStream-backed files and custom directories, plus COM
 * registration into the virtual registry. Hooks are identified by the nint handle that
 * HookFunction returns; the unhook, enable and original-function calls take that handle back.
 */
using BoxedAppSDK;
using System;
using System.Runtime.InteropServices.ComTypes;

namespace BriviNex.BaseLib.Boxing
{
    internal interface IBoxedApp
    {
        bool Init();
        void EnableOption(uint dwOptionIndex, bool bEnable);
        void EnableDebugLog(bool bEnable);
        bool IsOptionEnabled(uint dwOptionIndex);
        string GetCodeFileName();
        void SetLogFile(string szLogFilePath);
        /// <summary>
        /// The returned handle is what UnhookFunction, EnableHook and GetOriginalFunction expect,
        /// so callers keep it for the hook's lifetime.
        /// </summary>
        nint HookFunction(Delegate pFunction, Delegate pHook, bool bEnable);
        bool UnhookFunction(nint hHook);
        /// <summary>
        /// The caller passes the delegate type in t, since the handle alone carries no signature.
        /// </summary>
        Delegate GetOriginalFunction(nint hHook, Type t);
        bool EnableHook(nint hHook, bool bEnable);
        bool Exit();
        bool MultiCapable { get; }
        void Preinit();

        /// <summary>
        /// Mirrors a native create-key call: success is the bool, while the new key handle and the
        /// created-or-opened disposition come back through the out parameters.
        /// </summary>
        bool CreateVirtualRegKey(nint hKey, string lpSubKey, int reserved, string lpClass, NativeMethods.RegOption dwOptions, NativeMethods.RegSAM samDesired, NativeMethods.SECURITY_ATTRIBUTES lpSecurityAttributes, out nint phkResult, out NativeMethods.RegResult lpdwDisposition);
        nint CreateVirtualFile(string lpFileName, NativeMethods.EFileAccess dwDesiredAccess, NativeMethods.EFileShare dwShareMode, nint lpSecurityAttributes, NativeMethods.ECreationDisposition dwCreationDisposition, NativeMethods.EFileAttributes dwFlagsAndAttributes, nint hTemplateFile);
        /// <summary>
        /// Takes a COM IStream from System.Runtime.InteropServices.ComTypes as the file's content.
        /// </summary>
        nint CreateVirtualFileBasedOnIStream(string lpFileName, NativeMethods.EFileAccess dwDesiredAccess, NativeMethods.EFileShare dwShareMode, nint lpSecurityAttributes, NativeMethods.ECreationDisposition dwCreationDisposition, NativeMethods.EFileAttributes dwFlagsAndAttributes, nint hTemplateFile, IStream stream);
        int RegisterComLibraryInVirtualRegistry(string lpFileName);

        bool CreateCustomVirtualDirectory(string pathName, NativeMethods.IBxFile bxFile, nint securityAttributes);

        void SetContext(string code);

        /// <summary>
        /// The bitness is passed as an int.
        /// </summary>
        bool SupportsFileVirtualizationForExecution(int bitness);
    }
}
