using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Security;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using System.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Runtime.InteropServices
{

#region Helper classes

// ReSharper disable once ClassNamespaceDoesNotMatchFolderNamespace
class NamespaceDoc {}

#endregion

/// <summary>
/// Provides global items.
/// </summary>
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Globals")]
public static class Globals
{
    /// <summary>
    /// Indicates whether we have been activated by COM (as opposed to .NET).
    /// </summary>
    /// <param name="framesToIgnore">
    /// Number of extra stack frames to ignore, that is the ones located between the method that calls this one
    /// and the method that is starting the whole process.
    /// Minimum value is 1 (meaning that the method which calls <c>ActivatedByCom</c> would be the one
    /// performing the actual marshaling of the instance into COM).
    /// </param>
    public static bool ActivatedByCom
    (
        int framesToIgnore
    )
    {
        // Below 1 the loop would start within this method's own frames and give a wrong result.
        Contract.Requires<ArgumentOutOfRangeException>(framesToIgnore >= 1);

        // Calling the current method is one frame
        framesToIgnore += 1;

        var stackTrace = new StackTrace();
        var stackFrames = stackTrace.GetFrames();
        Debug.Assert(stackFrames != null, "stackFrames != null");
        // Starts after the frames to skip and scans all outer frames up to the root of the stack.
        for (int i = framesToIgnore; i < stackFrames.Length; i++)
        {
            // Check marshal-related methods that are contained in the following processes.
            var methodBase = stackFrames[i].GetMethod();
            // ReSharper disable once AssignNullToNotNullAttribute
            if (methodBase.IsDefined(typeof(ComRegisterFunctionAttribute), false))
                return true;
        }
        return false;
    }


    /// <summary>
    /// Gets the CLSID associated with the ProgID.
    /// </summary>
    /// <param name="progId">
    /// The programmatic identifier (ProgID) whose associated CLSID is required.
    /// </param>
    /// <remarks>
    /// <para>
    /// This method directly calls the Windows API function "CLSIDFromProgID".
    /// See Microsoft documentation for further reference.
    /// </para>
    /// </remarks>
    [SecurityCritical]
    public static Guid ClsidFromProgId
    (
        [NotNull] string progId
    )
    {
        ContractUtils.RequiresNotNull(progId, "progId");

        // With PreserveSig false, a failing HRESULT turns into an exception, for example for an
        // unregistered ProgID.
        NativeMethods.CLSIDFromProgID(progId, out var clsid);
        return clsid;
    }


#region Helper classes

    private static class NativeMethods
    {
        /// <summary>
        /// ExactSpelling matches the export name with no A or W suffix; LPWStr passes the ProgID as
        /// UTF-16.
        /// </summary>
        [DllImport("ole32.dll", ExactSpelling = true, PreserveSig = false, EntryPoint = "CLSIDFromProgID")]
        public static extern void CLSIDFromProgID
        (
            [MarshalAs(UnmanagedType.LPWStr)]
            [NotNull]
            string lpszProgID,
            out Guid pclsid
        );

        /// <summary>
        /// The created object comes back through the out IntPtr as a raw pointer; the caller owns
        /// it and must release that reference.
        /// </summary>
        [DllImport("ole32.dll", ExactSpelling = true, PreserveSig = false, EntryPoint = "CoCreateInstance")]
        [return: MarshalAs(UnmanagedType.Interface)]
        public static extern void CoCreateInstance
        (
            [In]
            [MarshalAs(UnmanagedType.LPStruct)]
            Guid rclsid,

            [MarshalAs(UnmanagedType.IUnknown)]
            [CanBeNull]
            Object pUnkOuter,

            CLSCTX dwClsContext,

            [In]
            [MarshalAs(UnmanagedType.LPStruct)]
            Guid riid,

            // For unknown reasons, "IntPtr rReturnedComObject" does not get marshaled, causing a stack corruption in DllHost.
            [MarshalAs(UnmanagedType.SysInt)]
            out IntPtr rReturnedComObject
        );
    }

#endregion

}

}
