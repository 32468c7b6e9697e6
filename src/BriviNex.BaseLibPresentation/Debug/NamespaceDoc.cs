using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Presentation.Debug
{
/// <summary>
/// Namespace containing constructs for debugging purposes.
/// </summary>
/// <remarks>
/// In addition to constructs in this namespace, also the following constructs are
/// related to debugging:
/// <para>
/// <see cref="BaseLib::BriviNex.BaseLib.Diagnostics" />
/// namespace.
/// </para>
/// <para>
/// <see cref="System::Console" />
/// class.
/// </para>
/// <para>
/// <see cref="System::Diagnostics::Debug" />
/// class.
/// </para>
/// </remarks>
[CompilerGenerated] // Prevent StyleCop warnings about documentation comments; does not affect FxCop
internal class NamespaceDoc
{
}
}
