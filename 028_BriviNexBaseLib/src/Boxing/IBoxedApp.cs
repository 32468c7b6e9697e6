/*
 * Declares the security-critical internal contract through which the library calls the Boxed App
 * SDK: creating virtual files, directories and registry keys, hooking functions, toggling options
 * and logging, and starting and ending the SDK. Parameter shapes follow Win32 signatures and use
 * the enum, struct and interface types nested in BoxedAppSDK.NativeMethods. The uint constants in
 * BoxedAppSdkOption are the values for the option index that EnableOption and IsOptionEnabled
 * take.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace BriviNex.BaseLib.Boxing
{
    /// <summary>
    /// Access to the Boxed App SDK functions.
    /// </summary>
    [ContractClass(typeof(IBoxedAppContract))]
    [SecurityCritical]
    internal interface IBoxedApp
    {
        bool MultiCapable { get; }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        bool CreateCustomVirtualDirectory(string pathName, BoxedAppSDK.NativeMethods.IBxFile bxFile, IntPtr securityAttributes);

        /// <summary>
        /// Arguments follow the Win32 CreateFile order. The result is a raw file handle returned as
        /// IntPtr, not a bool like the directory and registry calls.
        /// </summary>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        IntPtr CreateVirtualFile(string lpFileName, BoxedAppSDK.NativeMethods.EFileAccess dwDesiredAccess, BoxedAppSDK.NativeMethods.EFileShare dwShareMode, IntPtr lpSecurityAttributes, BoxedAppSDK.NativeMethods.ECreationDisposition dwCreationDisposition, BoxedAppSDK.NativeMethods.EFileAttributes dwFlagsAndAttributes, IntPtr hTemplateFile);

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        IntPtr CreateVirtualFileBasedOnIStream(string lpFileName, BoxedAppSDK.NativeMethods.EFileAccess dwDesiredAccess, BoxedAppSDK.NativeMethods.EFileShare dwShareMode, IntPtr lpSecurityAttributes, BoxedAppSDK.NativeMethods.ECreationDisposition dwCreationDisposition, BoxedAppSDK.NativeMethods.EFileAttributes dwFlagsAndAttributes, IntPtr hTemplateFile, IStream stream);

        /// <summary>
        /// Shaped like RegCreateKeyEx: the created or opened key handle and whether it was created
        /// come back through the two out parameters.
        /// </summary>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        bool CreateVirtualRegKey(IntPtr hKey, string lpSubKey, int reserved, string lpClass, BoxedAppSDK.NativeMethods.RegOption dwOptions, BoxedAppSDK.NativeMethods.RegSAM samDesired, BoxedAppSDK.NativeMethods.SECURITY_ATTRIBUTES lpSecurityAttributes, out IntPtr phkResult, out BoxedAppSDK.NativeMethods.RegResult lpdwDisposition);

        void EnableDebugLog(bool bEnable);

        bool EnableHook(IntPtr hHook, bool bEnable);

        void EnableOption(uint dwOptionIndex, bool bEnable);

        bool Exit();

        [SuppressMessage("BriviNex.Annotations", "CX5000:MemberNullness")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        Delegate GetOriginalFunction(IntPtr hHook, Type t);

        /// <summary>
        /// The returned IntPtr identifies the hook that EnableHook, GetOriginalFunction and
        /// UnhookFunction take as hHook.
        /// </summary>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        IntPtr HookFunction(Delegate pFunction, Delegate pHook, bool bEnable);

        bool Init();

        bool IsOptionEnabled(uint dwOptionIndex);

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        int RegisterComLibraryInVirtualRegistry(string lpFileName);

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        void SetContext(string code);

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        void SetLogFile(string szLogFilePath);

        bool SupportsFileVirtualizationForExecution(int bitness);

        bool UnhookFunction(IntPtr hHook);

        void Preinit();
    }
}
