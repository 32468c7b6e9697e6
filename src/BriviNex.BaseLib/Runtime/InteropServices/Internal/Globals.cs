using System;
using System.Runtime.InteropServices;
using System.Security;

using BriviNex.BaseLib.Annotations;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Runtime.InteropServices.Internal;

/// <summary>
/// Provides global COM helpers: class instantiation and ProgID resolution.
/// </summary>
[ComVisible(false)]
[PublicAPI]
public static partial class Globals
{
	/// <summary>
	/// Creates a new instance of a COM class, using an in-process server, and returns an interface pointer to it.
	/// </summary>
	/// <param name="clsid">The class ID (CLSID) of the COM class to instantiate.</param>
	/// <param name="iid">The interface ID (IID) of the interface, for which an interface pointer is returned.</param>
	/// <returns>
	/// Interface pointer to the created object. The caller owns it and must free it using <see cref="Marshal.Release"/>.
	/// </returns>
	/// <remarks>
	/// This method directly calls the Windows API function "CoCreateInstance", with the <c>CLSCTX_INPROC_SERVER</c>
	/// class context. A failing HRESULT is thrown as the corresponding exception.
	/// </remarks>
	[SecurityCritical]
	[Throws(typeof(Exception))]
	public static IntPtr CreateInstance(Guid clsid, Guid iid)
	{
		int hResult = NativeMethods.CoCreateInstance(clsid, IntPtr.Zero, CLSCTX.CLSCTX_INPROC_SERVER, iid, out IntPtr objectPointer);
		Marshal.ThrowExceptionForHR(hResult);
		return objectPointer;
	}

	/// <summary>
	/// Gets the CLSID associated with the ProgID.
	/// </summary>
	/// <param name="progId">The programmatic identifier (ProgID) whose associated CLSID is required.</param>
	/// <returns>The CLSID registered for <paramref name="progId"/>.</returns>
	/// <remarks>
	/// This method directly calls the Windows API function "CLSIDFromProgID". A failing HRESULT (for example,
	/// for an unregistered ProgID) is thrown as the corresponding exception.
	/// </remarks>
	[SecurityCritical]
	[Throws(typeof(Exception))]
	public static Guid ClsidFromProgId([NotNull] string progId)
	{
		if (progId is null)
		{
			throw new ArgumentNullException(nameof(progId));
		}

		int hResult = NativeMethods.CLSIDFromProgID(progId, out Guid clsid);
		Marshal.ThrowExceptionForHR(hResult);
		return clsid;
	}

	private static class NativeMethods
	{
		[DllImport("ole32.dll", ExactSpelling = true, EntryPoint = "CLSIDFromProgID")]
		public static extern int CLSIDFromProgID([MarshalAs(UnmanagedType.LPWStr)] string lpszProgID, out Guid pclsid);

		[DllImport("ole32.dll", ExactSpelling = true, EntryPoint = "CoCreateInstance")]
		public static extern int CoCreateInstance
		(
			[In] ref Guid rclsid,
			IntPtr pUnkOuter,
			CLSCTX dwClsContext,
			[In] ref Guid riid,
			out IntPtr ppv
		);

		public static int CoCreateInstance(Guid rclsid, IntPtr pUnkOuter, CLSCTX dwClsContext, Guid riid, out IntPtr ppv)
			=> CoCreateInstance(ref rclsid, pUnkOuter, dwClsContext, ref riid, out ppv);
	}
}
