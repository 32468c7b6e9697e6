// The component class of the OPC Wizard server's type library (OpcWizardServerLib), with IOWComponent as its default
// interface (used by IOWServer.Component and OWComponentBackEnd).
using System.Runtime.InteropServices;

namespace OpcWizardServerLib
{

/// <summary>
/// The component class of the server.
/// </summary>
[ComImport]
[Guid("EB565E1D-DF67-4F53-B8D2-DEF9117533D6")]
public interface OWComponent : IOWComponent
{
}
}
