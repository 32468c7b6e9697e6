using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Runtime.InteropServices.Internal
{
	/// <summary>
	///   Values that indicate the desired context in which an executable code is to be run.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(false)]
	[Flags]
	public enum CLSCTX : uint
	{
		/// <summary>
		///   The code that creates and manages objects of this class is a DLL that runs in the same process as the caller
		///   of the function specifying the class context.
		/// </summary>
		CLSCTX_INPROC_SERVER = 0x1,
		/// <summary>
		///   The code that manages objects of this class is an in-process handler. This is a DLL that runs in the client
		///   process and implements client-side structures of this class when instances of the class are accessed
		///   remotely.
		/// </summary>
		CLSCTX_INPROC_HANDLER = 0x2,
		/// <summary>
		///   The EXE code that creates and manages objects of this class runs on same machine but is loaded in a separate
		///   process space.
		/// </summary>
		CLSCTX_LOCAL_SERVER = 0x4,
		/// <summary>
		///   CLSCTX_INPROC_SERVER16 is available to Windows 95, Windows 98, and Windows NT 4.0.
		/// </summary>
		CLSCTX_INPROC_SERVER16 = 0x8,
		/// <summary>
		///   A remote machine context.
		/// </summary>
		CLSCTX_REMOTE_SERVER = 0x10,
		/// <summary>
		///   CLSCTX_INPROC_HANDLER16 is available to Windows 95, Windows 98, and Windows NT 4.0.
		/// </summary>
		CLSCTX_INPROC_HANDLER16 = 0x20,
		/// <summary>
		///   Reserved.
		/// </summary>
		CLSCTX_RESERVED1 = 0x40,
		/// <summary>
		///   Reserved.
		/// </summary>
		CLSCTX_RESERVED2 = 0x80,
		/// <summary>
		///   Reserved.
		/// </summary>
		CLSCTX_RESERVED3 = 0x100,
		/// <summary>
		///   Reserved.
		/// </summary>
		CLSCTX_RESERVED4 = 0x200,
		/// <summary>
		///   Specifies that the COM library should not attempt to perform external code downloads, although subclasses other than the component class might attempt to do so. This value is useful for security sensitive applications.
		///   <para>Windows Me/98/95: Not supported. Use background thread to download code.</para>
		/// </summary>
		CLSCTX_NO_CODE_DOWNLOAD = 0x400,
		/// <summary>
		///   Reserved.
		/// </summary>
		CLSCTX_RESERVED5 = 0x800,
		/// <summary>
		///   Specifies that the activation should fail if it uses custom marshaling.
		/// </summary>
		CLSCTX_NO_CUSTOM_MARSHAL = 0x1000,
		/// <summary>
		///   Enables the downloading of code from the directory service or the Internet.
		/// </summary>
		CLSCTX_ENABLE_CODE_DOWNLOAD = 0x2000,
		/// <summary>
		///   If an error occurs while creating a component in the client process, do not log the error.
		/// </summary>
		CLSCTX_NO_FAILURE_LOG = 0x4000,
		/// <summary>
		///   Disables activate-as-activator (AAA) activations for this activation only.
		/// </summary>
		CLSCTX_DISABLE_AAA = 0x8000,
		/// <summary>
		///   Enables activate-as-activator (AAA) activations for this activation only.
		/// </summary>
		CLSCTX_ENABLE_AAA = 0x10000,
		/// <summary>
		///   Begins this activation from the default context of the current apartment.
		/// </summary>
		CLSCTX_FROM_DEFAULT_CONTEXT = 0x20000,
		/// <summary>
		///   Activate or connect to a 32-bit version of a component.
		///   <para>Windows XP:  This value is not supported.</para>
		/// </summary>
		CLSCTX_ACTIVATE_32_BIT_SERVER = 0x40000,
		/// <summary>
		///   Activate or connect to a 64-bit version of a component.
		///   <para>Windows XP:  This value is not supported.</para>
		/// </summary>
		CLSCTX_ACTIVATE_64_BIT_SERVER = 0x80000,
		/// <summary>
		///   A combination of the in-process server and in-process handler contexts.
		/// </summary>
		CLSCTX_INPROC = CLSCTX_INPROC_SERVER | CLSCTX_INPROC_HANDLER,
		/// <summary>
		///   A combination of the in-process, local, and remote server contexts.
		/// </summary>
		CLSCTX_SERVER = CLSCTX_INPROC_SERVER | CLSCTX_LOCAL_SERVER | CLSCTX_REMOTE_SERVER,
		/// <summary>
		///   A combination of all the in-process, local, and remote contexts, but none of the 16-bit mode options.
		/// </summary>
		CLSCTX_ALL = CLSCTX_SERVER | CLSCTX_INPROC_HANDLER
	}
}
