namespace BriviNex.BaseLib.IO.Implementation;

/// <summary>
/// Defines supporting and internal types for streams, readers, and writers.
/// </summary>
internal class NamespaceDoc
{
}
