using System.Runtime.InteropServices;

namespace OpcWizardServerLib
{
/// <summary>
/// This is the server interface.
/// </summary>
[ComImport]
[Guid("93AD3C17-5BF3-4053-8061-1280C6B6E8C7")]
public interface IOWServer
{
	/// <summary>
	/// Returns the component corresponding to the server.
	/// </summary>
	OWComponent Component { [DispId(11)] [return: MarshalAs(UnmanagedType.Interface)] get; }
}

}
