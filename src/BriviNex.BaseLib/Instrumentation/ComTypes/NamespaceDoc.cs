namespace BriviNex.BaseLib.Instrumentation.ComTypes;

/// <summary>
/// This namespace contains COM-visible types for the <see cref="Instrumentation" /> namespace.
/// </summary>
internal class NamespaceDoc
{
}
