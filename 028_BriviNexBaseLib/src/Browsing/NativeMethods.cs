using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;

// ReSharper disable SuggestVarOrType_Elsewhere
// ReSharper disable SuggestVarOrType_SimpleTypes
// ReSharper disable SuggestVarOrType_BuiltInTypes

namespace BriviNex.BaseLib.Browsing
{
	/// <summary>
	///   A wrapper around the NetApi32 network management API entry points.
	/// </summary>
	internal static class NativeMethods
	{
		/// <summary>
		///   Retrieves a list of servers in a specified domain.
		/// </summary>
		[DllImport("Netapi32", CharSet = CharSet.Unicode)]
		[SecurityCritical]
		[SuppressMessage("Microsoft.Security", "CA2118:ReviewSuppressUnmanagedCodeSecurityUsage")]
		[SuppressMessage("Microsoft.Security", "CA5122:PInvokesShouldNotBeSafeCriticalFxCopRule")]
		public static extern int NetServerEnum([CanBeNull] string servername, int level, out IntPtr bufptr,
			int prefmaxlen, out int entriesread, out int totalentries, uint servertype,
			[CanBeNull] [MarshalAs(UnmanagedType.LPWStr)] string domain, IntPtr resume_handle);

		/// <summary>
		///   Frees memory allocated by the network management functions for their own use.
		/// </summary>
		[DllImport("netapi32.dll")]
		[SuppressMessage("Microsoft.Security", "CA5122:PInvokesShouldNotBeSafeCriticalFxCopRule")]
		public static extern int NetApiBufferFree(IntPtr buf);
	}
}
