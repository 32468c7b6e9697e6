// The base of IOWComponent in the OPC Wizard server's type library (OpcWizardServerLib).
using System.Runtime.InteropServices;

namespace OpcWizardServerLib
{

/// <summary>
/// An address space served by the server.
/// </summary>
[ComImport]
[Guid("DD28F1CB-9FF8-484D-AD65-06F51E27814E")]
public interface IOWAddressSpace
{
}
}
