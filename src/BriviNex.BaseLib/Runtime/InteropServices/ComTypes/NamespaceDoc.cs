using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Runtime.InteropServices.ComTypes;

/// <summary>
/// The System.Runtime.InteropServices.ComTypes namespace contains types that describe COM types. The types are similar to those in the System.Runtime.InteropServices namespace, but are imported directly from COM type libraries, unlike the types in the System.Runtime.InteropServices namespace, which provide managed support for COM classes and interfaces.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed", Justification = "Documented in ADR0020")]
[CompilerGenerated]
internal class NamespaceDoc
{
}
