namespace BriviNex.BaseLib.Graphs.Internal;

/// <summary>
/// The .Graphs.Internal namespace contains supporting interfaces and classes for the
/// "BriviNex.BaseLib.Graphs" namespace, which is contained in the "BriviNex.BaseLibPrimitives" assembly.
/// </summary>
internal class NamespaceDoc
{
}
