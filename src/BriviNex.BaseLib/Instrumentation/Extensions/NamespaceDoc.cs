namespace BriviNex.BaseLib.Instrumentation.Extensions;

/// <summary>
/// This namespace contains extension methods for instrumentation types.
/// </summary>
internal class NamespaceDoc
{
}
