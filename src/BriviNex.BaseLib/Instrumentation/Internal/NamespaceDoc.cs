namespace BriviNex.BaseLib.Instrumentation.Internal;

/// <summary>
/// This namespace contains internal types used in the implementation of instrumentation.
/// </summary>
internal class NamespaceDoc
{
}
