using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Runtime.InteropServices.Internal;

/// <summary>
/// The System.Runtime.InteropServices namespace contains types that support COM interop and platform invoke services.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed", Justification = "Documented in ADR0020")]
[CompilerGenerated]
internal class NamespaceDoc
{
}
