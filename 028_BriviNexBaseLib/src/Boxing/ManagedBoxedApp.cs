/*
 * A process-wide singleton that puts the IBoxedApp interface over the static
 * BoxedAppSDK.NativeMethods exports, so callers can use the SDK through an instance. Every
 * interface member except Preinit and the MultiCapable getter forwards its arguments unchanged to
 * the matching BoxedAppSDK_ export and returns that export's result with no checks or translation.
 * Preinit reads a configured library mode and writes it to the static NativeMethods.Mode, so that
 * setting applies to the whole process rather than to this object.
 */
namespace BriviNex.BaseLib.Boxing
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;

    using BoxedAppSDK;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Configuration;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Properties;
    using BriviNex.BaseLib.Threads;

    #endregion

    [SecurityCritical]
    internal class ManagedBoxedApp: IBoxedApp
    {
        /// <summary>
        /// The only instance; callers reach the SDK through this field because the constructor is
        /// private.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        public static readonly ManagedBoxedApp Instance = new ManagedBoxedApp();

        private ManagedBoxedApp()
        {
        }

        private static void Error([NotNull, LocalizationRequired(true)] string message)
        {
            ContractUtils.RequiresNotNull(message, "message");
        }

        #region IBoxedApp Members

        /// <summary>
        /// This implementation always reports false, whatever the native library could do.
        /// </summary>
        public bool MultiCapable
        {
            [SecurityCritical]
            get { return false; }
        }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        [SecurityCritical]
        public bool CreateCustomVirtualDirectory(string pathName,
            NativeMethods.IBxFile bxFile, IntPtr securityAttributes)
        {
            // The path, file object and security attributes go to the native call as given, and
            // its success flag comes back unchanged; null checks are left to the native side,
            // which is why the argument-nullness rule is suppressed.
            return BoxedAppSDK.NativeMethods.BoxedAppSDK_CreateCustomVirtualDirectory(pathName,
                bxFile, securityAttributes);
        }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        [SecurityCritical]
        public IntPtr CreateVirtualFile(string lpFileName, NativeMethods.EFileAccess dwDesiredAccess,
            NativeMethods.EFileShare dwShareMode, IntPtr lpSecurityAttributes,
            NativeMethods.ECreationDisposition dwCreationDisposition,
            NativeMethods.EFileAttributes dwFlagsAndAttributes, IntPtr hTemplateFile)
        {
            // Mirrors the Win32 CreateFile parameter list; the returned IntPtr is the native
            // handle as is, so any invalid-handle value is the caller's to detect.
            return BoxedAppSDK.NativeMethods.BoxedAppSDK_CreateVirtualFile(lpFileName, dwDesiredAccess,
                dwShareMode, lpSecurityAttributes, dwCreationDisposition,
                dwFlagsAndAttributes, hTemplateFile);
        }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        [SecurityCritical]
        public IntPtr CreateVirtualFileBasedOnIStream(string lpFileName, NativeMethods.EFileAccess dwDesiredAccess,
            NativeMethods.EFileShare dwShareMode, IntPtr lpSecurityAttributes,
            NativeMethods.ECreationDisposition dwCreationDisposition,
            NativeMethods.EFileAttributes dwFlagsAndAttributes, IntPtr hTemplateFile, IStream stream)
        {
            // Like CreateVirtualFile, but the supplied COM IStream is handed to the native layer
            // as well, which ties the virtual file to that stream's contents.
            return BoxedAppSDK.NativeMethods.BoxedAppSDK_CreateVirtualFileBasedOnIStream(lpFileName, dwDesiredAccess,
                dwShareMode, lpSecurityAttributes, dwCreationDisposition, dwFlagsAndAttributes,
                hTemplateFile, stream);
        }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        [SecurityCritical]
        public bool CreateVirtualRegKey(IntPtr hKey, string lpSubKey, int reserved, string lpClass,
            NativeMethods.RegOption dwOptions, NativeMethods.RegSAM samDesired,
            NativeMethods.SECURITY_ATTRIBUTES lpSecurityAttributes, out IntPtr phkResult,
            out NativeMethods.RegResult lpdwDisposition)
        {
            // Both out values, the new key handle and the disposition, are filled by the native
            // call and passed straight back to the caller.
            return BoxedAppSDK.NativeMethods.BoxedAppSDK_CreateVirtualRegKey(hKey, lpSubKey, reserved, lpClass,
                dwOptions, samDesired, lpSecurityAttributes, out phkResult, out lpdwDisposition);
        }

        [SecurityCritical]
        public void EnableDebugLog(bool bEnable)
        {
            BoxedAppSDK.NativeMethods.BoxedAppSDK_EnableDebugLog(bEnable);
        }

        [SecurityCritical]
        public bool EnableHook(IntPtr hHook, bool bEnable)
        {
            // hHook is a handle returned by HookFunction; this turns that hook on or off without
            // removing it.
            return BoxedAppSDK.NativeMethods.BoxedAppSDK_EnableHook(hHook, bEnable);
        }

        [SecurityCritical]
        public void EnableOption(uint dwOptionIndex, bool bEnable)
        {
            BoxedAppSDK.NativeMethods.BoxedAppSDK_EnableOption(dwOptionIndex, bEnable);
        }

        [SecurityCritical]
        public bool Exit()
        {
            return BoxedAppSDK.NativeMethods.BoxedAppSDK_Exit();
        }

        [SuppressMessage("BriviNex.Annotations", "CX5000:MemberNullness")]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        [SecurityCritical]
        public Delegate GetOriginalFunction(IntPtr hHook, Type t)
        {
            // Returns the pre-hook function for hHook as a delegate of type t, so a hook body can
            // call through to the original.
            return BoxedAppSDK.NativeMethods.BoxedAppSDK_GetOriginalFunction(hHook, t);
        }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        [SecurityCritical]
        public IntPtr HookFunction(Delegate pFunction, Delegate pHook, bool bEnable)
        {
            // The returned IntPtr is the hook handle used later by EnableHook, GetOriginalFunction
            // and UnhookFunction.
            return BoxedAppSDK.NativeMethods.BoxedAppSDK_HookFunction(pFunction, pHook, bEnable);
        }

        [SecurityCritical]
        public bool Init()
        {
            return BoxedAppSDK.NativeMethods.BoxedAppSDK_Init();
        }

        [SecurityCritical]
        public bool IsOptionEnabled(uint dwOptionIndex)
        {
            return BoxedAppSDK.NativeMethods.BoxedAppSDK_IsOptionEnabled(dwOptionIndex);
        }

        [SecurityCritical]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        public int RegisterComLibraryInVirtualRegistry(string lpFileName)
        {
            // Returns the native int result unchanged; no mapping to a bool or exception happens
            // here.
            return BoxedAppSDK.NativeMethods.BoxedAppSDK_RegisterCOMLibraryInVirtualRegistry(lpFileName);
        }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        [SecurityCritical]
        public void SetContext(string code)
        {
            BoxedAppSDK.NativeMethods.BoxedAppSDK_SetContext(code);
        }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
        [SecurityCritical]
        public void SetLogFile(string szLogFilePath)
        {
            BoxedAppSDK.NativeMethods.BoxedAppSDK_SetLogFile(szLogFilePath);
        }

        [SecurityCritical]
        public bool UnhookFunction(IntPtr hHook)
        {
            return BoxedAppSDK.NativeMethods.BoxedAppSDK_UnhookFunction(hHook);
        }

        [SecurityCritical]
        public void Preinit()
        {
            // The setting key is the type's full name plus a suffix, giving
            // "BriviNex.BaseLib.Boxing.ManagedBoxedApp.LibraryMode"; the enum value 1 is passed as
            // the default for GetEnumSetting.
            NativeMethods.LibraryMode libraryMode = ConfigurationManagerUtilities.GetEnumSetting(
                typeof(ManagedBoxedApp).FullName + ".LibraryMode", (NativeMethods.LibraryMode)1);
            // Mode is a static member of NativeMethods, so this assignment changes the mode for
            // every later native call in the process, not only for calls made through this
            // instance.
            NativeMethods.Mode = libraryMode;
        }

        #endregion

        #region Private definitions

        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        private static readonly Dictionary<int, bool> FileVirtualizationForExecutionDictionary =
            new Dictionary<int, bool>();

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static bool InternalSupportsFileVirtualizationForExecution(int bitness)
        {
            Contract.Requires<ArgumentOutOfRangeException>(bitness >= 1);

            return default;
        }

        #endregion
    };
}
