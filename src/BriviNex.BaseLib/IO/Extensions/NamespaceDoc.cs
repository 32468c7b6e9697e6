namespace BriviNex.BaseLib.IO.Extensions;

/// <summary>
/// Defines extension methods for stream, reader, and writer objects.
/// </summary>
internal class NamespaceDoc
{
}
