namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// <para>
/// The <see cref="BriviNex.BaseLib.Diagnostics"/> namespace contains types and constants related to diagnostics and tracing.
/// </para>
/// </summary>
internal class NamespaceDoc
{
}
